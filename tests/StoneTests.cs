using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rock-paper-scissors arena (issue 12, scene 5_Stone): post, list and page, password, challenge, my arenas, close.
// The other player is a Peer on its own connection.
[Collection("Engine")]
public class StoneTests
{
	// Logs in, opens the arena from the hall and waits for its first list.
	static Game Enter(long points = 100000, Action<GameServer.Server> setup = null)
	{
		var g = new Game(setup);
		g.Account("bob", "123456", points);
		g.Account("ann");
		g.LoginToHall("bob");
		var old = GlobalClass.StoneClass.str_listData;
		g.Do("click Btn_Stone");
		Game.Assert(g.Until(() => g.Scene == "5_Stone" && GlobalClass.StoneClass.str_listData != old && ListShown()), "the arena opens");
		return g;
	}

	// The list reply has been shown and the refresh button is on again (it is off for half a second after 309).
	static bool ListShown()
	{
		var c = StoneController_Phone.stonecontroller;
		return !c.stoneClass.isshowArenaList && !GlobalClass.StoneClass.ischangePanel && c.StoneUI.Btn_RefreshList.GetComponent<UIButton>().isEnabled;
	}

	static Peer Ann(Game g) { var p = new Peer(g.Server); p.Login("ann"); return p; }

	// The other player posts an arena (gesture 0 stone, 1 scissors, 2 paper).
	static void Post(Peer p, string name, int gesture, int stake = 1000, string pwd = "")
	{
		p.Send(306, "{\"ArenaName\":\"" + name + "\",\"GestureChoice\":\"" + gesture + "\",\"ArenaScore\":\"" + stake + "\",\"ArenaPassword\":\"" + pwd + "\"}");
		Assert.EndsWith("%1", p.Read(306));
	}

	// The arena's own tip after the action (its label is cleared first so a repeated tip is seen).
	static string Tip(Game g, params string[] commands)
	{
		var t = StoneController_Phone.stonecontroller.TipsUI;
		t.Label_Tips.text = "";
		foreach (string c in commands) g.Do(c);
		g.Until(() => t.TipsPanel.activeSelf && t.Label_Tips.text != "", 3);
		return t.Label_Tips.text;
	}

	static void Refresh(Game g)
	{
		g.Server.ClearRequests();
		var old = GlobalClass.StoneClass.str_listData;
		g.Until(() => g.Do("click Btn_RefreshList") == "" && g.Server.Requests.Any(r => r.MainID == 309), 2);
		Game.Assert(g.Until(() => GlobalClass.StoneClass.str_listData != old && ListShown()), "the list comes back");
	}

	[Fact]
	public void PostChecksTheFormThenPostsAndTheServerRefuses()
	{
		using (var g = Enter(1700))
		using (var ann = Ann(g))
		{
			Post(ann, "taken", 0);
			g.Do("click Toggle_Arena");
			Assert.True(g.Until(() => g.Active("Arena_Challenge0")));
			Assert.Equal("擂台名不能为空", Tip(g, "click Btn_ArenaSure"));
			Assert.Equal(" 请 选 择 手 势 ", Tip(g, "set Input_ArenaName mine", "click Btn_ArenaSure"));
			Assert.Equal("密码不能少于4位", Tip(g, "click Toggle_Arena_Paper", "set Input_ArenaPassword abc", "click Btn_ArenaSure"));
			g.Do("set Input_ArenaPassword abcd");
			// The stake starts at the minimum (174's arena points) and its buttons add up to the balance.
			Assert.Equal("1000", g.Find("Input_Count").GetComponent<UIInput>().value);
			g.Do("click Btn_Count0");
			Assert.Equal("1100", g.Find("Input_Count").GetComponent<UIInput>().value);
			g.Do("click Btn_Count2");
			Assert.Equal("1700", g.Find("Input_Count").GetComponent<UIInput>().value);
			Assert.Equal("个人资产须保留\n\r[FFFF00]500[-]保障点数", Tip(g, "click Btn_ArenaSure"));
			Assert.Equal("擂台点数不够最低标准", Tip(g, "set Input_Count 900", "click Btn_ArenaSure"));
			Assert.Equal("擂 台 名 已 存 在", Tip(g, "set Input_Count 1000", "set Input_ArenaName taken", "click Btn_ArenaSure"));
			g.Do("set Input_ArenaName mine");
			g.Do("click Btn_ArenaSure");
			Assert.True(g.Until(() => g.Active("Arena_Challenge1")), "posted");
			var a = g.Server.Arenas.Single(x => x.Name == "mine");
			Assert.Equal(2, a.Gesture);
			Assert.Equal(700, g.Server.Accounts["bob"].Points);
			Assert.True(g.Until(() => GlobalClass.StoneClass.int_currentTotalScore == 700), "the arena's balance follows");
		}
	}

