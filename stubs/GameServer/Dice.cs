// Stand-in for the game server's dice messages (401-412 asked, 450-462 told): private rooms of two players, the stake,
// ready, the dice (System.Random), bids, the open, auto play, leaving, dropped connections and the reconnect (401 code 410).
// Replies are JSON with the `code`, `ret` ("1" done, "0" refused) and `info` (a refusal's reasonType, DiceGameController's table)
// that Panel_JoinPrivateRoom, Panel_Main and ServerMsg read; a message told to the other player holds its fields at the top.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LitJson;

namespace GameServer
{
	public class DiceRoom
	{
		public string Num;
		public Account Owner, Challenger;
		public long Bet;
		public bool OReady, CReady, OAuto, CAuto, Running;
		public int[] ODice = new int[5], CDice = new int[5];
		/// <summary>The bids as count*10+face; 11 = none yet.</summary>
		public int OBid = 11, CBid = 11;
		/// <summary>Whose turn it is (owner or challenger) and when it ends; the last bidder.</summary>
		public bool OwnerTurn;
		public Account LastBidder;
		public DateTime TurnEnds;
		/// <summary>A player whose connection dropped and when the room stops waiting for them.</summary>
		public Account Dropped;
		public DateTime DropEnds;
		/// <summary>The points both players were last told (a change made elsewhere, e.g. the bank, is told with 462).</summary>
		public long OSeen, CSeen;
		public bool IsOwner(Account a) { return a == Owner; }
		public Account Other(Account a) { return a == Owner ? Challenger : Owner; }
	}

	public partial class Account
	{
		/// <summary>The dice room the player sits in, or null.</summary>
		public DiceRoom DiceRoom;
	}

	public partial class Server
	{
		/// <summary>The room's guarantee (points a player keeps), the lowest stake, seconds of a turn, of an auto turn, and of waiting for a dropped player.</summary>
		public int DiceProtect = 50000, DiceMinBet = 50000, DiceWaitTime = 30, DiceAutoTime = 3, DiceRelinkTime = 60;
		public readonly Dictionary<string, DiceRoom> DiceRooms = new Dictionary<string, DiceRoom>();
		Timer diceTimer;

