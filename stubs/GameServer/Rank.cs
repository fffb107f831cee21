// Stand-in for the game server's rank lists and replays of the jewel slot game (scene 3_BSFB): the boards (170), like or
// unlike (171/173), the yesterday board's reward (172), public replays (182-184, 186 to the other players) and their
// comments (185/187). Wins are counted from the jewel rounds (102) and the dragon bonus (103) as they change the balance.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public class Replay
	{
		public int Id, Plays;
		public Account Owner;
		public string Title, Code;
	}

	public partial class Account
	{
		public int Charm;
		/// <summary>Jewel winnings per day; the day whose reward was claimed.</summary>
		public readonly Dictionary<DateTime, long> RankWins = new Dictionary<DateTime, long>();
		public DateTime RankClaimed = DateTime.MinValue;
		/// <summary>Likes and unlikes given: day, player id.</summary>
		public readonly List<Tuple<DateTime, int>> RankLikes = new List<Tuple<DateTime, int>>();
		/// <summary>Slot pool payouts (jackpot board) and dragon bonus prizes (fixed award board): points, time.</summary>
		public readonly List<Tuple<long, DateTime>> RankJackpots = new List<Tuple<long, DateTime>>(), RankAwards = new List<Tuple<long, DateTime>>();
		public long Wins(DateTime day) { long w; return RankWins.TryGetValue(day, out w) ? w : 0; }
	}

	public partial class Server
	{
		/// <summary>Rewards of yesterday's luck board by rank (ranks beyond get none); likes a day; rows a board shows; replays and comments a page.</summary>
		public long[] RankRewards = { 50000, 30000, 20000, 10000, 8000, 6000, 5000, 4000, 3000, 2000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000 };
		public int LikesPerDay = 3, RankRows = 50, ReplayPage = 5, CommentPage = 10;
		int nextReplayId = 1;
		public readonly List<Replay> Replays = new List<Replay>();
		/// <summary>Comments (newest last): nickname, text.</summary>
		public readonly List<string[]> Comments = new List<string[]>();

		void RegisterRank()
		{
			// The rounds and the bonus stay the jewel area's; their balance change is counted here.
			Override(102, User(102, (s, a, p) =>
			{
				long before = a.Points, slot = a.JewelSlot, cost = 0;
				long.TryParse(Arg(p, "Count"), out cost); long lines; long.TryParse(Arg(p, "Line"), out lines); cost *= lines;
				handlers[102](s, p);
				if (a.Points == before && a.JewelSlot == slot) return; // refused
				RankAdd(a, a.Points - before + cost);
				if (a.JewelSlot == 0 && slot + cost * JewelSlotShare / 100 > 0) a.RankJackpots.Add(Tuple.Create(slot + cost * JewelSlotShare / 100, Now()));
			}));
			Override(103, User(103, (s, a, p) =>
			{
				long before = a.Points;
				handlers[103](s, p);
				if (a.Points > before) { RankAdd(a, a.Points - before); a.RankAwards.Add(Tuple.Create(a.Points - before, Now())); }
			}));
			// 170: TopType -> type, rows "rank,id,nickname,value,fifth" (charm, reward or time; "null" for none), mine "rank,less,value".
			OnUser(170, (s, a, p) =>
			{
				int type; int.TryParse(Arg(p, "TopType"), out type);
				DateTime today = Now().Date;
				var all = Accounts.Values.Where(x => !x.Disabled);
				List<Tuple<Account, long, string>> rows;
				if (type == 1) rows = all.OrderByDescending(x => x.Points).Select(x => Tuple.Create(x, x.Points, x.Charm.ToString())).ToList();
				else if (type == 2 || type == 3)
				{
					DateTime day = type == 2 ? today : today.AddDays(-1);
					rows = all.Where(x => x.Wins(day) > 0).OrderByDescending(x => x.Wins(day)).Select((x, i) => Tuple.Create(x, x.Wins(day), type == 2 ? x.Charm.ToString() : Reward(i + 1).ToString())).ToList();
				}
				else if (type == 4 || type == 5)
					rows = all.SelectMany(x => (type == 4 ? x.RankJackpots : x.RankAwards).Select(w => Tuple.Create(x, w.Item1, w.Item2))).OrderByDescending(w => w.Item3)
						.Select(w => Tuple.Create(w.Item1, w.Item2, w.Item3.ToString("MM-dd HH:mm"))).ToList();
				else { Log("170 without a board: " + type); return; }
				int me = rows.FindIndex(r => r.Item1 == a) + 1;
				string mine = type == 3 ? me + "," + a.Wins(today.AddDays(-1)) + "," + Reward(me)
					: me + "," + (me > 1 ? rows[me - 2].Item2 - rows[me - 1].Item2 : 0) + "," + (type == 1 ? a.Points : type == 2 ? a.Wins(today) : me > 0 ? rows[me - 1].Item2 : 0);
				var shown = rows.Take(RankRows).Select((r, i) => string.Join(",", i + 1, r.Item1.Id, r.Item1.Nickname, r.Item2, r.Item3)).ToList();
				s.Reply(170, type, shown.Count == 0 ? "null" : string.Join(";", shown), mine);
			});
			// 171: UserID, Type (1 like, 0 unlike) -> code (0 done, 1 none left today, 2 already this player today, 3 no such player), charm.
			OnUser(171, (s, a, p) =>
			{
				int id; int.TryParse(Arg(p, "UserID"), out id);
				var t = FindById(id);
				var today = a.RankLikes.Where(l => l.Item1 == Now().Date).ToList();
				int code = t == null || t == a ? 3 : today.Count >= LikesPerDay ? 1 : today.Any(l => l.Item2 == id) ? 2 : 0;
				if (code == 0) { t.Charm += Arg(p, "Type") == "1" ? 10 : -10; a.RankLikes.Add(Tuple.Create(Now().Date, id)); }
				s.Reply(171, code, t == null ? 0 : t.Charm);
			});
			// 173: the ids of the players liked or unliked today, "id;" each.
			OnUser(173, (s, a, p) => s.Send(173, "173%" + a.Id + "%" + string.Concat(a.RankLikes.Where(l => l.Item1 == Now().Date).Select(l => l.Item2 + ";"))));
			// 172: KEY 0 asks (type 0: 2 claimable, 1 claimed, 0 none), else claims (type 1: 0 claimed, 1 no reward, 2 claimed before).
			OnUser(172, (s, a, p) =>
			{
				DateTime day = Now().Date.AddDays(-1);
				var order = Accounts.Values.Where(x => !x.Disabled && x.Wins(day) > 0).OrderByDescending(x => x.Wins(day)).ToList();
				long reward = a.Wins(day) > 0 ? Reward(order.IndexOf(a) + 1) : 0;
				bool claimed = a.RankClaimed == day;
				if (Arg(p, "KEY") == "0") { s.Reply(172, 0, reward == 0 ? 0 : claimed ? 1 : 2); return; }
				int code = reward == 0 ? 1 : claimed ? 2 : 0;
				if (code == 0) { a.RankClaimed = day; a.Points += reward; }
				s.Reply(172, 1, code);
				if (code == 0) s.Reply(113, a.Points);
			});
			// 182: Page -> "more" (0, or -1 on the last page), replays "id#nickname#title#plays;" newest first.
			On(182, (s, p) =>
			{
				int page; int.TryParse(Arg(p, "Page"), out page);
				var list = Enumerable.Reverse(Replays).Skip((Math.Max(page, 1) - 1) * ReplayPage).Take(ReplayPage).ToList();
				bool last = Math.Max(page, 1) * ReplayPage >= Replays.Count;
				s.Send(182, "182%" + (last ? -1 : 0) + (list.Count == 0 ? "" : "%" + string.Concat(list.Select(r => r.Id + "#" + r.Owner.Nickname + "#" + r.Title + "#" + r.Plays + ";"))));
			});
			// 183: VedioID -> the replay's round (the 102 reply, '&' for '%'), or -1.
			OnUser(183, (s, a, p) =>
			{
				var r = Replays.FirstOrDefault(x => x.Id.ToString() == Arg(p, "VedioID"));
				if (r != null) r.Plays++;
				s.Reply(183, r == null ? "-1" : r.Code);
			});
			// 184: VedioTitle, VedioCode (one of my rounds: 18 '&' fields, the first "102", the second my id) -> code, text.
			OnUser(184, (s, a, p) =>
			{
				string title = (Arg(p, "VedioTitle") ?? "").Trim(), code = Arg(p, "VedioCode") ?? "";
				var f = code.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
				string bad = title == "" ? "标题不能为空" : title.Length > 20 || title.IndexOfAny("%#;&".ToCharArray()) >= 0 ? "标题不能超过20个字，不能含有%#;&"
					: f.Length != 18 || f[0] != "102" || f[1] != a.Id.ToString() || code.Contains("%") ? "视频格式出错" : Replays.Any(x => x.Code == code) ? "该视频已上传过" : null;
				if (bad != null) { s.Reply(184, 1, bad); return; }
				var r = new Replay { Id = nextReplayId++, Owner = a, Title = title, Code = code };
				Replays.Add(r);
				s.Reply(184, 0, "视频上传成功");
				Broadcast(186, "186%" + r.Id, x => x != s && x.Account.Game == 100);
			});
			// 185: VedioComments (the shared board "666666") -> text; costs CommentSpeakers loudspeakers.
			OnUser(185, (s, a, p) =>
			{
				string text = (Arg(p, "VedioComments") ?? "").Trim();
				string bad = text == "" ? "评论内容不能为空" : text.Length > 50 || text.IndexOfAny("%#;".ToCharArray()) >= 0 ? "评论不能超过50个字，不能含有%#;"
					: a.Prop(1) < CommentSpeakers ? "喇叭不足，发送一次评论需要消耗" + CommentSpeakers + "个喇叭" : null;
				if (bad == null) { a.AddProp(1, -CommentSpeakers); Comments.Add(new[] { a.Nickname, text }); }
				s.Send(185, "185%" + (bad ?? "评论成功"));
			});
			// 187: Page -> comments "n#nickname#text;" newest first (none past the last page).
			On(187, (s, p) =>
			{
				int page; int.TryParse(Arg(p, "Page"), out page);
				var list = Enumerable.Reverse(Comments).Select((c, i) => (Comments.Count - i) + "#" + c[0] + "#" + c[1] + ";").Skip((Math.Max(page, 1) - 1) * CommentPage).Take(CommentPage).ToList();
				s.Send(187, "187%0" + (list.Count == 0 ? "" : "%" + string.Concat(list)));
			});
		}

		long Reward(int rank) { return rank >= 1 && rank <= RankRewards.Length ? RankRewards[rank - 1] : 0; }
		void RankAdd(Account a, long win) { if (win > 0) a.RankWins[Now().Date] = a.Wins(Now().Date) + win; }
	}
}