	[Fact]
	public void ListPagesEightARowAndRefreshReloads()
	{
		using (var g = Enter())
		using (var ann = Ann(g))
		{
			for (int i = 0; i < 10; i++) Post(ann, "arena" + i, i % 3);
			Refresh(g);
			Assert.Equal(8, StoneController_Phone.ArenaInfoLiat.Count);
			Assert.Equal(8, StoneController_Phone.ButtonList.Count);
			Assert.Equal("arena9", g.Text("ArenaInfoItem(Clone)/Label_ArenaName2"));
			Assert.Equal("nick_ann", g.Text("ArenaInfoItem(Clone)/Label_ArenaUser2"));
			Assert.Equal("2", g.Text("Label_Pages"));
			g.Do("click Btn_PageDown");
			Assert.True(g.Until(() => StoneController_Phone.ArenaInfoLiat.Count == 2 && g.Text("Label_CurrentPage") == "2"));
			Assert.Equal("arena1", g.Text("ArenaInfoItem(Clone)/Label_ArenaName2"));
			g.Do("click Btn_FirstPage");
			Assert.True(g.Until(() => StoneController_Phone.ArenaInfoLiat.Count == 8 && g.Text("Label_CurrentPage") == "1"));
			g.Do("click Btn_EndPage");
			Assert.True(g.Until(() => StoneController_Phone.ArenaInfoLiat.Count == 2 && g.Text("Label_CurrentPage") == "2"));
			g.Do("click Btn_PageUp");
			Assert.True(g.Until(() => StoneController_Phone.ArenaInfoLiat.Count == 8 && g.Text("Label_CurrentPage") == "1"));
			Post(ann, "arena10", 0);
			Refresh(g);
			Assert.Equal("arena10", g.Text("ArenaInfoItem(Clone)/Label_ArenaName2"));
			// All expire: an empty list clears the rows and their buttons.
			g.Server.Now = () => DateTime.Now.AddHours(2);
			Refresh(g);
			Assert.Empty(StoneController_Phone.ArenaInfoLiat);
			Assert.Empty(StoneController_Phone.ButtonList);
			Assert.Equal(100000, g.Server.Accounts["ann"].Points);
		}
	}

	[Fact]
	public void ProtectedArenaAsksItsPassword()
	{
		using (var g = Enter())
		using (var ann = Ann(g))
		{
			Post(ann, "locked", 0, 1000, "abcd");
			Refresh(g);
			g.Do("click Btn_Challenge(Clone)");
			Assert.True(g.Until(() => g.Active("Arena_Challenge3")), "the password panel");
			Assert.Equal("密码错误！", Tip(g, "set Input_ArenaPassword abce", "click Btn_Sure_ArenaPassword"));
			Assert.True(g.Active("Arena_Challenge3"));
			g.Do("set Input_ArenaPassword abcd");
			g.Do("click Btn_Sure_ArenaPassword");
			Assert.True(g.Until(() => g.Active("Arena_Challenge4")), "the challenge panel");
			Assert.Equal("locked", g.Text("Label_ArenaName4"));
		}
	}