		void RegisterDice()
		{
			ReconnectChecks.Add(a => a.DiceRoom != null);
			Override(401, User(401, (s, a, p) =>
			{
				if (a.DiceRoom != null) { Enter(s, a, 401); Relink(s, a); return; }
				var j = Dice(401, !a.JewelPending);
				if (a.JewelPending) j["info"]["reasonType"] = "1009"; else { j["info"]["ownP"] = a.Points.ToString(); Enter(s, a, 401); }
				s.Send(401, j.ToJson());
			}));
			OnUser(412, (s, a, p) => { a.Game = 0; s.Send(412, Dice(412, true).ToJson()); });
			OnUser(403, (s, a, p) =>
			{
				if (a.DiceRoom != null) { Refuse(s, 403, "1006"); return; }
				var r = new DiceRoom { Owner = a, Bet = DiceMinBet };
				do r.Num = Rng.Next(100000, 1000000).ToString(); while (DiceRooms.ContainsKey(r.Num));
				DiceRooms[r.Num] = a.DiceRoom = r;
				s.Send(403, RoomInfo(403, r).ToJson());
				if (diceTimer == null) diceTimer = new Timer(_ => { lock (Sync) try { DiceTick(); } catch (Exception e) { Log("dice tick failed: " + e.Message); } }, null, 200, 200);
			});
			OnUser(405, (s, a, p) =>
			{
				DiceRoom r;
				if (!DiceRooms.TryGetValue(Arg(p, "rid") ?? "", out r)) { Refuse(s, 405, "1001"); return; }
				if (r.Challenger != null || r.Owner == a || a.DiceRoom != null) { Refuse(s, 405, "1002"); return; }
				r.Challenger = a; a.DiceRoom = r;
				s.Send(405, RoomInfo(405, r).ToJson());
				Tell(r.Owner, 457, "cname", a.Nickname, "cAuto", "0", "cReady", "0", "cPoint", a.Points.ToString());
			});
			OnUser(404, (s, a, p) =>
			{
				var r = a.DiceRoom; long bet;
				if (r == null) { Refuse(s, 404, "1001"); return; }
				if (!r.IsOwner(a)) { Refuse(s, 404, "1007"); return; }
				if (r.Running || r.OReady || r.CReady) { Refuse(s, 404, "1006"); return; }
				if (!long.TryParse(Arg(p, "newP"), out bet) || bet < DiceMinBet || bet > Usable(r.Owner) || r.Challenger != null && bet > Usable(r.Challenger)) { Refuse(s, 404, "1008"); return; }
				r.Bet = bet;
				var j = Dice(404, true); j["info"]["betP"] = bet.ToString();
				s.Send(404, j.ToJson());
				Tell(r.Owner, 450, "betP", bet.ToString()); Tell(r.Challenger, 450, "betP", bet.ToString());
			});
			OnUser(406, (s, a, p) =>
			{
				var r = a.DiceRoom; bool on = Arg(p, "isReady") == "1";
				if (r == null) { Refuse(s, 406, "1001"); return; }
				if (r.Running) { Refuse(s, 406, "1006"); return; }
				if (on && Usable(a) < Math.Max(DiceProtect, r.Bet)) { Refuse(s, 406, "1003"); return; }
				if (r.IsOwner(a)) r.OReady = on; else r.CReady = on;
				// A player in auto play is readied for when the other gets ready.
				var o = r.Other(a);
				if (on && o != null && (r.IsOwner(o) ? r.OAuto : r.CAuto) && Usable(o) >= Math.Max(DiceProtect, r.Bet)) r.OReady = r.CReady = true;
				var j = Dice(406, true); j["info"]["oReady"] = r.OReady ? "1" : "0"; j["info"]["cReady"] = r.CReady ? "1" : "0";
				s.Send(406, j.ToJson());
				Tell(o, 451, "oReady", r.OReady ? "1" : "0", "cReady", r.CReady ? "1" : "0");
				if (r.OReady && r.CReady && r.Challenger != null) StartRound(r);
			});
			OnUser(407, (s, a, p) => { int bid; if (Turn(s, a, 407)) Bid(a.DiceRoom, a, int.TryParse(Arg(p, "bid"), out bid) ? bid : 0, s); });
			OnUser(408, (s, a, p) => { if (Turn(s, a, 408)) Open(a.DiceRoom, a, s); });
			OnUser(409, (s, a, p) =>
			{
				var r = a.DiceRoom;
				if (r == null) { Refuse(s, 409, "1001"); return; }
				bool on = Arg(p, "auto") == "1";
				if (r.IsOwner(a)) r.OAuto = on; else r.CAuto = on;
				if (on && r.Running && r.OwnerTurn == r.IsOwner(a)) r.TurnEnds = Min(r.TurnEnds, DateTime.UtcNow.AddSeconds(DiceAutoTime));
				var j = Dice(409, true);
				j["info"]["oAuto"] = r.OAuto ? "1" : "0"; j["info"]["cAuto"] = r.CAuto ? "1" : "0"; j["info"]["isOwner"] = r.IsOwner(a) ? "1" : "0";
				s.Send(409, j.ToJson());
				Tell(r.Other(a), 454, "oReady", r.OReady ? "1" : "0", "cReady", r.CReady ? "1" : "0", "oAuto", r.OAuto ? "1" : "0", "cAuto", r.CAuto ? "1" : "0", "isOwner", r.IsOwner(a) ? "1" : "0");
			});
			OnUser(402, (s, a, p) =>
			{
				var r = a.DiceRoom;
				if (r == null) { Refuse(s, 402, "1001"); return; }
				Leave(r, a);
				var j = Dice(402, true); j["info"]["oPoint"] = r.Owner.Points.ToString(); j["info"]["cPoint"] = (r.Challenger ?? a).Points.ToString();
				s.Send(402, j.ToJson());
			});
			Disconnected += s =>
			{
				var a = s.Account; var r = a == null || a.Session != s ? null : a.DiceRoom;
				if (r == null) return;
				if (!r.Running || r.Other(a) == null || r.Dropped != null) { Leave(r, a); return; }
				r.Dropped = a; r.DropEnds = DateTime.UtcNow.AddSeconds(DiceRelinkTime);
				Tell(r.Other(a), 461, "isOwner", r.IsOwner(a) ? "1" : "0", "nickName", a.Nickname);
			};
		}

