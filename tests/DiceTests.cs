// The dice game (scene DiceGame) as a player runs it from the hall; the other seat is a raw Peer.
using System.Linq;
using GameServer;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Alice is the client under test. Bob's moves are raw messages by id sent through a Peer, whose
/// replies are read back by id and parsed as JSON.
/// </summary>
[Collection("Engine")]
public class DiceTests
{
	// Logs alice in (with these points) and opens the dice lobby.
	static Game Lobby(long points = 300000, System.Action<Server> setup = null)
	{
		// setup adjusts the server before boot; AutoPlay uses it to shorten DiceAutoTime.
		var g = new Game(setup);
		// A new run of the program: the dice statics start unset.
		GlobalClass.DiceGameClass.firstHandTag = GlobalClass.DiceGameClass.allIn = GlobalClass.DiceGameClass.ownerCanBid = GlobalClass.DiceGameClass.opponentCanBid = false;
		g.Account("alice", points: points);
		g.LoginToHall("alice");
		g.Do("click Btn_Dice");
		Game.Assert(g.Until(() => g.Scene == "DiceGame" && g.Active("CreateRoomBtn")), "the lobby opens");
		return g;
	}

	// alice creates a room and bob (a Peer) joins it by its number.
	static Peer Room(Game g, long bobPoints = 300000)
	{
		g.Do("click CreateRoomBtn");
		// The room counts as open once the room-number label matches the number stored in
		// GlobalClass and Panel_Main is showing.
		Game.Assert(g.Until(() => g.Text("RoomCode") == GlobalClass.DiceGameClass.RoomNum && g.Active("Panel_Main")), "the room opens");
		g.Account("bob", points: bobPoints);
		var p = new Peer(g.Server);
		p.Login("bob");
		// Bob joins with 405, giving the room number alice's label shows, and a ret of "1" means
		// the join was taken.
		p.Send(405, "{\"rid\":\"" + g.Text("RoomCode") + "\",\"id\":\"0\"}");
		Assert.Equal("1", Json(p.Read(405))["ret"].ToString());
		Game.Assert(g.Until(() => g.Text("Opponent/Name/Label") == "nick_bob"), "the challenger shows");
		return p;
	}

	// Both ready: the round starts (alice bids first).
	static DiceRoom Round(Game g, Peer p)
	{
		// Bob readies first, so alice's click is the second ready that starts the round. Her bid
		// panel opening marks her turn.
		p.Send(406, "{\"isReady\":\"1\"}");
		g.Do("click ReadyBtn");
		Game.Assert(g.Until(() => g.Active("Panel_CallDice")), "alice's turn");
		// The room is read under the server's Sync lock, as the other reads of its live state are.
		lock (g.Server.Sync) return g.Server.DiceRooms.Values.Single();
	}

	// alice's connection drops (bob is told) and she logs in again.
	static void Drop(Game g, Peer p)
	{
		// Closing alice's socket is what the server reports to bob as 461. The test then loads the
		// login scene itself and waits for a connection before filling in the login form.
		SocketWork.PySocket.CloseSocket();
		Assert.Equal("nick_alice", Json(p.Read(461))["nickName"].ToString());
		Application.LoadLevel("1_Login");
		Game.Assert(g.Until(() => g.Scene == "1_Login" && SocketWork.PySocket.IsConnect()), "the login screen connects");
		g.Do("click Btn_Click0"); g.Do("set Input_Account alice"); g.Do("set Input_Password 123456"); g.Do("click Btn_Login");
	}

	static JsonData Json(string s) { return JsonMapper.ToObject(s); }
	/// <summary>
	/// The text is assigned inside the condition, so this returns what the dialog showed. It
	/// returns null if no dialog came in time.
	/// </summary>
	static string Dialog(Game g) { string t = null; g.Until(() => g.Active("Panel_DialogBox") && (t = g.Text("Label_Content")) != null, 5); return t; }

