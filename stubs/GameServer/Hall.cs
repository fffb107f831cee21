// Stand-in for the game server's hall messages: balance, level, VIP, hall settings, sign-in, activities, bulletins,
// phone binding, guest upgrade and the replies that let a player into a game (301/201).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GameServer
{
	public class Activity
	{
		public string Id, Title, Info;
		public DateTime Start, End;
		public bool Top;
		public int Icon = 1, VipDays, RedPackets, RedMin = 100, RedMax = 1000;
		public long Award;
		/// <summary>A red packet: each claim takes one of RedPackets (shared by all players), a random RedMin..RedMax points.</summary>
		public bool RedPacket;
		/// <summary>Percent done for this account; 100 may claim.</summary>
		public Func<Account, int> Progress = a => 100;
	}

	public partial class Account
	{
		public int SignDays;
		public DateTime LastSign = DateTime.MinValue;
		public readonly HashSet<string> Claimed = new HashSet<string>();
		/// <summary>Bound phone ("" none), the phones that already earned the binding gift, and the code sent by 191/193.</summary>
		public string Phone = "", PendingPhone, PendingCode;
		public bool PendingUnbind;
		public DateTime CodeSent = DateTime.MinValue;
		public readonly HashSet<string> GiftedPhones = new HashSet<string>();
		/// <summary>The game the player is in (100, 301, 201, 401) or 0 in the hall.</summary>
		public int Game;
		/// <summary>An unfinished jewel round whose points must be given up before entering another game.</summary>
		public bool JewelPending;
		public long JewelToday, JewelSlot;
		public int JewelLevel = 1;
		public string JewelBricks = "0,0,0";
	}

	public partial class Server
	{
		// The hall settings list of 174, in its order.
		public int ArenaLevel = 1, FiveBetLevel = 1, ArenaPoints = 1000, KeepPoints = 500, OpenSlot = 1, ArenaFee = 5, ArenaVipFee = 3;
		public int BindingPrice = 2000, UnBindingPrice = 0, CommentSpeakers = 1, SuperBetCount = 500000;
		public string BetCounts = "100#500#1000";
		/// <summary>Experience each player of a settled round gets (jewel, five-star, arena, dice), which raises the level (128).</summary>
		public long RoundExp = 10;
		/// <summary>Open arenas shown on the hall's arena badge (the arena area sets it).</summary>
		public Func<int> ArenaCount = () => 0;
		/// <summary>The 7 sign-in rewards "type#price#amount": type 1 points (price = points), type 2 prop (price = prop id, amount = count).</summary>
		public string[] SignInRewards = { "1#1000#1", "1#2000#1", "2#1#1", "1#3000#1", "2#2#1", "1#5000#1", "1#10000#1" };
		/// <summary>Only VIPs may claim the daily reward (the script's tip 14 says so).</summary>
		public bool SignInVipOnly = true;
		/// <summary>VIP plans: id, name, price (money), days.</summary>
		public List<string[]> VipPlans = new List<string[]> { new[] { "1", "月卡VIP", "30", "30" }, new[] { "2", "季卡VIP", "80", "90" }, new[] { "3", "年卡VIP", "300", "365" } };
		public bool FiveMaintenance;
		public List<Activity> Activities;
		/// <summary>Bulletins: id, title, text.</summary>
		public List<string[]> Bulletins = new List<string[]> {
			new[] { "1", "欢迎来到游戏大厅", "欢迎来到游戏大厅！每日签到、完成活动都可以获得点数奖励。" },
			new[] { "2", "绑定手机送点数", "绑定手机即可获得点数赠送，保护您的账号安全。" },
			new[] { "3", "防骗提醒", "官方不会向您索要密码，请勿相信任何私下交易。" } };
		/// <summary>A player was let into a game (MainID 100/301/201/401).</summary>
		public event Action<Session, int> Entered;

		public static int Level(long exp) { int l = 1; while (LevelExp(l + 1) <= exp) l++; return l; }
		public static long LevelExp(int level) { return 50L * level * (level - 1); }
		public void Played(params Account[] players) { foreach (var a in players) a.Exp += RoundExp; }
		public int VipDays(Account a) { return Math.Max(0, (a.VipUntil.Date - Now().Date).Days); }
		public bool IsVip(Account a) { return VipDays(a) > 0; }
		public void AddVipDays(Account a, int days) { a.VipUntil = (IsVip(a) ? a.VipUntil.Date : Now().Date).AddDays(days); }
		/// <summary>The sign-in streak that counts today: kept if the last claim was today or yesterday (a full week starts over).</summary>
		public int SignStreak(Account a)
		{
			var d = (Now().Date - a.LastSign.Date).TotalDays;
			return d == 0 || (d == 1 && a.SignDays < 7) ? a.SignDays : 0;
		}

		void RegisterHall()
		{
			var today = Now().Date;
			Activities = new List<Activity> {
				new Activity { Id = "1", Title = "每日登录礼包", Info = "登录游戏即可领取1000点数", Start = today.AddDays(-7), End = today.AddDays(30), Top = true, Icon = 1, Award = 1000 },
				new Activity { Id = "2", Title = "等级达到5级", Info = "等级达到5级可领取5000点数", Start = today.AddDays(-7), End = today.AddDays(30), Icon = 2, Award = 5000, Progress = a => Math.Min(100, Level(a.Exp) * 100 / 5) },
				new Activity { Id = "3", Title = "VIP专属礼包", Info = "VIP用户可领取3天VIP", Start = today.AddDays(-7), End = today.AddDays(30), Icon = 3, VipDays = 3, Progress = a => IsVip(a) ? 100 : 0 },
				new Activity { Id = "4", Title = "红包雨", Info = "抢红包赢点数，先到先得", Start = today.AddDays(-1), End = today.AddDays(30), Icon = 4, RedPacket = true, RedPackets = 3 },
				new Activity { Id = "5", Title = "周年庆典", Info = "周年庆典活动已结束", Start = today.AddDays(-60), End = today.AddDays(-30), Icon = 5, Award = 8000 } };

			OnUser(113, (s, a, p) => s.Reply(113, a.Points));
			OnUser(128, (s, a, p) => { int l = Level(a.Exp); s.Reply(128, l, a.Exp, LevelExp(l), LevelExp(l + 1)); });
			OnUser(158, (s, a, p) => s.Reply(158, IsVip(a) ? 1 : 0, VipDays(a)));
			OnUser(160, (s, a, p) => s.Reply(160, string.Join(";", VipPlans.Select(v => string.Join(",", v[0], v[1], v[2], v[3], v[0])))));
			OnUser(174, (s, a, p) => s.Reply(174, string.Join(",", ArenaLevel, FiveBetLevel, ArenaPoints, KeepPoints, ArenaCount(), OpenSlot, ArenaFee, ArenaVipFee,
				a.Phone == "" ? "0" : a.Phone, BindingPrice, UnBindingPrice, CommentSpeakers, SuperBetCount, BetCounts)));
			OnUser(125, (s, a, p) => s.Reply(125, string.Join(",", SignInRewards)));
			OnUser(126, (s, a, p) => s.Reply(126, a.LastSign.Date == Now().Date ? 1 : 0, SignStreak(a)));
			OnUser(122, (s, a, p) =>
			{
				if (a.LastSign.Date == Now().Date) { s.Reply(122, 1); return; }
				if (SignInVipOnly && !IsVip(a)) { s.Reply(122, 4); return; }
				int day = SignStreak(a);
				var r = SignInRewards[day % SignInRewards.Length].Split('#');
				if (r[0] == "1") a.Points += long.Parse(r[1]); else a.AddProp(int.Parse(r[1]), int.Parse(r[2]));
				a.SignDays = day + 1; a.LastSign = Now();
				s.Reply(122, 0);
			});
			OnUser(176, (s, a, p) => s.Reply(176, string.Join("#", Activities.Select(x =>
			{
				int pr = x.Progress(a); bool open = Now() >= x.Start && Now() <= x.End.AddDays(1);
				return string.Join(",", x.Id, x.Title, x.Start.ToString("yyyy-MM-dd"), x.End.ToString("yyyy-MM-dd"), x.Info, x.Top ? 1 : 0,
					open && pr >= 100 && !a.Claimed.Contains(x.Id) ? 1 : 0, a.Claimed.Contains(x.Id) ? 1 : 0, pr, x.Icon);
			}))));
			OnUser(177, (s, a, p) =>
			{
				var x = Activities.FirstOrDefault(v => v.Id == Arg(p, "KEY"));
				if (x == null) { s.Reply(177, 1); return; }
				if (Now() < x.Start || Now() > x.End.AddDays(1)) { s.Reply(177, -1); return; }
				if (a.Claimed.Contains(x.Id)) { s.Reply(177, -2); return; }
				if (x.Progress(a) < 100) { s.Reply(177, -3); return; }
				if (x.RedPacket && x.RedPackets == 0) { s.Reply(177, -5); return; }
				a.Claimed.Add(x.Id);
				long red = -1;
				if (x.RedPacket) { red = Rng.Next(x.RedMin, x.RedMax + 1); x.RedPackets--; a.Points += red; }
				a.Points += x.Award;
				if (x.VipDays > 0) AddVipDays(a, x.VipDays);
				s.Reply(177, 0, x.Id, x.VipDays > 0 ? -4 : x.Award, red);
			});
			OnUser(178, (s, a, p) => s.Reply(178, string.Join("#", Bulletins.Select(b => b[0] + "," + b[1]))));
			OnUser(179, (s, a, p) => { var b = Bulletins.FirstOrDefault(v => v[0] == Arg(p, "KEY")); if (b != null) s.Reply(179, b[0], b[2]); });
			OnUser(191, (s, a, p) => SendCode(s, a, Arg(p, "PhoneNumber"), false));
			OnUser(193, (s, a, p) => SendCode(s, a, Arg(p, "PhoneNumber"), true));
			OnUser(192, (s, a, p) => CheckCode(s, a, Arg(p, "CheckCode"), 192, false));
			OnUser(194, (s, a, p) => CheckCode(s, a, Arg(p, "CheckCode"), 194, true));
			OnUser(181, (s, a, p) =>
			{
				string name = Arg(p, "Account"), pwd = Arg(p, "LoginPassword"), nick = Arg(p, "Nickname");
				int code = a.Guest ? NewAccountCode(name, pwd, nick, a) : 8;
				if (code == 0)
				{
					Accounts.Remove(a.Name);
					a.Name = name; a.PasswordHash = Md5(pwd); a.Nickname = nick; a.Guest = false; a.MachineSign = null;
					Accounts[name] = a;
				}
				s.Reply(181, code);
			});

			OnUser(301, (s, a, p) =>
			{
				if (a.JewelPending) s.Reply(301, 1);
				else if (Level(a.Exp) < ArenaLevel) s.Reply(301, 2);
				else { Enter(s, a, 301); s.Reply(301, 0); }
			});
			OnUser(201, (s, a, p) =>
			{
				if (FiveMaintenance) s.Reply(201, 3);
				else if (a.JewelPending) s.Reply(201, 2);
				else { Enter(s, a, 201); s.Reply(201, 0); }
			});
		}

		void Enter(Session s, Account a, int game) { a.Game = game; Entered?.Invoke(s, game); }

		/// <summary>191/193: "2%text" (code sent: BindingPanel takes a "0" here as bound) and 195 "0%text" (the resend countdown), or "1%reason".
		/// No SMS here: the server's log carries the code.</summary>
		void SendCode(Session s, Account a, string phone, bool unbind)
		{
			int mid = unbind ? 193 : 191;
			if (unbind && a.Phone == "") { s.Send(mid, "1%您还没有绑定手机"); return; }
			if (!unbind && a.Phone != "") { s.Send(mid, "1%您已绑定手机，请先解绑"); return; }
			if (phone == null || !Regex.IsMatch(phone, "^1[0-9]{10}$")) { s.Send(mid, "1%请输入正确的11位手机号码"); return; }
			if (unbind && phone != a.Phone) { s.Send(mid, "1%手机号码与绑定的号码不符"); return; }
			if ((Now() - a.CodeSent).TotalSeconds < 60) { s.Send(mid, "1%验证码已发送，请60秒后再获取"); return; }
			a.PendingPhone = phone; a.PendingUnbind = unbind; a.PendingCode = Rng.Next(100000, 1000000).ToString(); a.CodeSent = Now();
			Log("code for " + phone + ": " + a.PendingCode);
			s.Send(mid, "2%验证码已发送至" + phone);
			s.Send(195, "0%验证码已发送至" + phone + "，60秒后可重新获取");
		}

		/// <summary>192/194: "0%text" when the code matches (bind: the first binding of a number earns BindingPrice; unbind costs UnBindingPrice), else "1%reason".</summary>
		void CheckCode(Session s, Account a, string code, int mid, bool unbind)
		{
			if (string.IsNullOrEmpty(code)) { s.Send(mid, "1%请输入验证码"); return; }
			if (a.PendingCode == null || a.PendingUnbind != unbind) { s.Send(mid, "1%请先获取验证码"); return; }
			if (code != a.PendingCode) { s.Send(mid, "1%验证码错误"); return; }
			if (unbind && a.Points < UnBindingPrice) { s.Send(mid, "1%点数不足，无法解绑"); return; }
			string phone = a.PendingPhone, text;
			a.PendingCode = null; a.CodeSent = DateTime.MinValue;
			if (unbind) { a.Phone = ""; a.Points -= UnBindingPrice; text = "解绑成功"; }
			else
			{
				a.Phone = phone; text = "绑定成功";
				if (a.GiftedPhones.Add(phone)) { a.Points += BindingPrice; text += "，获得" + BindingPrice + "点数"; }
			}
			s.Send(mid, "0%" + text);
		}
	}
}
