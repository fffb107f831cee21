using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The five-star card game (issue 13, scene 6_WXHH): entering, stakes and bets, the draw and the win, the next round,
// the statistics, rankings and their reward, the shop/bank/guild-fund buttons, leave; then the refused bets.
[Collection("Engine")]
public class FiveTests
{
	static FivePanelController_Phone C { get { return FivePanelController_Phone.fivepanelcontroller; } }

	// Logs in, opens the table from the hall's button and waits for its state (202).
	static Game Enter(long points = 100000, Action<GameServer.Server> setup = null, Action<Game, GameServer.Account> bob = null)
	{
		var g = new Game(s => { s.FiveBetSeconds = 20; s.FiveDrawSeconds = 3; setup?.Invoke(s); });
		var a = g.Account("bob", "123456", points);
		bob?.Invoke(g, a);
		g.LoginToHall("bob");
		g.Do("click Btn_Five");
		Game.Assert(g.Until(() => g.Scene == "6_WXHH" && g.Text("Label_MyCount") == points.ToString()), "the table opens");
		Game.Assert(g.Until(() => !string.IsNullOrEmpty(g.Text("Toggle_Count2/Label"))), "the stakes show"); // filled half a second after the state (202), all three at once
		return g;
	}

	// The table's own tip after the commands (its label is cleared first so a repeated tip is seen).
	static string Tip(Game g, params string[] commands)
	{
		C.TipsUI.Label_Tips.text = "";
		foreach (string c in commands) g.Do(c);
		g.Until(() => C.TipsUI.TipsPanel.activeSelf && C.TipsUI.Label_Tips.text != "", 3);
		return C.TipsUI.Label_Tips.text;
	}

	[Fact]
	public void EnteringShowsOddsStakesCountdownHistoryAndBalance()
	{
		using (var g = Enter())
		{
			Assert.Equal("x3.8倍", g.Text("Lb_Odds0"));
			Assert.Equal("x20倍", g.Text("Lb_Odds4"));
			Assert.Equal("1000", g.Text("Toggle_Count1/Label"));
			Assert.InRange(int.Parse(g.Text("Label_Time")), 15, 20);
			Assert.Equal(g.Server.Five.History.Count, g.Find("Go_LotteryInfo").transform.childCount);
			Assert.Equal(g.Server.Five.Rounds.ToString(), g.Text("Label_Inning0"));
			Assert.Equal("100000", g.Text("Label_MyCount"));
		}
	}

	[Fact]
	public void ABetAddsToMyStakeAndTakesItFromTheBalance()
	{
		using (var g = Enter())
		{
			g.Do("click Toggle_Count1");
			g.Do("click Btn_bet2");
			// The table's totals come with the ids out of button order (1,...;2,...;3,...;4,...;0,...).
			Assert.True(g.Until(() => g.Text("Label_BetCount2") == "1000" && g.Text("Label_AllCount2") == "1000"));
			Assert.Equal("0", g.Text("Label_AllCount1"));
			Assert.Equal("99000", g.Text("Label_MyCount"));
			Assert.Contains(g.Server.Requests, r => r.MainID == 203 && r.Payload.Contains("\"PokerID\":\"2\"") && r.Payload.Contains("\"BetID\":\"1\""));
			Assert.Equal(99000, g.Server.Accounts["bob"].Points);
		}
	}