	[Fact]
	public void DiceButton_OpensTheLobby_AndBackGoesToTheHall()
	{
		using (var g = Lobby())
		{
			g.Do("click Panel_JoinPrivateRoom/BackBtn");
			Assert.True(g.Until(() => g.Scene == "2_Hall"));
		}
	}

	[Fact]
	public void CreateRoom_ShowsItsNumber_AndATapCopiesIt()
	{
		using (var g = Lobby())
		{
			g.Do("click CreateRoomBtn");
			// The room number shown must be a key in the server's rooms.
			Assert.True(g.Until(() => g.Text("RoomCode") != null && g.Server.DiceRooms.ContainsKey(g.Text("RoomCode"))));
			Assert.Equal("房主: nick_alice", g.Text("Owner/Name/Label"));
			g.Do("click BtnRoomNum");
			Assert.Equal(g.Text("RoomCode"), Launcher.Clipboard);
			Assert.Equal("房间号复制成功", Dialog(g));
		}
	}

	[Fact]
	public void JoinByNumber_WrongOneShowsTheReason_PastedOneJoins()
	{
		using (var g = Lobby())
		{
			g.Account("bob", points: 200000);
			var p = new Peer(g.Server);
			p.Login("bob");
			// Bob creates his own room with 403, and its pwd is the number alice later pastes.
			p.Send(403, "{}");
			string num = Json(p.Read(403))["info"]["pwd"].ToString();
			g.Do("set RoomNumInput 000000");
			g.Do("click JoinRoomBtn");
			Assert.Equal("房间不存在，请检查房间号", Dialog(g));
			// The paste button reads Launcher.Clipboard, which the copy test also writes.
			Launcher.Clipboard = num;
			g.Do("click PasteBtn");
			g.Do("click JoinRoomBtn");
			Assert.True(g.Until(() => g.Text("Opponent/Name/Label") == "房主：nick_bob"));
			// Each seat's point label shows its balance less the 50,000 stake: bob's 200,000
			// becomes 150,000 and alice's 300,000 becomes 250,000.
			Assert.Equal("150000", g.Text("Opponent/Name/Point"));
			Assert.Equal("250000", g.Text("Owner/Name/Point"));
			// Bob is told of the challenger through 457.
			Assert.Equal("nick_alice", Json(p.Read(457))["cname"].ToString());
		}
	}

	// The keypad: 万 adds four zeros, a digit past the player's usable points gives the cap, clear takes one digit, holding it
	// clears all, all-in is the smaller usable points; a stake below 50000 or above the challenger's usable points shows its tip.
	[Fact]
	public void StakeKeypad_Rules()
	{
		using (var g = Lobby())
		using (var p = Room(g, 130000))
		{
			g.Do("click ModifyRoomBtn");
			Assert.Equal("50000", g.Text("PassWord/Label"));
			// Key 3 and then key 10 give 3 and four zeros: 30,000.
			g.Do("click KeyBoard/3"); g.Do("click KeyBoard/10");
			Assert.Equal("30000", g.Text("PassWord/Label"));
			g.Do("click KeyBoard/11");
			// Key 11 pushes past alice's usable points (her 300,000 less the 50,000 held), so the
			// field becomes that cap, 250,000.
			Assert.Equal("250000", g.Text("PassWord/Label"));
			g.Do("click ClearBtn");
			Assert.Equal("25000", g.Text("PassWord/Label"));
			// Key 12 confirms the stake, and 25,000 is under the 50,000 floor.
			g.Do("click KeyBoard/12");
			Assert.Equal("设置点数不能小于50000，请检查！", Dialog(g));
			g.Do("click KeyBoard/9"); g.Do("click KeyBoard/10");
			Assert.Equal("250000", g.Text("PassWord/Label"));
			g.Do("hold ClearBtn 1");
			Assert.Equal("", g.Text("PassWord/Label"));
			// Key 9 and key 10 give 90,000, above bob's usable 80,000 (his 130,000 less 50,000),
			// so confirming is refused.
			g.Do("click KeyBoard/9"); g.Do("click KeyBoard/10"); g.Do("click KeyBoard/12");
			Assert.Equal("设置点数不能大于房主或挑战者可用点数，请检查！", Dialog(g));
			g.Do("click AllInBtn");
			// All-in takes the smaller usable amount: 250,000 against 80,000 gives 80,000.
			Assert.Equal("80000", g.Text("PassWord/Label"));
			g.Do("click KeyBoard/12");
			Assert.True(g.Until(() => g.Text("InputRoomPoints/Label") == "80000"));
			Assert.Equal(80000, g.Server.DiceRooms.Values.Single().Bet);
			// The server stores the confirmed stake and tells bob through 450.
			Assert.Equal("80000", Json(p.Read(450))["betP"].ToString());
		}
	}