		public long Usable(Account a) { return Math.Max(0, a.Points - DiceProtect); }
		static DateTime Min(DateTime x, DateTime y) { return x < y ? x : y; }

		static JsonData Dice(int code, bool ok)
		{
			var j = new JsonData(); j["code"] = code; j["ret"] = ok ? "1" : "0"; j["info"] = new JsonData(); j["info"].SetJsonType(JsonType.Object);
			return j;
		}
		static void Refuse(Session s, int code, string reason) { var j = Dice(code, false); j["info"]["reasonType"] = reason; s.Send(code, j.ToJson()); }
		/// <summary>A message to a seated player (if connected): {code, key, value, ...}.</summary>
		static void Tell(Account a, int code, params string[] kv)
		{
			if (a == null || a.Session == null) return;
			var j = new JsonData(); j["code"] = code;
			for (int i = 0; i < kv.Length; i += 2) j[kv[i]] = kv[i + 1];
			a.Session.Send(code, j.ToJson());
		}
		static void Seen(DiceRoom r) { r.OSeen = r.Owner.Points; r.CSeen = r.Challenger == null ? 0 : r.Challenger.Points; }
		void Points(DiceRoom r)
		{
			Seen(r);
			foreach (var x in new[] { r.Owner, r.Challenger }) Tell(x, 462, "oPoint", r.Owner.Points.ToString(), "cPoint", r.Challenger == null ? "0" : r.Challenger.Points.ToString());
		}

		JsonData RoomInfo(int code, DiceRoom r)
		{
			var j = Dice(code, true); var i = j["info"];
			Seen(r);
			i["pwd"] = r.Num; i["betP"] = r.Bet.ToString(); i["protectPoint"] = DiceProtect.ToString(); i["waitTime"] = DiceWaitTime.ToString(); i["autoTime"] = DiceAutoTime.ToString();
			i["oName"] = r.Owner.Nickname; i["oPoint"] = r.Owner.Points.ToString();
			i["cName"] = r.Challenger == null ? "" : r.Challenger.Nickname; i["cPoint"] = r.Challenger == null ? "0" : r.Challenger.Points.ToString();
			return j;
		}

		/// <summary>401 of a player seated in a room: code 410 with the room's state (ServerMsg.RelinkDiceGame), the local player's dice first; the other is told 455.</summary>
		void Relink(Session s, Account a)
		{
			var r = a.DiceRoom; bool own = r.IsOwner(a);
			var j = RoomInfo(410, r); var i = j["info"];
			int left = Math.Max(0, (int)Math.Ceiling((r.TurnEnds - DateTime.UtcNow).TotalSeconds));
			i["oLeftTime"] = (r.Running && r.OwnerTurn ? left : DiceWaitTime).ToString(); i["cLeftTime"] = (r.Running && !r.OwnerTurn ? left : DiceWaitTime).ToString();
			i["isOwner"] = own ? "1" : "0"; i["owner"] = r.Owner.Id.ToString(); i["challenger"] = r.Challenger == null ? "0" : r.Challenger.Id.ToString();
			i["oAuto"] = r.OAuto ? "1" : "0"; i["cAuto"] = r.CAuto ? "1" : "0"; i["oReady"] = r.OReady ? "1" : "0"; i["cReady"] = r.CReady ? "1" : "0";
			i["oBid"] = r.OBid.ToString(); i["cBid"] = r.CBid.ToString(); i["isRunning"] = r.Running ? "1" : "0";
			i["diceContent"] = r.Running ? string.Join("-", (own ? r.ODice.Concat(r.CDice) : r.CDice.Concat(r.ODice)).Select(d => d.ToString()).ToArray()) : "";
			i["oCanBid"] = r.Running && r.OwnerTurn ? "1" : "0"; i["cCanBid"] = r.Running && !r.OwnerTurn ? "1" : "0";
			if (r.Dropped == a) r.Dropped = null;
			s.Send(401, j.ToJson());
			Tell(r.Other(a), 455, "rid", r.Num, "player", a.Id.ToString());
		}

