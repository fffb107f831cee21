// Stand-in for the game server's five-star card table (scene 6_WXHH): one table for the players who sit at it (202),
// rounds on the stand-in's own timer (betting, the draw of a card from System.Random, wins, the next round) pushed to
// every player at the table, bets (203), leave (207), rankings (208) and their reward (209), the delay probe (175).
// The timer runs while someone sits at the table; Server.Stop closes every session, which empties the table and stops it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>Points won at the five-star table: today (FiveWinDay is that day), this week (FiveWinWeekStart), ever.</summary>
		public long FiveWinToday, FiveWinWeek, FiveWinTotal;
		public DateTime FiveWinDay, FiveWinWeekStart;
		public bool FiveRewardClaimed;
	}

	public partial class Server
	{
		/// <summary>Seconds of betting and of the draw (the card shown until the next round).</summary>
		public double FiveBetSeconds = 20, FiveDrawSeconds = 12;
		/// <summary>Odds of the five areas (spade, heart, club, diamond, joker) and the three stake sizes.</summary>
		public string FiveOdds = "3.8,3.8,4,4,20", FiveStakes = "100,1000,10000";
		/// <summary>Most one player may stake on one area in a round; most all players may stake in a round.</summary>
		public long FiveAreaCap = 1000000, FiveTableCap = 10000000;
		/// <summary>Rounds the table has behind it when it opens (their cards form the first history); history kept; the reward of the top three of the total board.</summary>
		public int FivePastRounds = 12, FiveHistory = 40, FiveReward1 = 50000, FiveReward2 = 20000, FiveReward3 = 10000;
		/// <summary>A win of at least this is announced to every player (154).</summary>
		public long FiveBigWin = 100000;
		public FiveTable Five;

		public class FiveTable
		{
			public bool Betting;
			public DateTime Ends;
			public int Suit, Rank, Rounds;
			public readonly int[] Count = new int[5];
			public readonly List<int> History = new List<int>();
			public readonly List<Session> Players = new List<Session>();
			/// <summary>This round's stakes by account (kept for one who leaves before the draw).</summary>
			public readonly Dictionary<Account, long[]> Stakes = new Dictionary<Account, long[]>();
			public Timer Timer;
			public Action Step;
			public long[] Mine(Account a) { long[] s; return Stakes.TryGetValue(a, out s) ? s : new long[5]; }
			public long Total(int area) { return Stakes.Values.Sum(s => s[area]); }
		}

		double[] FiveOddsList { get { return FiveOdds.Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); } }
		long[] FiveStakeList { get { return FiveStakes.Split(',').Select(long.Parse).ToArray(); } }

		void RegisterFive()
		{
			Five = new FiveTable();
			OnUser(202, (s, a, p) =>
			{
				if (Five.Rounds == 0) for (int i = 0; i < Math.Max(1, FivePastRounds); i++) FiveDraw();
				if (Five.Timer == null) FiveRound();
				if (!Five.Players.Contains(s)) Five.Players.Add(s);
				a.Game = 201;
				double left = Math.Max(0, (Five.Ends - DateTime.UtcNow).TotalSeconds);
				string time = Five.Betting ? string.Join(",", Secs(left), Secs(FiveDrawSeconds), Five.Suit, Five.Rank) : string.Join(",", 0, Secs(Math.Ceiling(left)), Five.Suit, Five.Rank);
				s.Reply(202, FiveOdds, FiveStakes, time, FiveInning(), string.Join(",", Five.History), a.Points, string.Join(",", Five.Mine(a)), FiveTotals());
			});
			OnUser(203, (s, a, p) =>
			{
				int area, stake; long amount = 0;
				int code = !int.TryParse(Arg(p, "PokerID"), out area) || area < 0 || area > 4 || !int.TryParse(Arg(p, "BetID"), out stake) || stake < 0 || stake >= FiveStakeList.Length ? 1
					: !Five.Betting || FiveMaintenance || !Five.Players.Contains(s) ? 2
					: Level(a.Exp) < FiveBetLevel ? 4
					: a.Points < (amount = FiveStakeList[stake]) ? 3
					: Five.Mine(a)[area] + amount > FiveAreaCap ? 5
					: Five.Stakes.Values.Sum(v => v.Sum()) + amount > FiveTableCap ? 6 : 0;
				if (code != 0) { s.Reply(203, code); return; }
				if (!Five.Stakes.ContainsKey(a)) Five.Stakes[a] = new long[5];
				Five.Stakes[a][area] += amount; a.Points -= amount;
				s.Reply(203, 0, a.Points, amount, area);
				FivePush(210, FiveTotals());
			});
			OnUser(207, (s, a, p) =>
			{
				if (a.Game != 201) { s.Reply(207, 0); return; }
				a.Game = 0; FiveLeave(s);
				s.Reply(207, 1);
			});
			OnUser(208, (s, a, p) =>
			{
				var boards = new[] { Accounts.Values.Select(x => Tuple.Create(x, FiveToday(x))), Accounts.Values.Select(x => Tuple.Create(x, x.FiveWinTotal)), Accounts.Values.Select(x => Tuple.Create(x, FiveThisWeek(x))) };
				var rows = boards.SelectMany((b, i) => b.Where(t => t.Item2 > 0).OrderByDescending(t => t.Item2).Take(10)
					.Select((t, r) => string.Join(",", i + 1, r + 1, t.Item1.Nickname, t.Item2, i == 1 && t.Item1.FiveRewardClaimed ? 1 : 0))).ToList();
				s.Reply(208, rows.Count == 0 ? "0" : string.Join("#", rows));
			});
			OnUser(209, (s, a, p) =>
			{
				int rank = Accounts.Values.Where(x => x.FiveWinTotal > 0).OrderByDescending(x => x.FiveWinTotal).Take(3).ToList().IndexOf(a);
				if (rank < 0) { s.Reply(209, 1); return; }
				if (a.FiveRewardClaimed) { s.Reply(209, 2); return; }
				int reward = new[] { FiveReward1, FiveReward2, FiveReward3 }[rank];
				a.FiveRewardClaimed = true; a.Points += reward;
				s.Reply(209, 0, reward);
			});
			OnUser(175, (s, a, p) => s.Reply(175, 0));
			Disconnected += s => FiveLeave(s);
		}

		void FiveLeave(Session s)
		{
			Five.Players.Remove(s);
			if (Five.Players.Count == 0 && Five.Timer != null) { Five.Timer.Dispose(); Five.Timer = null; }
		}

		/// <summary>Schedules the end of the phase on the table's timer (the step runs under the server's lock).</summary>
		void FiveAfter(double seconds, Action step)
		{
			Five.Ends = DateTime.UtcNow.AddSeconds(seconds);
			Timer t = Five.Timer;
			if (t == null) Five.Timer = t = new Timer(_ => { lock (Sync) { if (running && Five.Timer == t) Five.Step(); } });
			Five.Step = step;
			Five.Timer.Change(TimeSpan.FromSeconds(seconds), Timeout.InfiniteTimeSpan);
		}

		/// <summary>A new round: the stakes start again, betting opens (205).</summary>
		void FiveRound()
		{
			Five.Stakes.Clear(); Five.Betting = true;
			FiveAfter(FiveBetSeconds, FiveEndBetting);
			FivePush(205, Secs(FiveBetSeconds) + "," + Secs(FiveDrawSeconds), FiveMaintenance ? 0 : 1);
		}

		/// <summary>The end of betting: the card (204) to everyone at the table, then each staker's win (206).</summary>
		void FiveEndBetting()
		{
			Five.Betting = false;
			FiveDraw();
			FiveAfter(FiveDrawSeconds, FiveRound);
			FivePush(204, Five.Suit + "," + Five.Rank, FiveInning(), string.Join(",", Five.History), string.Join(",", 0, Secs(FiveDrawSeconds), Five.Suit, Five.Rank));
			var odds = FiveOddsList;
			foreach (var st in Five.Stakes)
			{
				var a = st.Key; var k = st.Value;
				// A joker pays its own area and gives the four suits' stakes back; a suit pays its area.
				long win = Five.Suit == 4 ? (long)(k[4] * odds[4]) + k[0] + k[1] + k[2] + k[3] : (long)(k[Five.Suit] * odds[Five.Suit]);
				a.Points += win; Played(a);
				if (win > 0) { a.FiveWinToday = FiveToday(a) + win; a.FiveWinWeek = FiveThisWeek(a) + win; a.FiveWinDay = Now().Date; a.FiveWinWeekStart = WeekStart(); a.FiveWinTotal += win; }
				if (a.Session != null && Five.Players.Contains(a.Session)) a.Session.Reply(206, win, a.Points);
				if (win >= FiveBigWin) Broadcast(154, "154%" + a.Id + "%" + a.Name + "%恭喜" + a.Nickname + "在五星宏辉赢得" + win + "点数！%FFFF00%1%" + (IsVip(a) ? 1 : 0));
			}
		}

		/// <summary>A card of a 54-card deck: suit 0-3 with rank 1-13, or the joker (suit 4) rank 1 small, 2 big.</summary>
		void FiveDraw()
		{
			int c = Rng.Next(54);
			Five.Suit = c < 52 ? c / 13 : 4; Five.Rank = c < 52 ? c % 13 + 1 : c - 51;
			Five.Rounds++; Five.Count[Five.Suit]++;
			Five.History.Add(Five.Suit << 4 | Five.Rank);
			if (Five.History.Count > FiveHistory) Five.History.RemoveAt(0);
		}

		/// <summary>Whole seconds of a countdown as the table shows them (0 would mean the card is drawn).</summary>
		static int Secs(double s) { return Math.Max(1, (int)s); }
		void FivePush(int mainId, params object[] fields) { foreach (var s in Five.Players.ToList()) s.Reply(mainId, fields); }
		string FiveInning() { return Five.Rounds + "," + string.Join(",", Five.Count); }
		/// <summary>Each area's total as "id,total", in the order of the client's sample: areas 1-4, then area 0.</summary>
		string FiveTotals() { return string.Join(";", new[] { 1, 2, 3, 4, 0 }.Select(i => i + "," + Five.Total(i))); }
		long FiveToday(Account a) { return a.FiveWinDay == Now().Date ? a.FiveWinToday : 0; }
		DateTime WeekStart() { var d = Now().Date; return d.AddDays(-(((int)d.DayOfWeek + 6) % 7)); }
		long FiveThisWeek(Account a) { return a.FiveWinWeekStart == WeekStart() ? a.FiveWinWeek : 0; }
	}
}
