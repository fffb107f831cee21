// Stand-in for the game server's guild messages (1001-1015, JSON {"code","ret","info"} as ClubPanel reads them):
// create, search, join after the entry rule, applications, positions and their rules, kick, quit, upgrade and the fund.
// The balance after a fund change is the hall's 113 (Hall.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Keeps guilds in memory by id (counting up from 10001) and answers the guild messages, each
	/// handler checking its conditions in a fixed order and sending the first failing code as
	/// info.desc, built by GuildReply. A guild's level sets its member limit (10 per level), fund
	/// limit (50000 per level), upgrade cost (5000 per level) and, through GuildRule, each
	/// position's seat limit, monthly claims, points per claim and fixed donation. A lower position
	/// number ranks higher, and only positions 1 and 2 may manage. Entry type 0 refuses joiners, 2
	/// admits at once as position 4, and 1 records an application for a manager's decision under
	/// 1015. ClaimsLeft resets the claim count whenever the year-month changes.
	/// </summary>
	public class Guild
	{
		public int Id, Level = 1, VerifyType = 1;
		public string Name;
		public long Pool;
		/// <summary>Member account ids in joining order (the leader first).</summary>
		public readonly List<int> Members = new List<int>();
		/// <summary>Applications: account id, time (unix seconds), state 0 waiting, 1 approved, 2 rejected.</summary>
		public readonly List<long[]> Applies = new List<long[]>();
	}

	public partial class Account
	{
		/// <summary>Position in the guild (1 leader .. 4 member), totals donated and received, claims used in ClaimMonth.</summary>
		public int GuildPosition;
		public long GuildDonated, GuildReceived;
		public int GuildClaims;
		public string ClaimMonth;
	}

	public partial class Server
	{
		public readonly Dictionary<int, Guild> Guilds = new Dictionary<int, Guild>();
		public long GuildCreateCost = 2000;
		public int GuildCreateLevel = 1, GuildMaxLevel = 5;
		int nextGuildId = 10001;
		/// <summary>Positions: id, name, may manage (1/0), sees everyone's totals (1/0).</summary>
		public readonly object[][] GuildPositions = { new object[] { 1, "会长", 1, 1 }, new object[] { 2, "副会长", 1, 1 }, new object[] { 3, "精英", 0, 0 }, new object[] { 4, "会员", 0, 0 } };
		/// <summary>A level's rules: member limit, fund limit, cost to reach the next level.</summary>
		public int GuildMaxMembers(int level) { return 10 * level; }
		public long GuildPoolLimit(int level) { return 50000L * level; }
		public long GuildUpgradeCost(int level) { return 5000L * level; }
		/// <summary>A position's rules at a level: [limit, claims a month, points a claim, points a donation].</summary>
		public long[] GuildRule(int level, int pos)
		{
			switch (pos)
			{
				case 1: return new long[] { 1, 10, 1000, 2000 };
				case 2: return new long[] { level, 6, 500, 1000 };
				case 3: return new long[] { 2 * level + 1, 3, 300, 500 };
				default: return new long[] { GuildMaxMembers(level), 0, 0, 200 };
			}
		}

		static JsonData Arr(params object[] v) { var j = new JsonData(); j.SetJsonType(JsonType.Array); foreach (var x in v) j.Add(x is long ? new JsonData((long)x) : x is int ? new JsonData((int)x) : new JsonData(x.ToString())); return j; }
		static void GuildReply(Session s, int code, bool ok, int desc, Action<JsonData> fill = null)
		{
			var j = new JsonData(); j["code"] = code; j["ret"] = ok ? "1" : "0"; j["info"] = new JsonData(); j["info"]["desc"] = desc;
			fill?.Invoke(j["info"]);
			s.Send(code, j.ToJson());
		}
		Guild GuildOf(Account a) { Guild g; return Guilds.TryGetValue(a.GuildId, out g) ? g : null; }
		bool CanManage(Account a) { return (int)GuildPositions[a.GuildPosition - 1][2] == 1; }
		int ClaimsLeft(Guild g, Account a)
		{
			var month = Now().ToString("yyyy-MM");
			if (a.ClaimMonth != month) { a.ClaimMonth = month; a.GuildClaims = 0; }
			return Math.Max(0, (int)GuildRule(g.Level, a.GuildPosition)[1] - a.GuildClaims);
		}
		JsonData PositionInfo(Guild g)
		{
			var j = new JsonData(); j.SetJsonType(JsonType.Object);
			foreach (var p in GuildPositions)
			{
				int id = (int)p[0]; var r = GuildRule(g.Level, id);
				j[id.ToString()] = Arr(g.Members.Count(m => FindById(m).GuildPosition == id), r[0], r[1], r[2], r[3]);
			}
			return j;
		}
		JsonData MemberList(Guild g)
		{
			var j = new JsonData(); j.SetJsonType(JsonType.Array);
			foreach (var m in g.Members.Select(FindById).OrderBy(m => m.GuildPosition)) j.Add(Arr(m.Id, m.Nickname, m.GuildPosition, m.GuildDonated, m.GuildReceived));
			return j;
		}
		void Join(Guild g, Account a, int pos) { g.Members.Add(a.Id); a.GuildId = g.Id; a.GuildPosition = pos; a.GuildDonated = a.GuildReceived = 0; }
		void Leave(Guild g, Account a) { g.Members.Remove(a.Id); a.GuildId = 0; a.GuildPosition = 0; }

		void RegisterGuild()
		{
			OnUser(1001, (s, a, p) =>
			{
				var g = GuildOf(a);
				var j = new JsonData(); j["code"] = 1001; j["info"] = new JsonData();
				if (g == null)
				{
					j["ret"] = "0"; j["info"]["config"] = new JsonData(); j["info"]["config"]["cost"] = GuildCreateCost; j["info"]["config"]["minLevel"] = GuildCreateLevel;
				}
				else
				{
					j["ret"] = "1"; var i = j["info"]; var d = i["details"] = new JsonData();
					i["position"] = a.GuildPosition.ToString(); i["leftTimes"] = ClaimsLeft(g, a);
					d["id"] = g.Id; d["name"] = g.Name; d["level"] = g.Level; d["pool"] = g.Pool; d["DolelLimit"] = GuildPoolLimit(g.Level);
					d["num"] = g.Members.Count; d["maxnum"] = GuildMaxMembers(g.Level); d["VerifyType"] = g.VerifyType;
					d["applyNum"] = CanManage(a) ? g.Applies.Count(x => x[2] == 0) : 0;
					d["positionDefine"] = new JsonData(); foreach (var q in GuildPositions) d["positionDefine"][q[0].ToString()] = Arr(q);
					d["positionInfo"] = PositionInfo(g);
					i["members"] = MemberList(g);
				}
				s.Send(1001, j.ToJson());
			});
			OnUser(1002, (s, a, p) =>
			{
				string name = (Arg(p, "guildName") ?? "").Trim();
				int desc = a.GuildId != 0 ? 5012 : name.Length < 2 ? 5008 : name.Length > 12 ? 5009 : !name.All(char.IsLetterOrDigit) ? 5007
					: Guilds.Values.Any(x => x.Name == name) ? 5082 : Level(a.Exp) < GuildCreateLevel ? 5010 : a.Points < GuildCreateCost ? 5005 : 0;
				if (desc != 0) { GuildReply(s, 1002, false, desc); return; }
				var g = new Guild { Id = nextGuildId++, Name = name };
				Guilds[g.Id] = g; a.Points -= GuildCreateCost; Join(g, a, 1);
				GuildReply(s, 1002, true, 0, i => i["id"] = g.Id);
			});
			Func<string, Guild> byId = id => { int n; Guild g; return int.TryParse(id, out n) && Guilds.TryGetValue(n, out g) ? g : null; };
			OnUser(1003, (s, a, p) =>
			{
				var g = byId(Arg(p, "guildID"));
				if (g == null) GuildReply(s, 1003, false, 5001); else GuildReply(s, 1003, true, 0, i => { i["id"] = g.Id; i["name"] = g.Name; });
			});
			OnUser(1004, (s, a, p) =>
			{
				var g = byId(Arg(p, "guildID"));
				int desc = a.GuildId != 0 ? 5012 : g == null ? 5001 : g.VerifyType == 0 ? 5013 : g.Members.Count >= GuildMaxMembers(g.Level) ? 5014 : 0;
				if (desc != 0) { GuildReply(s, 1004, false, desc); return; }
				if (g.VerifyType == 2) { Join(g, a, 4); GuildReply(s, 1004, true, 5015); return; }
				g.Applies.RemoveAll(x => x[0] == a.Id);
				g.Applies.Add(new long[] { a.Id, new DateTimeOffset(Now()).ToUnixTimeSeconds(), 0 });
				GuildReply(s, 1004, false, 5011);
			});
			OnUser(1005, (s, a, p) =>
			{
				var g = GuildOf(a);
				if (g == null) { GuildReply(s, 1005, false, 5004); return; }
				if (g.Level >= GuildMaxLevel) { GuildReply(s, 1005, false, 5021); return; }
				GuildReply(s, 1005, true, 0, i =>
				{
					i["level"] = g.Level + 1; i["maxnum"] = GuildMaxMembers(g.Level + 1); i["cost"] = GuildUpgradeCost(g.Level);
					i["position_config"] = new JsonData(); i["position_config"].SetJsonType(JsonType.Array);
					foreach (var q in GuildPositions) { var r = GuildRule(g.Level + 1, (int)q[0]); i["position_config"].Add(Arr(r[0], r[1], r[2])); }
				});
			});
			OnUser(1006, (s, a, p) =>
			{
				var g = GuildOf(a);
				int desc = g == null ? 5004 : !CanManage(a) ? 5034 : g.Level >= GuildMaxLevel ? 5021 : a.Points < GuildUpgradeCost(g.Level) ? 5023 : 0;
				if (desc != 0) { GuildReply(s, 1006, false, desc); return; }
				a.Points -= GuildUpgradeCost(g.Level); g.Level++;
				GuildReply(s, 1006, true, 5024);
			});
			OnUser(1008, (s, a, p) =>
			{
				var g = GuildOf(a);
				if (g == null) { GuildReply(s, 1008, false, 5004); return; }
				if (a.GuildPosition == 1) { GuildReply(s, 1008, false, 5032); return; }
				Leave(g, a); GuildReply(s, 1008, true, 5031);
			});
			OnUser(1009, (s, a, p) =>
			{
				var g = GuildOf(a);
				int desc = g == null ? 5004 : !CanManage(a) ? 5034 : g.Applies.Count == 0 ? 5033 : 0;
				if (desc != 0) { GuildReply(s, 1009, false, desc); return; }
				GuildReply(s, 1009, true, 0, i =>
				{
					i["apply"] = new JsonData(); i["apply"].SetJsonType(JsonType.Array);
					foreach (var x in g.Applies) i["apply"].Add(Arr(x[0], FindById((int)x[0]).Nickname, x[1], x[2]));
				});
			});
			OnUser(1010, (s, a, p) =>
			{
				var g = GuildOf(a); int vt = 0;
				int desc = g == null ? 5004 : !CanManage(a) ? 5034 : !int.TryParse(Arg(p, "verifyType"), out vt) || vt < 0 || vt > 2 ? 5006 : vt == g.VerifyType ? 5041 : 0;
				if (desc != 0) { GuildReply(s, 1010, false, desc); return; }
				g.VerifyType = vt;
				GuildReply(s, 1010, true, 5042, i => i["verifyType"] = vt);
			});
			OnUser(1011, (s, a, p) =>
			{
				var g = GuildOf(a); long pt;
				if (g == null) { GuildReply(s, 1011, false, 5004); return; }
				long amount = GuildRule(g.Level, a.GuildPosition)[3];
				int desc = !long.TryParse(Arg(p, "point"), out pt) || pt != amount ? 5006 : a.Points - amount < KeepPoints ? 5005
					: g.Pool + amount > GuildPoolLimit(g.Level) ? 5053 : 0;
				if (desc != 0) { GuildReply(s, 1011, false, desc); return; }
				a.Points -= amount; g.Pool += amount; a.GuildDonated += amount;
				GuildReply(s, 1011, true, 5054, i => { i["totalDole"] = g.Pool; i["point"] = a.GuildDonated; });
			});
			OnUser(1012, (s, a, p) =>
			{
				var g = GuildOf(a);
				if (g == null) { GuildReply(s, 1012, false, 5004); return; }
				long each = GuildRule(g.Level, a.GuildPosition)[2]; int left = ClaimsLeft(g, a);
				int n = Arg(p, "getAll") == "1" ? (int)Math.Min(left, each == 0 ? 0 : g.Pool / each) : 1;
				int desc = each == 0 ? 5061 : left == 0 ? 5063 : g.Pool < each ? 5062 : 0;
				if (desc != 0) { GuildReply(s, 1012, false, desc); return; }
				g.Pool -= n * each; a.Points += n * each; a.GuildReceived += n * each; a.GuildClaims += n;
				GuildReply(s, 1012, true, 5064, i => { i["totalDole"] = g.Pool; i["remainTimes"] = ClaimsLeft(g, a); i["point"] = a.GuildReceived; });
			});
			// The member a manager acts on: in the manager's guild and below the manager's rank.
			Func<Account, string, Guild, Account> member = (a, id, g) => { int n; var m = int.TryParse(id, out n) ? FindById(n) : null; return m != null && m.GuildId == g.Id ? m : null; };
			OnUser(1013, (s, a, p) =>
			{
				var g = GuildOf(a); int pos = 0; Account m = g == null ? null : member(a, Arg(p, "memberID"), g);
				int desc = g == null ? 5004 : m == null ? 5002 : !int.TryParse(Arg(p, "position"), out pos) || pos < 1 || pos > GuildPositions.Length ? 5073
					: !CanManage(a) || m.GuildPosition <= a.GuildPosition ? 5075 : pos <= a.GuildPosition ? 5078 : pos == m.GuildPosition ? 5074
					: g.Members.Count(x => FindById(x).GuildPosition == pos) >= GuildRule(g.Level, pos)[0] ? 5076 : 0;
				if (desc != 0) { GuildReply(s, 1013, false, desc); return; }
				m.GuildPosition = pos;
				GuildReply(s, 1013, true, 5077, i => { i["positionInfo"] = PositionInfo(g); i["members"] = MemberList(g); });
			});
			OnUser(1014, (s, a, p) =>
			{
				var g = GuildOf(a); Account m = g == null ? null : member(a, Arg(p, "memberID"), g);
				int desc = g == null ? 5004 : m == null ? 5002 : !CanManage(a) || m.GuildPosition <= a.GuildPosition ? 5075 : 0;
				if (desc != 0) { GuildReply(s, 1014, false, desc); return; }
				Leave(g, m);
				GuildReply(s, 1014, true, 5079, i => i["positionInfo"] = PositionInfo(g));
			});
			OnUser(1015, (s, a, p) =>
			{
				var g = GuildOf(a); long id;
				var x = g == null || !long.TryParse(Arg(p, "applyID"), out id) ? null : g.Applies.FirstOrDefault(v => v[0] == id && v[2] == 0);
				var m = x == null ? null : FindById((int)x[0]);
				bool agree = Arg(p, "isAgree") == "1";
				int desc = g == null ? 5004 : !CanManage(a) ? 5034 : x == null ? 5084 : agree && m.GuildId != 0 ? 5083 : agree && g.Members.Count >= GuildMaxMembers(g.Level) ? 5014 : 0;
				if (desc != 0) { GuildReply(s, 1015, false, desc); return; }
				if (agree) Join(g, m, 4);
				x[2] = agree ? 1 : 2;
				GuildReply(s, 1015, true, 5085);
			});
		}
	}
}