	// Ann's stone against bob's paper, stone and scissors: win, draw, lose; then an arena that expired meanwhile.
	[Fact]
	public void ChallengeSettlesByTheRules()
	{
		using (var g = Enter())
		using (var ann = Ann(g))
		{
			var results = new[] { "Win", "Draw", "Lost" };
			var gestures = new[] { "Paper", "Stone", "Scissor" };
			for (int i = 0; i < 3; i++)
			{
				Post(ann, "duel" + i, 0);
				Refresh(g);
				g.Do("click Btn_Challenge(Clone)");
				Assert.True(g.Until(() => g.Active("Arena_Challenge4")), "the challenge panel");
				Commands.Tick(); // the panel's toggles start in the next frame
				g.Do("click Toggle_Challenge_" + gestures[i]);
				g.Do("click Btn_ChallengeSure");
				Assert.True(g.Until(() => g.Active("Arena_Challenge5")), "the result panel");
				Assert.True(g.Active("Sprite_ChallengeResult5_" + results[i]), results[i]);
				Assert.Equal(new[] { "970", null, "1000" }[i], g.Active("Label_ChallengeResult5") ? g.Text("Label_ChallengeResult5") : null);
				Assert.Equal(i == 1 ? null : "系统收取胜方30点数手续费", g.Active("Label_Fee5") ? g.Text("Label_Fee5") : null);
				g.Do("click Btn_Back5");
			}
			// Bob is a VIP (3% fee): +970, 0, -1000; ann (VIP too) gets her stake back on the draw and +970 on her win.
			Assert.Equal(99970, g.Server.Accounts["bob"].Points);
			Assert.Equal(99970, g.Server.Accounts["ann"].Points);
			Assert.True(g.Until(() => GlobalClass.StoneClass.int_currentTotalScore == 99970), "the balance follows");

			Post(ann, "late", 0);
			Refresh(g);
			g.Do("click Btn_Challenge(Clone)");
			Assert.True(g.Until(() => g.Active("Arena_Challenge4")));
			g.Server.Now = () => DateTime.Now.AddHours(2);
			Assert.Equal("  擂 台 已 过 期  ", Tip(g, "click Btn_ChallengeSure"));
		}
	}

	// The password typed for a locked arena is sent with the next challenge too; an open arena ignores it.
	[Fact]
	public void AfterALockedArenaAnOpenOneIsChallenged()
	{
		using (var g = Enter())
		using (var ann = Ann(g))
		{
			Post(ann, "open", 0);
			Post(ann, "locked", 0, 1000, "abcd");
			Refresh(g);
			g.Do("click Btn_Challenge(Clone)");
			Assert.True(g.Until(() => g.Active("Arena_Challenge3")), "the password panel");
			g.Do("set Input_ArenaPassword abcd"); g.Do("click Btn_Sure_ArenaPassword");
			Assert.True(g.Until(() => g.Active("Arena_Challenge4") && g.Text("Label_ArenaName4") == "locked"));
			Commands.Tick(); // the panel's toggles start in the next frame
			g.Do("click Toggle_Challenge_Paper"); g.Do("click Btn_ChallengeSure");
			Assert.True(g.Until(() => g.Active("Arena_Challenge5")));
			g.Do("click Btn_Back5");
			Refresh(g);
			g.Do("click Btn_Challenge(Clone)");
			Assert.True(g.Until(() => g.Active("Arena_Challenge4") && g.Text("Label_ArenaName4") == "open"));
			g.Do("click Toggle_Challenge_Paper"); g.Do("click Btn_ChallengeSure");
			Assert.True(g.Until(() => g.Active("Arena_Challenge5") && g.Active("Sprite_ChallengeResult5_Win")));
			Assert.Equal(101940, g.Server.Accounts["bob"].Points);
		}
	}

	[Fact]
	public void MyArenasListsMyPostsAndTheirResults()
	{
		using (var g = Enter())
		using (var ann = Ann(g))
		{
			g.Do("click Toggle_Arena");
			Assert.True(g.Until(() => g.Active("Arena_Challenge0")));
			g.Do("set Input_ArenaName mine");
			g.Do("click Toggle_Arena_Scissor");
			g.Do("click Btn_ArenaSure");
			Assert.True(g.Until(() => g.Active("Arena_Challenge1")), "posted");
			ann.Send(308, "{\"LoginID\":\"" + g.Server.Arenas[0].Id + "\",\"LoginPW\":\"\",\"GestureChoice\":\"2\"}");
			Assert.StartsWith("308%", ann.Read(308));
			g.Do("click Toggle_MyArena");
			Assert.True(g.Until(() => StoneController_Phone.MyArenaInfo.Count == 1), "my arenas");
			Assert.Equal("mine", g.Text("MyArenaInfoItem(Clone)/Label_ArenaName"));
			Assert.Equal("nick_ann", g.Text("MyArenaInfoItem(Clone)/Label_ChallengeUser"));
			Assert.Equal("b_02", g.Find("MyArenaInfoItem(Clone)/Sprite_Challenge2").GetComponent<UISprite>().spriteName);
			Assert.Equal(100970, g.Server.Accounts["bob"].Points);
		}
	}

	[Fact]
	public void CloseReturnsToTheHall()
	{
		using (var g = Enter())
		{
			g.Do("click Btn_CloseStone");
			Assert.True(g.Until(() => g.Scene == "2_Hall"));
			Assert.Equal(0, g.Server.Accounts["bob"].Game);
		}
	}
}