	[Fact]
	public void TheDrawGreysLosersPaysTheWinAndTheNextRoundStarts()
	{
		using (var g = Enter(setup: s => { s.FiveBetSeconds = 4; s.FiveDrawSeconds = 5; }))
		{
			var five = g.Server.Five;
			int history = five.History.Count;
			for (int i = 0; i < 5; i++) g.Do("click Btn_bet" + i);
			Assert.True(g.Until(() => g.Text("Label_BetCount4") == "100"));
			Assert.True(g.Until(() => g.Active("Go_WinInfo"), 8), "the win shows");
			for (int i = 0; i < 5; i++)
				Assert.Equal(five.Suit != 4 && i != five.Suit, g.Find("Label_BetCount" + i).GetComponent<UILabel>().color.r < 0.5f);
			Assert.Equal(history + 1, g.Find("Go_LotteryInfo").transform.childCount);
			Assert.False(g.Find("Btn_bet0").GetComponent<UIButton>().isEnabled);
			long points = g.Server.Accounts["bob"].Points;
			Assert.Equal((points - 99500).ToString("#,###"), g.Text("Label_WinCount"));
			Assert.True(g.Until(() => g.Text("Label_MyCount") == points.ToString(), 3));
			// The next round by itself: stakes cleared, betting open.
			Assert.True(g.Until(() => g.Find("Btn_bet0").GetComponent<UIButton>().isEnabled && g.Text("Label_BetCount4") == "0", 8));
		}
	}

	// Entering while a card is shown, the bet buttons (turned off for the draw) come back for the next round.
	[Fact]
	public void EnteringDuringTheDrawBetsInTheNextRound()
	{
		using (var g = new Game(s => { s.FiveBetSeconds = 3; s.FiveDrawSeconds = 8; }))
		using (var ann = new Peer(g.Server))
		{
			g.Account("bob");
			g.LoginToHall("bob");
			g.Account("ann");
			ann.Login("ann");
			ann.Send(202); // the table runs while someone sits at it
			Assert.True(g.Until(() => g.Server.Five.Betting) && g.Until(() => !g.Server.Five.Betting));
			g.Do("click Btn_Five");
			Assert.True(g.Until(() => g.Scene == "6_WXHH" && g.Text("Label_MyCount") == "100000"));
			Assert.False(g.Find("Btn_bet0").GetComponent<UIButton>().isEnabled);
			Assert.True(g.Until(() => g.Find("Btn_bet0").GetComponent<UIButton>().isEnabled, 12));
			g.Do("click Btn_bet0");
			Assert.True(g.Until(() => g.Text("Label_BetCount0") == "100"));
			Assert.Contains(g.Server.Requests, r => r.MainID == 203);
		}
	}

	[Fact]
	public void TheStatisticsSwitchBetweenCountsAndPercentages()
	{
		using (var g = Enter())
		{
			var f = g.Server.Five;
			g.Do("set UIP_LnningControl 比率");
			Assert.Equal((f.Count[0] * 100f / f.Rounds).ToString("F1") + "%", g.Text("Label_Inning1"));
			g.Do("set UIP_LnningControl 次数");
			Assert.Equal(f.Count[0].ToString(), g.Text("Label_Inning1"));
		}
	}

	[Fact]
	public void RankingsListTheBoardsAndATopThreePlayerClaimsOnce()
	{
		using (var g = Enter(setup: s =>
		{
			var amy = s.NewAccount("amy", "", "nick_amy");
			amy.FiveWinTotal = 9000; amy.FiveWinToday = 9000; amy.FiveWinDay = DateTime.Now.Date;
		}))
		{
			g.Server.Accounts["bob"].FiveWinTotal = 3000;
			g.Do("click Btn_Ranking");
			Assert.True(g.Until(() => g.Text("RanklistPanel0/Grid/1/Label_NickName") == "nick_amy"));
			g.Do("click Toggle_Ranklist1");
			Assert.Equal("nick_bob", g.Text("RanklistPanel1/Grid/2/Label_NickName"));
			Assert.Equal("3000", g.Text("RanklistPanel1/Grid/2/Label_Count"));
			// A bet and a purchase first: the reward adds to the balance after them.
			g.Do("click Btn_bet0");
			Assert.True(g.Until(() => g.Text("Label_MyCount") == "99900"));
			Assert.Equal("99900", GlobalClass.FiveClass.str_MyCount);
			foreach (string c in new[] { "click Btn_Pay", "click Toggle_GameProps", "click Btn_BuyProps_Score" }) g.Do(c);
			Assert.True(g.Until(() => g.Text("Label_MyCount") == g.Server.Accounts["bob"].Points.ToString() && g.Text("Label_MyCount") != "99900"));
			long points = g.Server.Accounts["bob"].Points + 20000;
			Assert.Equal("奖励领取成功，\r\n您已获得20000点数", Tip(g, "click Btn_Receive"));
			Assert.Equal(points, g.Server.Accounts["bob"].Points);
			Assert.True(g.Until(() => g.Text("Label_MyCount") == points.ToString(), 3));
			Assert.False(g.Find("Btn_Receive").GetComponent<UIButton>().isEnabled);
			Assert.Equal("已领取", g.Text("Btn_Receive/Label"));
		}
	}