		void StartRound(DiceRoom r)
		{
			r.Running = true; r.OBid = r.CBid = 11; r.LastBidder = null; r.OwnerTurn = true;
			for (int k = 0; k < 5; k++) { r.ODice[k] = Rng.Next(1, 7); r.CDice[k] = Rng.Next(1, 7); }
			r.TurnEnds = DateTime.UtcNow.AddSeconds(r.OAuto ? DiceAutoTime : DiceWaitTime + 3);
			string o = string.Join("-", r.ODice.Concat(r.CDice).Select(d => d.ToString()).ToArray()), c = string.Join("-", r.CDice.Concat(r.ODice).Select(d => d.ToString()).ToArray());
			Tell(r.Owner, 459, "result", o, "isOwnerDice", "1", "oCanBid", "1", "cCanBid", "0");
			Tell(r.Challenger, 459, "result", c, "isOwnerDice", "0", "oCanBid", "1", "cCanBid", "0");
		}

		/// <summary>A request of a round's turn: refused unless the round runs and it is this player's turn.</summary>
		bool Turn(Session s, Account a, int code)
		{
			var r = a.DiceRoom;
			if (r == null) { Refuse(s, code, "1001"); return false; }
			if (!r.Running || r.OwnerTurn != r.IsOwner(a) || code == 408 && r.LastBidder != r.Other(a)) { Refuse(s, code, "1005"); return false; }
			return true;
		}

		/// <summary>The last bid on the table (count*10+face); a first bid must beat 2 x 1.</summary>
		static int LastBid(DiceRoom r) { return Math.Max(21, Math.Max(r.OBid, r.CBid)); }
		/// <summary>Panel_Help's raise rule: a count of 1-10 and a face of 1-6 above the last bid (a higher count, or the same count and a higher face).</summary>
		public static bool BidAllowed(int last, int bid) { return bid % 10 >= 1 && bid % 10 <= 6 && bid / 10 >= 1 && bid / 10 <= 10 && bid > last; }

		void Bid(DiceRoom r, Account a, int bid, Session s)
		{
			if (!BidAllowed(LastBid(r), bid)) { if (s != null) Refuse(s, 407, "1004"); return; }
			bool own = r.IsOwner(a);
			if (own) r.OBid = bid; else r.CBid = bid;
			r.LastBidder = a; r.OwnerTurn = !own;
			r.TurnEnds = DateTime.UtcNow.AddSeconds((r.OwnerTurn ? r.OAuto : r.CAuto) ? DiceAutoTime : DiceWaitTime + 1);
			var j = Dice(407, true); j["info"]["oBid"] = r.OBid.ToString(); j["info"]["cBid"] = r.CBid.ToString(); j["info"]["isOwner"] = own ? "1" : "0";
			if (a.Session != null) a.Session.Send(407, j.ToJson());
			Tell(r.Other(a), 452, "oBid", r.OBid.ToString(), "cBid", r.CBid.ToString(), "isOwner", own ? "1" : "0");
		}

		/// <summary>The open rule: the dice of the bid's face over both hands (1s not wild); reaching the bid's count, the opener loses, else the bidder.</summary>
		public static bool OpenerLoses(int[] a, int[] b, int bid) { return a.Concat(b).Count(d => d == bid % 10) >= bid / 10; }