	[Fact]
	public void BothReady_RollsAndShowsTheDice_OwnerBidsFirst_OnlyHigherBids()
	{
		using (var g = Lobby())
		using (var p = Room(g))
		{
			var r = Round(g, p);
			// Alice's dice objects are named by face, in the server's ODice order.
			Assert.True(g.Until(() => g.Find("Owner/Result").transform.Cast<Transform>().Select(t => t.name).SequenceEqual(r.ODice.Select(d => d.ToString()))));
			Assert.Equal("1", Json(p.Read(459))["oCanBid"].ToString());
			// The countdown starts at the server's wait time and may have ticked a few times
			// before it is read.
			Assert.InRange(int.Parse(g.Text("Panel_TimeTips/Label")), g.Server.DiceWaitTime - 3, g.Server.DiceWaitTime);
			g.Do("click AddBtn"); g.Do("click Faces/5");
			// A bid is encoded as count then face. AddBtn raises the count to 3, and face 5 sends
			// 35.
			Assert.Equal("35", Json(p.Read(452))["oBid"].ToString());
			p.Send(407, "{\"bid\":\"34\"}");
			// Bob's 34 (three 4s) is not above 35, so it is refused with 1004. His 41 (four 1s) is
			// accepted.
			Assert.Equal("1004", Json(p.Read(407))["info"]["reasonType"].ToString());
			p.Send(407, "{\"bid\":\"41\"}");
			Assert.True(g.Until(() => g.Text("Opponent/Piont/Label") == "4 个" && g.Active("OpenBtn")));
			g.Do("click Faces/1");
			// Four 1s equals the last bid, so it is refused. Four 2s goes out as 42.
			Assert.Equal("叫骰必须大于上一次叫骰：4 个 1", Dialog(g));
			g.Do("click Faces/2");
			Assert.Equal("42", Json(p.Read(452))["oBid"].ToString());
		}
	}