	[Fact]
	public void ShopBankAndGuildFundButtonsOpenTheirPanels()
	{
		// bob leads a guild, so the guild-fund button opens the fund.
		using (var g = Enter(setup: s => s.FiveBetSeconds = 2, bob: (game, a) =>
		{
			var guild = new GameServer.Guild { Id = 10001, Name = "team" };
			guild.Members.Add(a.Id); game.Server.Guilds[guild.Id] = guild; a.GuildId = guild.Id; a.GuildPosition = 1;
		}))
		{
			g.Do("click Btn_Pay");
			Assert.True(PropsPanel.PropsUI.Go_PropsPanel.activeSelf);
			// The bank and the fund open after betting (the buttons are off while bets are taken).
			Assert.True(g.Until(() => g.Find("Btn_MyBank").GetComponent<UIButton>().isEnabled, 5));
			g.Do("click Btn_MyBank");
			Assert.IsType<Win_Bank>(UIMgr.GetInstance().GetCurrentWindow());
			UIMgr.GetInstance().DestroyAllWindow(); // its listeners outlive the test otherwise
			g.Do("click Btn_ClubDole");
			Assert.True(g.Until(() => ClubDolePanel.ClubDoleUI.ClubDolePanel.activeSelf, 3));
			Assert.Equal("100000", ClubDolePanel.ClubDoleUI.Lb_MyPoint.text);
		}
		// The config (SDKType bits 12-14) hides the three buttons.
		try
		{
			using (var g = Enter(setup: s => s.SDKType = 7 << 12))
				Assert.False(g.Active("Btn_Pay") || g.Active("Btn_MyBank") || g.Active("Btn_ClubDole"));
		}
		finally { GlobalClass.SDKType.bShowShop = GlobalClass.SDKType.bShowBank2 = GlobalClass.SDKType.bShowClub2 = true; }
	}

	[Fact]
	public void LeaveReturnsToTheHall()
	{
		using (var g = Enter())
		{
			g.Do("click Btn_QuitFive");
			Assert.True(g.Until(() => g.Scene == "2_Hall"));
			Assert.Equal(0, g.Server.Accounts["bob"].Game);
			Assert.Empty(g.Server.Five.Players);
		}
	}

	// Bets refused (over the area's cap, points short, out of time).
	[Fact]
	public void RefusedBetsShowTheirTips()
	{
		using (var g = Enter(250, s => s.FiveAreaCap = 150))
		{
			g.Do("click Btn_bet0");
			Assert.True(g.Until(() => g.Text("Label_MyCount") == "150"));
			Assert.Equal("该花色已达可投注上限！", Tip(g, "click Btn_bet0"));
			g.Do("click Btn_bet1");
			Assert.True(g.Until(() => g.Text("Label_MyCount") == "50"));
			Assert.Equal("点数不足，无法投注！", Tip(g, "click Btn_bet1"));
			lock (g.Server.Sync) g.Server.Five.Betting = false;
			Assert.Equal("不是投注时间，不可投注！", Tip(g, "click Btn_bet2"));
			Assert.Equal(50, g.Server.Accounts["bob"].Points);
		}
	}
}
