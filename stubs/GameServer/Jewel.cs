// Stand-in for the game server's jewel slot messages (scene 3_BSFB) and its bonus (4_LZTB): entry (100),
// rounds (102/105), the tutorial's rounds (188/180), the daily task (127), prop counts and use (151/153, loudspeaker 154),
// the VIP entry notice (161), leaving (104/116/114/108), the bonus prize (103) and resuming a cut-off run (101). Round
// outcomes come from System.Random.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>The five prizes of a pending bonus (4_LZTB), or null.</summary>
		public long[] JewelDragon;
		/// <summary>A luck card is active for the next round.</summary>
		public bool JewelLucky;
		public DateTime JewelSpeakerAt = DateTime.MinValue, JewelTaskDay = DateTime.MinValue;
		public int JewelTaskUsed;
		/// <summary>The connection whose first 151 has come (the hall's last start-up request after a login).</summary>
		public Session JewelHallReady;
	}

	public partial class Server
	{
		/// <summary>Chances per round: a digger that breaks a brick, the slot bonus (pays the slot pool), the dragon bonus.</summary>
		public double JewelDiggerChance = 0.35, JewelSlotChance = 0.03, JewelDragonChance = 0.02;
		/// <summary>Percent of each stake that goes to the slot pool (the points kept or given up on leaving).</summary>
		public int JewelSlotShare = 10;
		/// <summary>Daily task: free points per claim, claims a day, and the balance (points and bank) below which a claim is allowed.</summary>
		public long TaskPoints = 2000, TaskBelow = 1000;
		public int TaskTimes = 3;
		/// <summary>Seconds between two loudspeaker messages of a player.</summary>
		public int SpeakerGap = 10;

		void RegisterJewel()
		{
			Override(100, User(100, (s, a, p) =>
			{
				if (!a.JewelPending) JewelReset(a);
				Enter(s, a, 100);
				s.Reply(100, a.Points, a.JewelToday, a.JewelLevel, a.JewelBricks, a.JewelSlot, a.JewelPending ? 1 : 0);
			}));
			OnUser(102, (s, a, p) =>
			{
				int stake, lines;
				int.TryParse(Arg(p, "Count"), out stake); int.TryParse(Arg(p, "Line"), out lines);
				bool super = stake == 500 || stake == 1000 || stake == 2000 || stake == 5000;
				if (lines < 1 || lines > 5 || !(super ? a.Points >= SuperBetCount : stake >= 10 && stake <= 200 && stake % 10 == 0)) { Log("102 refused: stake " + stake + " lines " + lines); return; }
				if (a.Points < (long)stake * lines) { s.Reply(105, 0); return; }
				s.Send(102, JewelRound(a, stake, lines, a.Id, false));
			});
			// The tutorial's six rounds (5 lines of 20 on level 0 from a balance of 100), '%' written as '&'; the balance is not touched.
			OnUser(188, (s, a, p) =>
			{
				var t = new Account { Id = a.Id, Points = 100, JewelLevel = 0, JewelBricks = "15,15,15" };
				s.Reply(188, string.Join("%", Enumerable.Range(0, 6).Select(i => JewelRound(t, 20, 5, a.Id, true, i == 1).Replace('%', '&'))));
			});
			OnUser(180, (s, a, p) => { a.Newbie = false; s.Reply(180, 0); });
			OnUser(104, (s, a, p) => { a.Game = 0; });
			OnUser(116, (s, a, p) => Log(a.Name + " confirms giving up the jewel points"));
			OnUser(114, (s, a, p) => { JewelReset(a); a.Game = 0; });
			// 108: back to the hall from the clearing panel (the run was reset with its last round) or from the bonus (the run goes on).
			OnUser(108, (s, a, p) => { a.JewelDragon = null; a.Game = 0; });
			// 103: the prize drawn, today's score, the points.
			OnUser(103, (s, a, p) =>
			{
				if (a.JewelDragon == null) { Log("103 without a bonus"); return; }
				long prize = a.JewelDragon[Rng.Next(5)];
				a.JewelDragon = null;
				a.Points += prize; a.JewelToday += prize;
				s.Reply(103, prize, a.JewelToday, a.Points);
			});
			// 127: KEY 0 asks, KEY 1 claims. Fields: type (0 info, 1 claim result), result code, claims left, claims a day, the balance limit, the points.
			OnUser(127, (s, a, p) =>
			{
				if (a.JewelTaskDay != Now().Date) { a.JewelTaskDay = Now().Date; a.JewelTaskUsed = 0; }
				int code = 0;
				if (Arg(p, "KEY") == "1")
				{
					if (OpenBinding == 1 && a.Phone == "") code = 1;
					else if (a.Points + a.BankPoints >= TaskBelow) code = 2;
					else if (a.JewelTaskUsed >= TaskTimes) code = 5;
					else { a.JewelTaskUsed++; a.Points += TaskPoints; }
				}
				s.Reply(127, Arg(p, "KEY") == "1" ? 1 : 0, code, TaskTimes - a.JewelTaskUsed, TaskTimes, TaskBelow, TaskPoints);
			});
			// 151, the first of a connection: a run cut off in the game (no 104) is resumed with 101, type 0 the run into 3_BSFB,
			// type 1 its bonus before Begin into 4_LZTB: type, prizes, total, today, level, bricks, slot.
			OnUser(151, (s, a, p) =>
			{
				s.Reply(151, a.Prop(1) + a.Prop(2) == 0 ? "" : "1," + a.Prop(1) + ";2," + a.Prop(2));
				var d = a.JewelDragon;
				if (a.JewelHallReady != s && a.Game == 100 && a.JewelPending) s.Reply(101, d == null ? 0 : 1, d == null ? "0" : string.Join(",", d), a.Points, a.JewelToday, a.JewelLevel, a.JewelBricks, a.JewelSlot);
				a.JewelHallReady = s;
			});
			// 153: PropsID (1 loudspeaker with LoudSpeakerInfo, 2 luck card) -> id, code (0 used, 2 once a round, 3 none left, 4 not in the game, 5 too fast, 6 bad characters).
			OnUser(153, (s, a, p) =>
			{
				int id; int.TryParse(Arg(p, "PropsID"), out id);
				string text = Arg(p, "LoudSpeakerInfo"), nl = null;
				int code = id != 1 && id != 2 ? 1 : a.Prop(id) <= 0 ? 3 : 0;
				if (code == 0 && id == 2) code = a.Game != 100 ? 4 : a.JewelLucky ? 2 : 0;
				if (code == 0 && id == 1)
					code = (Now() - a.JewelSpeakerAt).TotalSeconds < SpeakerGap ? 5 : string.IsNullOrWhiteSpace(text) || text.IndexOfAny("%#&;".ToCharArray()) >= 0 ? 6 : 0;
				if (code == 0)
				{
					a.AddProp(id, -1);
					if (id == 2) a.JewelLucky = true; else { a.JewelSpeakerAt = Now(); nl = text; }
				}
				s.Reply(153, id, code);
				if (nl != null) Speaker(a, nl, "FFFF00", 0);
			});
			OnUser(161, (s, a, p) => { if (IsVip(a)) Speaker(a, "VIP玩家" + a.Nickname + "进入了连环夺宝", "FF9900", 1); });
		}

		/// <summary>154 to every player: account, text, color, type (0 loudspeaker, 1 notice, 2 big win), VIP flag.</summary>
		void Speaker(Account a, string text, string color, int type)
		{
			Broadcast(154, "154%" + a.Id + "%" + a.Name + "%" + text + "%" + color + "%" + type + "%" + (IsVip(a) ? 1 : 0));
		}

		void JewelReset(Account a) { a.JewelLevel = 0; a.JewelBricks = "15,15,15"; a.JewelToday = 0; a.JewelSlot = 0; a.JewelPending = false; a.JewelDragon = null; }

		/// <summary>
		/// Plays one round for a (its balance, bricks and slot pool change) and returns the 102 reply: last total, today and slot,
		/// current total, today and slot, level, grid rows (';' rows from the bottom, ',' columns), refill gems (';' columns, ','
		/// from the bottom), stake, lines, bricks before the round, groups ("type,count,lines,score;" or "null"), the turns
		/// ("y,x;..#..$" or "null$"), slot ("0" or "1,paid") and dragon ("0" or "1;five prizes"). A group is four or more touching
		/// gems of one kind; after a turn's groups burst the gems above fall and refills come in; the digger (type 30) breaks a brick.
		/// </summary>
		string JewelRound(Account a, int stake, int lines, int id, bool tutorial, bool digger = false)
		{
			long cost = (long)stake * lines;
			int[] bricks = a.JewelBricks.Split(',').Select(int.Parse).ToArray();
			int level = Array.FindIndex(bricks, b => b > 0), g = 4 + level, tier = level * 10;
			var last = new object[] { a.Points, a.JewelToday, a.JewelSlot };
			var grid = new int[g, g];
			var refill = new List<int>[g];
			var used = new int[g];
			var turns = new List<string>();
			var groups = new List<string>();
			long win = 0;
			for (int tries = 0; ; tries++)
			{
				for (int y = 0; y < g; y++) for (int x = 0; x < g; x++) grid[y, x] = tier + 1 + Rng.Next(5);
				for (int x = 0; x < g; x++) { refill[x] = new List<int>(); used[x] = 0; }
				bool hasDigger = tutorial ? digger : Rng.NextDouble() < JewelDiggerChance;
				if (hasDigger) grid[Rng.Next(g), Rng.Next(g)] = 30;
				turns.Clear(); groups.Clear(); win = 0;
				var start = (int[,])grid.Clone();
				for (int y = 0; y < g; y++) for (int x = 0; x < g; x++) if (grid[y, x] == 30) { var gone = new bool[g, g]; gone[y, x] = true; Fall(grid, gone, refill, used, tier); }
				while (true)
				{
					var found = Groups(grid);
					if (found.Count == 0) break;
					var gone = new bool[g, g];
					foreach (var grp in found)
					{
						int type = grid[grp[0][0], grp[0][1]];
						long score = cost * (grp.Count - 2) * (type % 10) / 5;
						win += score;
						groups.Add(type + "," + grp.Count + "," + lines + "," + score);
						foreach (var c in grp) gone[c[0], c[1]] = true;
					}
					turns.Add(string.Join("#", found.Select(grp => string.Join(";", grp.Select(c => c[0] + "," + c[1])))));
					Fall(grid, gone, refill, used, tier);
				}
				grid = start;
				// A luck card asks for a win, the tutorial for one that pays the stake back; a few draws are enough.
				if ((tutorial ? win >= cost : groups.Count > 0) || !(tutorial || a.JewelLucky) || tries >= 50) { if (hasDigger) bricks[level]--; break; }
			}
			a.JewelLucky = false;
			for (int x = 0; x < g; x++) while (refill[x].Count <= used[x]) refill[x].Add(tier + 1 + Rng.Next(5));
			string bricksBefore = a.JewelBricks;
			a.JewelSlot += cost * JewelSlotShare / 100;
			a.Points += win - cost; a.JewelToday += win - cost; Played(a);
			string slot = "0", dragon = "0";
			bool done = bricks.All(b => b == 0);
			if (!tutorial && (done || Rng.NextDouble() < JewelSlotChance) && a.JewelSlot > 0)
			{
				if (!done) slot = "1," + a.JewelSlot;
				a.Points += a.JewelSlot; a.JewelToday += a.JewelSlot; a.JewelSlot = 0;
			}
			if (!tutorial && !done && Rng.NextDouble() < JewelDragonChance)
			{
				a.JewelDragon = new[] { 1, 2, 5, 10, 20 }.Select(m => cost * m).ToArray();
				dragon = "1;" + string.Join(",", a.JewelDragon);
			}
			a.JewelBricks = string.Join(",", bricks);
			a.JewelLevel = Math.Max(0, Array.FindIndex(bricks, b => b > 0));
			a.JewelPending = !tutorial && !done;
			if (!tutorial && win >= cost * 20) Speaker(a, a.Nickname + "在连环夺宝中赢得" + win + "点数！", "FF3030", 2);
			var rows = Enumerable.Range(0, g).Select(y => string.Join(",", Enumerable.Range(0, g).Select(x => grid[y, x])));
			var r = new StringBuilder("102%" + id + "%" + string.Join("%", last) + "%" + a.Points + "%" + a.JewelToday + "%" + a.JewelSlot + "%" + level);
			r.Append("%" + string.Join(";", rows) + "%" + string.Join(";", refill.Select(c => string.Join(",", c))) + "%" + stake + "%" + lines + "%" + bricksBefore);
			r.Append("%" + (groups.Count == 0 ? "null" : string.Join(";", groups) + ";") + "%" + (turns.Count == 0 ? "null$" : string.Join("$", turns) + "$"));
			r.Append("%" + slot + "%" + dragon);
			if (done) JewelReset(a);
			return r.ToString();
		}

		/// <summary>Removes the gone cells: the gems above fall, the column's refills come in from the top (drawn as needed).</summary>
		void Fall(int[,] grid, bool[,] gone, List<int>[] refill, int[] used, int tier)
		{
			int g = grid.GetLength(0);
			for (int x = 0; x < g; x++)
			{
				var keep = Enumerable.Range(0, g).Where(y => !gone[y, x]).Select(y => grid[y, x]).ToList();
				while (keep.Count < g)
				{
					if (refill[x].Count <= used[x]) refill[x].Add(tier + 1 + Rng.Next(5));
					keep.Add(refill[x][used[x]++]);
				}
				for (int y = 0; y < g; y++) grid[y, x] = keep[y];
			}
		}

		/// <summary>The groups of four or more touching gems of one kind, as [y, x] cells.</summary>
		static List<List<int[]>> Groups(int[,] grid)
		{
			int g = grid.GetLength(0);
			var seen = new bool[g, g];
			var all = new List<List<int[]>>();
			for (int y = 0; y < g; y++) for (int x = 0; x < g; x++)
			{
				if (seen[y, x] || grid[y, x] == 30) continue;
				var grp = new List<int[]>();
				var todo = new Stack<int[]>();
				todo.Push(new[] { y, x }); seen[y, x] = true;
				while (todo.Count > 0)
				{
					var c = todo.Pop(); grp.Add(c);
					foreach (var d in new[] { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } })
					{
						int ny = c[0] + d[0], nx = c[1] + d[1];
						if (ny >= 0 && nx >= 0 && ny < g && nx < g && !seen[ny, nx] && grid[ny, nx] == grid[y, x]) { seen[ny, nx] = true; todo.Push(new[] { ny, nx }); }
					}
				}
				if (grp.Count >= 4) all.Add(grp);
			}
			return all;
		}
	}
}