	// The stand-in's rounds start with the owner; here the dice result it sends alice, the challenger, says she bids first.
	[Fact]
	public void ChallengerToldToBidFirst_GetsTheBidMenu()
	{
		using (var g = Lobby())
		{
			g.Account("bob", points: 300000);
			var p = new Peer(g.Server);
			p.Login("bob");
			p.Send(403, "{}");
			// Alice joins bob's room, so she is the challenger here.
			g.Do("set RoomNumInput " + Json(p.Read(403))["info"]["pwd"]);
			g.Do("click JoinRoomBtn");
			Assert.True(g.Until(() => g.Text("Opponent/Name/Label") == "房主：nick_bob"));
			p.Send(406, "{\"isReady\":\"1\"}");
			// This reads away bob's own ready reply so that later reads start clean.
			p.Read(406);
			g.Do("click ReadyBtn");
			var r = g.Server.Accounts["alice"].DiceRoom;
			Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (g.Server.Sync) return r.Running; }, 5000));
			lock (g.Server.Sync)
			{
				// With the turn handed to the challenger, the 459 lists alice's dice first and
				// marks her as the one who may bid.
				r.OwnerTurn = false;
				g.Server.Accounts["alice"].Session.Send(459, "{\"code\":459,\"result\":\"" + string.Join("-", r.CDice.Concat(r.ODice)) + "\",\"isOwnerDice\":\"0\",\"oCanBid\":\"0\",\"cCanBid\":\"1\"}");
			}
			Assert.True(g.Until(() => g.Active("Panel_CallDice")));
			g.Do("click AddBtn"); g.Do("click Faces/5");
			// Her bid reaches bob as cBid, not oBid.
			Assert.Equal("35", Json(p.Read(452))["cBid"].ToString());
		}
	}

	[Fact]
	public void Open_ShowsTheResult_AndMovesTheStake()
	{
		using (var g = Lobby())
		using (var p = Room(g))
		{
			var r = Round(g, p);
			g.Do("click AddBtn"); g.Do("click Faces/5");
			p.Read(452);
			p.Send(407, "{\"bid\":\"46\"}");
			Assert.True(g.Until(() => g.Active("OpenBtn")));
			g.Do("click OpenBtn");
			// Bob bid 46, four 6s. Alice's opening wins if all ten dice hold fewer than four 6s.
			bool win = r.ODice.Concat(r.CDice).Count(d => d == 6) < 4;
			Assert.True(g.Until(() => g.Text(win ? "Win/Label" : "Lost/Label") == (win ? "+50000" : "-50000"), 8));
			// Worked numbers: 300,000 plus or minus the 50,000 stake gives 350,000 or 250,000.
			Assert.Equal(win ? "350000" : "250000", g.Text("InputAllPoints/Label"));
			Assert.Equal(r.CDice.Count(d => d == 6), g.Find("Opponent/Result").transform.Cast<Transform>().Count(t => t.name == "6"));
			Assert.Equal(win ? "250000" : "350000", Json(p.Read(456))["cPoint"].ToString());
			// Bob's 456 reports his own balance, the mirror of alice's. Her seat label shows her
			// new balance less the next stake, and the ready button returns for a new round.
			Assert.True(g.Until(() => g.Text("Owner/Name/Point") == (win ? "300000" : "200000") && g.Text("ReadyBtn/Label") == "准备", 6));
		}
	}

	[Fact]
	public void AutoPlay_PlaysTheTurns_FirstHandBidsForTheOwner()
	{
		using (var g = Lobby(setup: s => s.DiceAutoTime = 1))
		using (var p = Room(g))
		{
			// Bob turns auto on with 409, and the reply confirms it as cAuto.
			p.Send(409, "{\"auto\":\"1\"}");
			Assert.Equal("1", Json(p.Read(409))["info"]["cAuto"].ToString());
			// Alice sets her first-hand face to 2 before readying, so the automatic first bid is
			// two 2s.
			g.Do("click CallDiceBtn"); g.Do("click Faces/2");
			Assert.Equal("2", g.Text("CallDicePiont/Label"));
			g.Do("click ReadyBtn");
			Assert.True(g.Until(() => g.Text("Owner/Piont/Label") == "2 个"));
			Assert.Equal("22", Json(p.Read(452))["oBid"].ToString());
			// Bob's side then bids by itself, and its 407 reply marks it as the challenger's.
			Assert.True(g.Until(() => g.Active("Opponent/Piont") && g.Active("OpenBtn")));
			Assert.Equal("0", Json(p.Read(407))["info"]["isOwner"].ToString());
		}
	}

	[Fact]
	public void Leave_WarnsOfTheStake_ReturnsToTheLobby_AndTellsTheOther_EscapeToo()
	{
		using (var g = Lobby())
		using (var p = Room(g))
		{
			Round(g, p);
			// Escape brings up the same stake warning as the back button.
			g.Do("key Escape");
			Assert.Equal("中途退出游戏，将被扣除分数：50000", Dialog(g));
			g.Do("click Btn_Cancle");
			g.Do("click Panel_Main/BackBtn");
			g.Do("click Btn_OK");
			Assert.True(g.Until(() => g.Active("CreateRoomBtn")));
			var j = Json(p.Read(453));
			Assert.Equal("1", j["isOwner"].ToString());
			// Bob's 453 names the owner as the one who left, with his balance up by the stake and
			// alice's down by it.
			Assert.Equal("350000", j["cPoint"].ToString());
			Assert.Equal(250000, g.Server.Accounts["alice"].Points);
		}
	}

	[Fact]
	public void DroppedDuringARound_LoggingInAgainComesBackToTheRoom()
	{
		using (var g = Lobby())
		using (var p = Room(g))
		{
			var r = Round(g, p);
			// Alice bids three 3s, so there is a bid on the board to restore after she comes back.
			g.Do("click AddBtn"); g.Do("click Faces/3");
			p.Read(452);
			Drop(g, p);
			Assert.True(g.Until(() => g.Scene == "DiceGame" && g.Active("Panel_Main")));
			Assert.Equal(r.Num, g.Text("RoomCode"));
			Assert.Equal(r.ODice.Select(d => d.ToString()), g.Find("Owner/Result").transform.Cast<Transform>().Select(t => t.name));
			Assert.Equal("3 个", g.Text("Owner/Piont/Label"));
			// After the new login, the room number, alice's dice and her bid come back, and bob is
			// told alice's id through 455.
			Assert.Equal(g.Server.Accounts["alice"].Id.ToString(), Json(p.Read(455))["player"].ToString());
			p.Send(407, "{\"bid\":\"44\"}");
			// Bob's four 4s arrives and hands the turn back to alice.
			Assert.True(g.Until(() => g.Text("Opponent/Piont/Label") == "4 个" && g.Active("Panel_CallDice")));
		}
	}

	// Back before the round's first bid (410 gives 1 x 1): the menu floors at 2 x 1, as in a new round.
	[Fact]
	public void DroppedBeforeTheFirstBid_TheBidMenuStartsAtCountTwo()
	{
		using (var g = Lobby())
		using (var p = Room(g))
		{
			Round(g, p);
			Drop(g, p);
			Assert.True(g.Until(() => g.Scene == "DiceGame" && g.Active("Panel_CallDice")));
			// Pressing minus at count 2 leaves it at 2, because that is the floor.
			g.Do("click SubBtn");
			Assert.Equal("2", g.Text("Count/Label"));
			g.Do("click Faces/1");
			Assert.Equal("叫骰必须大于上一次叫骰：2 个 1", Dialog(g));
		}
	}

	[Fact]
	public void Help_ShowsTheRules()
	{
		using (var g = Lobby())
		{
			g.Do("click CreateRoomBtn");
			Assert.True(g.Until(() => g.Active("Panel_Main")));
			g.Do("click HelpBtn");
			// The help panel counts as open once its content holds this rule line.
			Assert.True(g.Until(() => g.Active("Panel_Help") && g.Text("Content/Label").Contains("(4)一点不可以代替其他点数。")));
		}
	}

	[Fact]
	public void FromTheRoom_BankGuildFundAndShopOpen()
	{
		using (var g = Lobby())
		{
			g.Do("click CreateRoomBtn");
			Assert.True(g.Until(() => g.Active("Panel_Main")));
			g.Do("click Btn_PropShop");
			// The shop opens with its game-score tab selected.
			Assert.True(g.Until(() => PropsPanel.PropsUI.Go_PropsPanel.activeInHierarchy && PropsPanel.PropsUI.Toggle_GameScore.value));
			g.Do("click Btn_ClubDole");
			// Alice is in no guild, so the guild fund refuses with a dialog.
			Assert.Equal("请先加入公会", Dialog(g));
			g.Do("click Btn_MyBank");
			Assert.True(g.Until(() => g.Active("Panel_BankDrawMoney")));
		}
	}
}