		void Open(DiceRoom r, Account a, Session s)
		{
			var bidder = r.Other(a);
			var loser = OpenerLoses(r.ODice, r.CDice, r.IsOwner(bidder) ? r.OBid : r.CBid) ? a : bidder;
			var winner = r.Other(loser);
			long prize = Math.Min(r.Bet, loser.Points);
			loser.Points -= prize; winner.Points += prize; Played(loser, winner);
			EndRound(r); Seen(r);
			var j = Dice(408, true); var i = j["info"];
			i["winner"] = winner.Id.ToString(); i["loser"] = loser.Id.ToString(); i["prize"] = prize.ToString();
			i["oPoint"] = r.Owner.Points.ToString(); i["cPoint"] = r.Challenger.Points.ToString(); i["isOwner"] = r.IsOwner(a) ? "1" : "0";
			if (a.Session != null) a.Session.Send(408, j.ToJson());
			Tell(bidder, 456, "winner", (string)i["winner"], "loser", (string)i["loser"], "prize", (string)i["prize"], "oPoint", (string)i["oPoint"], "cPoint", (string)i["cPoint"], "isOwner", (string)i["isOwner"]);
		}

		void EndRound(DiceRoom r) { r.Running = r.OReady = r.CReady = false; r.OBid = r.CBid = 11; r.LastBidder = null; }

		/// <summary>A player leaves (402, or a drop outside a round): a running round's stake goes to the other; the owner leaving dissolves the room.</summary>
		void Leave(DiceRoom r, Account a, bool tell = true)
		{
			var o = r.Other(a); bool own = r.IsOwner(a);
			if (r.Running && o != null) { long prize = Math.Min(r.Bet, a.Points); a.Points -= prize; o.Points += prize; }
			EndRound(r); r.OAuto = r.CAuto = false; r.Dropped = null;
			a.DiceRoom = null;
			string oPoint = r.Owner.Points.ToString(), cPoint = (own ? o ?? a : a).Points.ToString();
			if (own) { DiceRooms.Remove(r.Num); if (o != null) o.DiceRoom = null; } else { r.Challenger = null; Seen(r); }
			if (tell) Tell(o, 453, "rid", r.Num, "player", a.Id.ToString(), "isOwner", own ? "1" : "0", "oPoint", oPoint, "cPoint", cPoint);
		}

		/// <summary>Every 0.2 s: a turn not played in time is played for (auto play); a dropped player not back in time leaves.</summary>
		void DiceTick()
		{
			if (DiceRooms.Count == 0 || !running) { diceTimer.Dispose(); diceTimer = null; return; }
			foreach (var r in DiceRooms.Values.ToList())
			{
				if (r.Dropped != null && DateTime.UtcNow > r.DropEnds)
				{
					var d = r.Dropped; var o = r.Other(d);
					if (r.IsOwner(d)) Tell(o, 460, "reason", "1", "nickName", d.Nickname);
					Leave(r, d, !r.IsOwner(d));
					continue;
				}
				if (r.Challenger != null && (r.OSeen != r.Owner.Points || r.CSeen != r.Challenger.Points)) Points(r);
				if (!r.Running || DateTime.UtcNow < r.TurnEnds || r.Challenger == null) continue;
				var a = r.OwnerTurn ? r.Owner : r.Challenger;
				if (r.LastBidder != null && ShouldOpen(r, a)) Open(r, a, null);
				else Bid(r, a, AutoBid(r, a), null);
			}
		}

		/// <summary>Auto play opens a bid that can't be raised or that asks for 3 or more of the face beyond the player's own (the other's five hold 5/6 of one on average).</summary>
		bool ShouldOpen(DiceRoom r, Account a)
		{
			int last = LastBid(r), own = (r.IsOwner(a) ? r.ODice : r.CDice).Count(d => d == last % 10);
			return last >= 106 || last / 10 > own + 2;
		}
		/// <summary>The lowest raise on the face the player holds most of.</summary>
		int AutoBid(DiceRoom r, Account a)
		{
			int last = LastBid(r), face = (r.IsOwner(a) ? r.ODice : r.CDice).GroupBy(d => d).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).First().Key;
			int count = last / 10 + (face > last % 10 ? 0 : 1);
			return count > 10 ? 106 : count * 10 + face;
		}
	}
}
