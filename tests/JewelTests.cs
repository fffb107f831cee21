/*
 * Drives the jewel slot scene end to end: each test logs a fresh account in, enters 3_BSFB from
 * the hall and acts through typed commands while the in-process server answers. Enter sets the
 * server's slot and dragon chances to zero before it starts, so no bonus interrupts a round unless
 * a test's setup raises them. Progress is found by polling the number of 102 bet requests the
 * server has received, the bet button's enabled state and the balance label against the account's
 * points. C reads the game panel controller's static instance, which only exists once the scene
 * has loaded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The jewel slot game (issue 10, scene 3_BSFB) and its bonus scene 4_LZTB: enter, lines and stake, bet, autoplay, tutorial,
// task, props, help and settings, exit, the clearing panel and the dragon bonus, the level from rounds, resuming a cut-off run.
[Collection("Engine")]
public class JewelTests
{
	/// <summary>
	/// A property rather than a cached field, so it follows the controller of whichever 3_BSFB load
	/// is current.
	/// </summary>
	static GamePanelController_Phone C { get { return GamePanelController_Phone.gamepanelcontroller; } }

	// Logs in (no longer a newbie unless asked), presses the hall's start button and waits for the game's scores
	// and the answers to its start's requests. No slot or dragon bonus comes unless the setup asks for it.
	static Game Enter(out GameServer.Account a, long points = 100000, bool newbie = false, Action<GameServer.Server> setup = null, Action<GameServer.Account> prepare = null)
	{
		// The chances are zeroed before the caller's setup runs, so a setup that sets them wins.
		var g = new Game(s => { s.JewelSlotChance = s.JewelDragonChance = 0; if (setup != null) setup(s); });
		a = g.Account("bob", "123456", points);
		a.Newbie = newbie;
		// Props and flags are given to the account before login, so the scripts see them from
		// their first requests.
		if (prepare != null) prepare(a);
		g.LoginToHall("bob");
		g.Do("click Btn_Start");
		// A newbie's game opens showing 100 rather than the account's points; for example
		// Enter(out a, 5000, newbie: true) waits for "100", and the tutorial test later waits for
		// "5000".
		string total = newbie ? "100" : points.ToString();
		Game.Assert(g.Until(() => g.Scene == "3_BSFB" && g.Text("GamePanel/Label_TotalScore") == total), "the game opens");
		Game.Assert(g.Until(Started), "the start's requests are answered");
		return g;
	}

	// The game's start sends 161 (its VIP notice goes to every player), 173 and 172; the server answers them in turn, and
	// the answer to the last (no ranking reward to claim) turns the claim button off.
	static bool Started() { return !C.RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled; }

	// Bets and waits for the round's end (the bet button comes back and the balance label shows the server's balance).
	static void Round(Game g, GameServer.Account a, string button = "click Btn_MakeSure")
	{
		// Counting first lets a new 102 be told apart from earlier rounds' bets; with two already
		// sent, the wait needs a third.
		int n = g.Server.Requests.Count(r => r.MainID == 102);
		g.Do(button);
		Game.Assert(g.Until(() => g.Server.Requests.Count(r => r.MainID == 102) > n), "102 sent");
		// Requiring both the enabled bet button and the label equal to a.Points means the round's
		// end has been reached, not just the request; a round may take up to 90 s.
		Game.Assert(g.Until(() => C.GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled && g.Text("GamePanel/Label_TotalScore") == a.Points.ToString(), 90), "the round ends");
	}

	// The game's own tip after the commands (its label is cleared first so a repeated tip is seen).
	static string Tip(Game g, double seconds = 5, params string[] commands)
	{
		// The result of Until is ignored: on timeout the current label text, possibly empty, is
		// returned and the caller's Equal fails on it.
		C.TipsUI.Label_Tips.text = "";
		foreach (string c in commands) g.Do(c);
		g.Until(() => C.TipsUI.TipsPanel.activeSelf && C.TipsUI.Label_Tips.text != "", seconds);
		return C.TipsUI.Label_Tips.text;
	}

	[Fact]
	public void EnteringShowsLevelBricksScoresLinesAndStake()
	{
		GameServer.Account a;
		// Request 100 is overridden so its reply carries today's score 300, bricks "0,9,15" and
		// slot score 40, which the asserts read back as labels, level sprite and wall progress.
		using (var g = Enter(out a, 600000, setup: s => s.Override(100, s.User(100, (c, x, p) => c.Reply(100, x.Points, 300, 1, "0,9,15", 40, 1)))))
		{
			Assert.Equal("600000", g.Text("GamePanel/Label_TotalScore"));
			Assert.Equal("300", g.Text("GamePanel/Label_TodayScore"));
			Assert.Equal("40", g.Text("GamePanel/Label_SlotScore"));
			Assert.Equal("Sprite_Level2", C.GameUI.Bg_Gauanqia.spriteName);
			// Wall progress is remaining bricks over 15: "0,9,15" gives 0, 9/15 = 0.6 and 15/15 =
			// 1 for the right, left and bottom walls.
			Assert.Equal(new[] { 0f, 0.6f, 1f }, new[] { C.GameUI.Pro_WallRight.value, C.GameUI.Pro_WallLeft.value, C.GameUI.Pro_WallButton.value });
			Assert.Equal("5", g.Text("GamePanel/Label_Line"));
			Assert.Equal("20", g.Text("Label_Count/Label_Count"));
			// Which of Toggle_Count0..3 and Sprite_50W show depends on the balance: compare 600000
			// points here with 1000 below.
			Assert.True(g.Active("Toggle_Count3") && !g.Active("Sprite_50W"));
		}
		using (var g = Enter(out a, 1000))
		{
			// A fresh account with the default reply has no today or slot score and is at level 1.
			Assert.Equal(new[] { "0", "0", "Sprite_Level1" }, new[] { g.Text("GamePanel/Label_TodayScore"), g.Text("GamePanel/Label_SlotScore"), C.GameUI.Bg_Gauanqia.spriteName });
			Assert.True(g.Active("Sprite_50W") && !g.Active("Toggle_Count0"));
		}
	}

	[Fact]
	public void LinesAndStakeStayWithinTheirLimits()
	{
		GameServer.Account a;
		using (var g = Enter(out a))
		{
			// Lines clamp to 1..5: six presses down from 5 stop at 1, and six up stop at 5.
			for (int i = 0; i < 6; i++) g.Do("click Btn_Minusline");
			Assert.Equal("1", g.Text("GamePanel/Label_Line"));
			// With one line only the first line's count label shows.
			Assert.True(g.Active("Label_Count0") && !g.Active("Label_Count1"));
			for (int i = 0; i < 6; i++) g.Do("click Btn_Addline");
			Assert.Equal("5", g.Text("GamePanel/Label_Line"));
			// The stake wraps instead of clamping: from 20 minus gives 10, minus again gives 200,
			// and plus from 200 returns to 10.
			g.Do("click Btn_Minuscount");
			Assert.Equal("10", g.Text("Label_Count/Label_Count"));
			g.Do("click Btn_Minuscount");
			Assert.Equal("200", g.Text("Label_Count/Label_Count"));
			g.Do("click Btn_Addcount");
			Assert.Equal("10", g.Text("Label_Count/Label_Count"));
			// The slider maps 0 to the lowest stake 10, 1 to the highest 200 and 0.37 to 70, which
			// Label_Count4 also shows.
			g.Do("set Slider_Count 0");
			Assert.Equal("10", g.Text("Label_Count/Label_Count"));
			g.Do("set Slider_Count 0.37");
			Assert.Equal(new[] { "70", "70" }, new[] { g.Text("Label_Count/Label_Count"), g.Text("Label_Count4") });
			g.Do("set Slider_Count 1");
			Assert.Equal("200", g.Text("Label_Count/Label_Count"));
		}
	}

	[Fact]
	public void BetPlaysARoundAndTooFewPointsOffersTheShop()
	{
		GameServer.Account a;
		// A digger chance of 1 together with the lucky flag makes the round break bricks.
		using (var g = Enter(out a, 100000, setup: s => s.JewelDiggerChance = 1))
		{
			a.JewelLucky = true;
			Round(g, a);
			// The bet request carries the stake and the lines as strings, here the defaults 20 and
			// 5.
			Assert.Equal("{\"Count\":\"20\",\"Line\":\"5\"}", g.Server.Requests.Last(r => r.MainID == 102).Payload);
			// One brick of the right wall's 15 is gone after one round, so its bar reads 14/15.
			Assert.Equal(14 / 15f, C.GameUI.Pro_WallRight.value, 3);
			// Gems are the Piece roots named "x<col>y<row>"; 20 distinct column,row pairs mean no
			// two share a cell, and every one has settled at its target row.
			var gems = EngineHost.Roots().SelectMany(r => r.GetComponents<Piece>()).Where(p => p.name.StartsWith("x")).ToList();
			Assert.Equal(20, gems.Select(p => p.targetX + "," + p.currentY).Distinct().Count());
			Assert.All(gems, p => Assert.True(p.currentY == p.targetY && p.name == "x" + p.targetX + "y" + p.targetY));
			Assert.True(int.Parse(g.Text("Go_groupBallance/Label_groupScore")) > 0);
			// The winning label is the gain over the 100000 starting points, as the server's
			// balance shows it.
			Assert.Equal((a.Points - 100000).ToString(), g.Text("Label_WinningScore"));
			Assert.Equal(a.Points.ToString(), g.Text("GamePanel/Label_TotalScore"));
			// With the server balance cut to 50 the game refuses the bet with a tip, and
			// confirming that tip opens the props panel.
			a.Points = 50;
			Assert.Equal("您余额不足，请充值！", Tip(g, 5, "click Btn_MakeSure"));
			g.Do("click Btn_TipsSure");
			Assert.True(g.Until(() => PropsPanel.PropsUI.Go_PropsPanel.activeInHierarchy, 3));
		}
	}

	[Fact]
	public void AutoplayBetsUntilCancelledOrThePointsRunOut()
	{
		GameServer.Account a;
		using (var g = Enter(out a))
		{
			g.Do("click Btn_Trusteeship");
			// Three 102 requests show that autoplay goes on betting by itself after the first
			// round.
			Assert.True(g.Until(() => g.Server.Requests.Count(r => r.MainID == 102) >= 3, 90));
			g.Do("click Btn_TrusteeshipCancel");
			// Cancelling lets the round in progress finish before the bet count is taken.
			Assert.True(g.Until(() => C.GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled && g.Text("GamePanel/Label_TotalScore") == a.Points.ToString(), 90));
			int n = g.Server.Requests.Count(r => r.MainID == 102);
			// A bet autoplay left pending (the round's end invokes OnPayPress, which invokes OnSplitEnd, which sends 102) would
			// have gone by then on the game's clock: the slow delays cancelling sets are longer than the quick ones it had.
			float by = Time.time + PieceSpeed.Speed.OnPayPress + PieceSpeed.Speed.OnSplitEnd;
			Assert.True(g.Until(() => Time.time > by));
			Assert.Equal(n, g.Server.Requests.Count(r => r.MainID == 102));
			// The server's Sync lock is taken because its thread may be handling this account's
			// requests at the same moment.
			lock (g.Server.Sync) a.Points = 50;
			// Starting autoplay with too few points shows the tip instead of betting, and
			// Btn_Trusteeship comes back.
			Assert.Equal("您余额不足，请充值！", Tip(g, 10, "click Btn_Trusteeship"));
			Assert.True(g.Until(() => g.Active("Btn_Trusteeship")));
			n = g.Server.Requests.Count(r => r.MainID == 102);
			// The tip's 3 s on the game's clock run out and its loop turns autoplay off again; a bet left pending would have
			// gone by then (OnPayPress's and OnSplitEnd's delays are shorter).
			Assert.True(g.Until(() => !C.gameClass.isshowTip));
			Assert.Equal(n, g.Server.Requests.Count(r => r.MainID == 102));
		}
	}

	[Fact]
	public void ANewPlayerPlaysTheTutorialAndIsOfferedBinding()
	{
		GameServer.Account a;
		using (var g = Enter(out a, 5000, newbie: true))
		{
			// The tutorial begins once 188 has reached the server, and its first prompt asks for
			// five lines.
			Assert.True(g.Until(() => g.Server.Requests.Any(r => r.MainID == 188)) && g.Until(() => g.Text("Label_NewBie").Contains("选择线数到5"), 6));
			// Four presses take the tutorial's lines from 1 to 5, and one stake press completes
			// that step, after which the label shows the bet prompt.
			for (int i = 0; i < 4; i++) g.Do("click Btn_Addline");
			g.Do("click Btn_Addcount");
			Assert.Equal("[00FF00]开始投注[-]", g.Text("Label_NewBie"));
			// Six tutorial rounds are played; each waits for the bet button to turn off, then for
			// it to return or, after the last round, for the binding offer.
			for (int i = 0; i < 6; i++)
			{
				g.Do("click Btn_MakeSure");
				Assert.True(g.Until(() => C.GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled == false, 3));
				Assert.True(g.Until(() => C.GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled || g.Active("Btn_NoBinding"), 90), "round " + i);
			}
			Assert.True(g.Until(() => g.Active("Btn_NoBinding") && g.Active("Btn_NewBieBinding"), 10));
			// Tutorial rounds are played without the server: no 102 was sent.
			Assert.DoesNotContain(g.Server.Requests, r => r.MainID == 102);
			g.Do("click Btn_NoBinding");
			// Declining binding closes the tutorial and sends 180; the real 5000 balance then
			// shows and the server no longer marks the account as a newbie.
			Assert.True(g.Until(() => !g.Active("Go_NewBie") && g.Server.Requests.Any(r => r.MainID == 180), 8));
			Assert.True(g.Until(() => g.Text("GamePanel/Label_TotalScore") == "5000") && g.Active("Btn_ExitGame"));
			Assert.False(a.Newbie);
		}
	}

	[Fact]
	public void TheTutorialCanBeSkippedAndOffersBinding()
	{
		GameServer.Account a;
		using (var g = Enter(out a, 5000, newbie: true))
		{
			// Skipping sends 180 at once and opens the binding panel without any tutorial round.
			g.Do("click Btn_NewBieSkip");
			Assert.True(g.Until(() => g.Server.Requests.Any(r => r.MainID == 180) && g.Active("BindingPanel")));
			Assert.Equal("5000", g.Text("GamePanel/Label_TotalScore"));
			Assert.False(g.Active("Go_NewBie"));
		}
	}

	[Fact]
	public void TaskShowsAndClaimsTheFreePointsWithTheServersRefusals()
	{
		GameServer.Account a;
		using (var g = Enter(out a, 500, setup: s => s.OpenBinding = 0))
		{
			g.Do("click Btn_TaskGame");
			// Free claims are three a day at 2000 points each; with 500 points the first claim
			// succeeds and leaves 500 + 2000 = 2500.
			Assert.True(g.Until(() => g.Text("Label_ReceiveTimes") == "今天还剩余 3 次免费领取点数机会"));
			Assert.Equal("2000点数", g.Text("Label_ReceiveScore"));
			Assert.Contains("少于1000", g.Text("Label_ReceiveConditions"));
			Assert.Equal("领取成功！", Tip(g, 5, "click Btn_ReceiveGame"));
			Assert.Equal(2500, a.Points);
			Assert.True(g.Until(() => g.Text("Label_ReceiveTimes") == "今天还剩余 2 次免费领取点数机会", 5));
			// The first tip has to close before the next claim so that the Tip helper sees a new
			// one.
			Assert.True(g.Until(() => !C.TipsUI.TipsPanel.activeSelf, 5));
			// The second claim is refused by the server, and the balance stays at 2500.
			Assert.Equal("不属于活动时间！", Tip(g, 5, "click Btn_ReceiveGame"));
			Assert.Equal(2500, a.Points);
		}
	}

	[Fact]
	public void LoudspeakerAndLuckCardAreUsed()
	{
		GameServer.Account a;
		// Prop 1 with count 2 and prop 2 with count 1 are given before login; the asserts read
		// them as two loudspeakers and one luck card.
		using (var g = Enter(out a, prepare: x => { x.AddProp(1, 2); x.AddProp(2, 1); }))
		using (var ann = new Peer(g.Server))
		{
			// The peer logs in as another account so that it receives the loudspeaker broadcast.
			g.Account("ann"); ann.Login("ann");
			Assert.Equal("2", g.Text("Label_LoudSpeakerAmount"));
			g.Do("click Btn_LoudSpeaker");
			// An empty message is refused by the game with a tip.
			Assert.Equal("喇叭消息不能为空！", Tip(g, 5, "click Btn_LoudSpeakerSure"));
			g.Do("set Input_LoudSpeaker 大家好");
			g.Do("click Btn_LoudSpeakerSure");
			// The broadcast reaches other players as '%'-separated fields: main ID 154, sender id,
			// account, message, colour FFFF00 and two more fields.
			Assert.Equal("154%" + a.Id + "%bob%大家好%FFFF00%0%1", ann.Read(154));
			Assert.True(g.Until(() => g.Text("Label_LoudSpeakerAmount") == "1"));
			// The sender also sees its own message in the loudspeaker bar, wrapped in NGUI colour
			// markup.
			Assert.True(g.Until(() => g.Text("LoudSpeakerPanel/Label_LoudSpeaker") == "[FFFF00]大家好[-]" && g.Active("Sprite_LoudSpeakerBg")));
			g.Do("click Btn_Lucky");
			Assert.Equal("使用道具成功！", Tip(g, 5, "click Btn_LuckySure"));
			// Using the card sets the account's JewelLucky on the server and uses up the only
			// card.
			Assert.True(g.Until(() => g.Text("Label_LuckyAmount") == "0" && a.JewelLucky));
		}
	}

	[Fact]
	public void HelpPagesTurnWithinOneToFiveAndSettingsAreKept()
	{
		GameServer.Account a;
		using (var g = Enter(out a))
		{
			g.Do("click Btn_HelpGame");
			// Help pages clamp to 1..5: PageUp on page 1 stays there, and six PageDowns stop at 5,
			// whose image is Bg_Help4 since the images count from 0.
			Assert.Equal("1", g.Text("Label_CurrentPage"));
			g.Do("click Btn_PageUp");
			Assert.Equal("1", g.Text("Label_CurrentPage"));
			for (int i = 0; i < 6; i++) g.Do("click Btn_PageDown");
			Assert.Equal("5", g.Text("Label_CurrentPage"));
			Assert.True(g.Active("Bg_Help4") && !g.Active("Bg_Help0"));
			g.Do("click Btn_PageUp");
			Assert.Equal("4", g.Text("Label_CurrentPage"));
			g.Do("click Btn_CloseHelp");
			g.Do("click Btn_Setting");
			// By the time the settings panel closes, toggling music has been saved as the string
			// "True", while sound, left alone, reads "False".
			g.Do("click Toggle_Music");
			g.Do("click Btn_CloseSetting");
			Assert.Equal("True", PlayerPrefs.GetString("Toggle_Music"));
			Assert.Equal("False", PlayerPrefs.GetString("Toggle_Sound"));
			Assert.False(g.Active("SettingPanel"));
		}
	}

	[Fact]
	public void ExitKeepsOrGivesUpThePoints()
	{
		GameServer.Account a;
		using (var g = Enter(out a))
		{
			// A round is played first so there is a run to keep.
			Round(g, a);
			g.Do("click Btn_ExitGame");
			Assert.Equal(g.Text("GamePanel/Label_TotalScore"), g.Text("ExitPanel/Label_TotalScore"));
			// Keeping sends 104 and leaves the run pending on the server, so the next start
			// resumes it with today's score.
			g.Do("click Btn_KeepExit");
			Assert.True(g.Until(() => g.Scene == "2_Hall") && g.Server.Requests.Any(r => r.MainID == 104));
			Assert.True(a.JewelPending);
			Assert.True(g.Until(() => g.Text("Label_UserAccount") == "nick_bob")); // the hall's Start has run
			g.Do("click Btn_Start");
			Assert.True(g.Until(() => g.Scene == "3_BSFB" && g.Text("GamePanel/Label_TodayScore") == a.JewelToday.ToString()));
			Assert.True(g.Until(Started));
			g.Do("click Btn_ExitGame"); g.Do("click Btn_GiveUpExit");
			// Giving up needs the slider pushed all the way: at 0.6 the confirm does nothing and
			// the slider springs back to 0.
			g.Do("set Slider_Exit 0.6"); g.Do("click Thumb_Sure");
			Assert.True(g.Scene == "3_BSFB" && ExitSureUIValue() == 0);
			g.Do("set Slider_Exit 1"); g.Do("click Thumb_Sure");
			Assert.True(g.Until(() => g.Scene == "2_Hall"));
			// Giving up sends 114 and 116, clears the pending run and refills all three walls to
			// 15 bricks.
			Assert.True(g.Until(() => g.Server.Requests.Any(r => r.MainID == 114)) && g.Server.Requests.Any(r => r.MainID == 116));
			Assert.False(a.JewelPending);
			Assert.Equal("15,15,15", a.JewelBricks);
		}
	}
	static float ExitSureUIValue() { return C.ExitSureUI.Slider_Exit.value; }

	[Fact]
	public void BreakingTheLastBrickShowsTheClearingPanelAndGoesBack()
	{
		GameServer.Account a;
		// Built without Enter so the account can start on a pending run at level 2 with one brick
		// left on the bottom wall and slot score 700; a digger chance of 1 makes the next bet
		// break it.
		using (var g = new Game(s => { s.JewelDiggerChance = 1; s.JewelDragonChance = 0; }))
		{
			a = g.Account("bob", "123456", 100000);
			a.Newbie = false; a.JewelPending = true; a.JewelLevel = 2; a.JewelBricks = "0,0,1"; a.JewelSlot = 700;
			g.LoginToHall("bob");
			g.Do("click Btn_Start");
			Assert.True(g.Until(() => g.Scene == "3_BSFB" && g.Text("GamePanel/Label_SlotScore") == "700"));
			Assert.True(g.Until(Started));
			// Breaking the last brick shows the clearing panel with the server's balance and
			// refills every wall to 15.
			g.Do("click Btn_MakeSure");
			Assert.True(g.Until(() => g.Active("ClearingPanel"), 90));
			Assert.Equal(a.Points.ToString(), g.Text("ClearingPanel/Label_TotalScore"));
			Assert.Equal("15,15,15", a.JewelBricks);
			// Going back to the hall from the clearing panel sends 108.
			g.Do("click Btn_BackHall");
			Assert.True(g.Until(() => g.Scene == "2_Hall") && g.Server.Requests.Any(r => r.MainID == 108));
		}
	}

	[Fact]
	public void TheDragonFlagOpensTheBonusWhichDrawsOnePrize()
	{
		GameServer.Account a;
		using (var g = Enter(out a, 100000, setup: s => s.JewelDragonChance = 1))
		{
			g.Do("click Btn_MakeSure");
			// With a dragon chance of 1, the first bet's reply moves the game into the bonus scene
			// 4_LZTB.
			Assert.True(g.Until(() => g.Scene == "4_LZTB", 90));
			long[] prizes = a.JewelDragon;
			var search = SearchPanelController_Phone.searchpanelcontroller;
			Assert.True(g.Until(() => search.searchClass.isbeginListen)); // its Start has run: the prizes shown, the key listened for
			// The five prize labels are compared with the server's prizes after being sorted
			// numerically.
			var shown = Enumerable.Range(0, 5).Select(i => g.Text("Label_winSlot" + i)).OrderBy(long.Parse).ToArray();
			Assert.Equal(prizes.Select(p => p.ToString()), shown);
			long before = a.Points;
			// The search is started with the button and then the Return key.
			g.Do("click Btn_BeginSearch");
			g.Do("key Return");
			Assert.True(g.Until(() => GlobalClass.UserInfo.str_Search_currentTotalScore == a.Points.ToString()));
			// Its Update has taken the reply (built the fuse's path); by then it has read the Return key, down in the frame after
			// the press, so a second 103 would have been sent.
			Assert.True(g.Until(() => search.searchClass.str_path != null && !search.searchClass.issearchBegin));
			Assert.Single(g.Server.Requests, r => r.MainID == 103);
			// The balance rises by exactly one of the five prizes, and that prize sits in the
			// option at the target position.
			Assert.Contains(a.Points - before, prizes);
			Assert.Equal(a.JewelToday.ToString(), GlobalClass.UserInfo.str_Search_currentTodayScore);
			Assert.Equal((a.Points - before).ToString(), GlobalClass.SearchClass.str_dragonOption[SearchPanelController_Phone.searchpanelcontroller.searchClass.int_targetPos]);
			Assert.False(g.Active("Btn_BeginSearch"));
		}
	}

	// Tapped again while it slides closed, the super-bet panel slides open, and a tap then closes it.
	[Fact]
	public void TheSuperBetPanelReopensWhileItSlidesClosed()
	{
		GameServer.Account a;
		using (var g = Enter(out a))
		{
			var b = C.GameUI.Btn_SuperBet.transform;
			g.Do("click Btn_SuperBet");
			// 218 is the panel's open x, and f_SuperBetLocalPosition_x is its closed x.
			Assert.True(g.Until(() => b.localPosition.x == 218));
			g.Do("click Btn_SuperBet");
			// The second tap sets it sliding closed, and the third, made while it is still below
			// 218, sends it back open.
			Assert.True(g.Until(() => b.localPosition.x < 218));
			g.Do("click Btn_SuperBet");
			Assert.True(g.Until(() => b.localPosition.x == 218, 5));
			g.Do("click Btn_SuperBet");
			Assert.True(g.Until(() => b.localPosition.x == GlobalClass.GameClass.f_SuperBetLocalPosition_x, 5));
		}
	}

	[Fact]
	public void RoundsRaiseTheLevelShownInTheHall()
	{
		GameServer.Account a;
		// Each round is worth 150 experience; after one round and a kept exit the hall shows level
		// 2 with the experience bar at a quarter or more.
		using (var g = Enter(out a, setup: s => s.RoundExp = 150))
		{
			Round(g, a);
			g.Do("click Btn_ExitGame"); g.Do("click Btn_KeepExit");
			Assert.True(g.Until(() => g.Scene == "2_Hall" && g.Text("Label_UserLevel") == "2"));
			Assert.True(g.Until(() => g.Find("Pro_LevelExp").GetComponent<UISlider>().value >= 0.25f, 3));
		}
	}

	[Fact]
	public void ARunCutOffByADroppedConnectionIsResumedAtTheNextLogin()
	{
		GameServer.Account a;
		using (var g = Enter(out a))
		{
			Round(g, a);
			// Closing the socket and reloading the login scene makes a dropped connection, and the
			// login scene connects again by itself.
			SocketWork.PySocket.CloseSocket();
			Application.LoadLevel("1_Login");
			Assert.True(g.Until(() => g.Scene == "1_Login" && SocketWork.PySocket.IsConnect()));
			g.LoginToHall("bob");
			// Because the round left a run pending, the next login passes through the hall and
			// reopens the game with the server's balance and today's score.
			Assert.True(g.Until(() => g.Scene == "3_BSFB" && g.Text("GamePanel/Label_TotalScore") == a.Points.ToString()));
			Assert.Equal(a.JewelToday.ToString(), g.Text("GamePanel/Label_TodayScore"));
		}
	}
}
