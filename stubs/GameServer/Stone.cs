// Stand-in for the game server's rock-paper-scissors arena (scene 5_Stone): post an arena with a hidden gesture and
// a stake, the open arenas, the password check, the challenge settled by the rules of the game, my arenas, leave.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public class Arena
	{
		public int Id;
		public Account Owner, Challenger;
		public string Name, Password = "";
		public int Gesture, ChallengeGesture = -1;
		public long Stake, Fee;
		public DateTime Posted;
		/// <summary>-1 open, 0 the owner won, 1 the challenger won, 2 draw, 3 expired unchallenged.</summary>
		public int Result = -1;
	}

	public partial class Server
	{
		public readonly List<Arena> Arenas = new List<Arena>();
		/// <summary>Minutes an arena stays open; then its stake returns to the owner.</summary>
		public double ArenaMinutes = 60;
		public int ArenaPasswordMax = 12;
		int nextArena = 1;

		void RegisterStone()
		{
			ArenaCount = () => { lock (Sync) { ExpireArenas(); return Arenas.Count(x => x.Result == -1); } };
			OnUser(302, (s, a, p) => { a.Game = 0; s.Reply(302, 0); });
			OnUser(306, (s, a, p) => PostArena(s, a, p));
			OnUser(307, (s, a, p) =>
			{
				var x = OpenArena(p);
				s.Reply(307, x != null && x.Password == (Arg(p, "LoginPW") ?? "") ? 1 : 0);
			});
			OnUser(308, (s, a, p) => Challenge(s, a, p));
			// Open arenas: id, name, owner, stake, password flag, challenger, its gesture, result, owner's gesture, time, fee, fee percent.
			OnUser(309, (s, a, p) =>
			{
				ExpireArenas();
				s.Reply(309, Arenas.Where(x => x.Result == -1).OrderByDescending(x => x.Id).Select(x => string.Join(",", x.Id, x.Name, x.Owner.Nickname, x.Stake,
					x.Password == "" ? 0 : 1, "null", -1, -1, -1, x.Posted.ToString("MM-dd HH:mm"), 0, FeePercent(x.Owner))).ToArray());
			});
			// My arenas, '#'-separated: name, stake, my gesture, challenger's gesture, result, password flag, fee, challenger, time, expired flag.
			OnUser(310, (s, a, p) =>
			{
				ExpireArenas();
				var mine = Arenas.Where(x => x.Owner == a).OrderByDescending(x => x.Id).Select(x => string.Join(",", x.Name, x.Stake, x.Gesture, x.ChallengeGesture,
					x.Result, x.Password == "" ? 0 : 1, x.Fee, x.Challenger == null ? "-1" : x.Challenger.Nickname, x.Posted.ToString("MM-dd HH:mm"), x.Result == 3 ? 1 : 0)).ToList();
				if (mine.Count > 0) s.Reply(310, string.Join("#", mine)); else s.Reply(310);
			});
		}

		int FeePercent(Account a) { return IsVip(a) ? ArenaVipFee : ArenaFee; }

		Arena OpenArena(string p)
		{
			ExpireArenas();
			int id;
			return int.TryParse(Arg(p, "LoginID"), out id) ? Arenas.FirstOrDefault(x => x.Id == id && x.Result == -1) : null;
		}

		/// <summary>Arenas past their time close unchallenged; the owner gets the stake back.</summary>
		void ExpireArenas()
		{
			foreach (var x in Arenas.Where(v => v.Result == -1 && (Now() - v.Posted).TotalMinutes >= ArenaMinutes))
			{
				x.Result = 3; x.Owner.Points += x.Stake;
				if (x.Owner.Session != null) x.Owner.Session.Reply(113, x.Owner.Points);
			}
		}

		/// <summary>306: "1" posted (the stake leaves the owner's points), or "0%code" as the script's tips read it.</summary>
		void PostArena(Session s, Account a, string p)
		{
			string name = Arg(p, "ArenaName") ?? "", pwd = Arg(p, "ArenaPassword") ?? "";
			int gesture; long stake;
			int.TryParse(Arg(p, "GestureChoice"), out gesture);
			long.TryParse(Arg(p, "ArenaScore"), out stake);
			ExpireArenas();
			string code = null;
			if (name.Trim() == "") code = "0";
			else if (gesture < 0 || gesture > 2) code = "5";
			else if (Level(a.Exp) < ArenaLevel && !IsVip(a)) code = "11";
			else if (pwd.Length > ArenaPasswordMax) code = "4";
			else if (pwd != "" && pwd.Length < 4) code = "20";
			else if (Arenas.Any(x => x.Result == -1 && x.Name == name)) code = "1";
			else if (stake < ArenaPoints) code = "3";
			else if (a.Points - stake < KeepPoints) code = "12";
			if (code != null) { s.Reply(306, 0, code); return; }
			a.Points -= stake;
			Arenas.Add(new Arena { Id = nextArena++, Owner = a, Name = name, Password = pwd, Gesture = gesture, Stake = stake, Posted = Now() });
			s.Reply(306, 1);
			s.Reply(113, a.Points);
		}

		/// <summary>308: result (0 the owner won, 1 the challenger won, 2 draw; 4 expired or taken, 6 too few points, 7 own arena,
		/// 8 level, 10 points to keep), the owner's gesture, the challenger's, the stake and the winner's fee.</summary>
		void Challenge(Session s, Account a, string p)
		{
			var x = OpenArena(p);
			int g; int.TryParse(Arg(p, "GestureChoice"), out g);
			int code = x == null || x.Password != "" && x.Password != (Arg(p, "LoginPW") ?? "") || g < 0 || g > 2 ? 4 : x.Owner == a ? 7
				: Level(a.Exp) < ArenaLevel && !IsVip(a) ? 8 : a.Points < x.Stake ? 6 : a.Points - x.Stake < KeepPoints ? 10 : -1;
			if (code != -1) { s.Reply(308, code, -1, -1, 0, 0); return; }
			// Stone 0 beats scissors 1, scissors beat paper 2, paper beats stone.
			x.Challenger = a; x.ChallengeGesture = g;
			x.Result = g == x.Gesture ? 2 : (x.Gesture - g + 3) % 3 == 1 ? 1 : 0;
			var winner = x.Result == 1 ? a : x.Owner;
			x.Fee = x.Result == 2 ? 0 : x.Stake * FeePercent(winner) / 100;
			if (x.Result == 2) x.Owner.Points += x.Stake;
			else if (x.Result == 1) a.Points += x.Stake - x.Fee;
			else { a.Points -= x.Stake; x.Owner.Points += 2 * x.Stake - x.Fee; }
			Played(a, x.Owner);
			s.Reply(308, x.Result, x.Gesture, g, x.Stake, x.Fee);
			s.Reply(113, a.Points);
			if (x.Owner.Session != null) x.Owner.Session.Reply(113, x.Owner.Points);
		}
	}
}
