/*
 * Checks the jewel slot scene's rank boards, likes, replays and comments against the in-process
 * server. Enter seeds accounts through its callback before logging in, and returns once the scene
 * shows the account's balance. Round forces a big win through BigWin, clicks the spin button, then
 * waits until a new 102 request has gone out and the button is enabled again with the label equal
 * to the server's balance. Rows turns a grid into one string per visible row, and Tip returns the
 * next tip shown. C and V read static instances, so they only hold once Enter has opened the
 * scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Rank lists and replays of the jewel slot game (issue 11, scene 3_BSFB): the boards and the reward, like or unlike,
// my replays (saved, played, uploaded, deleted), public replays by page, comments.
[Collection("Engine")]
public class RankTests
{
	static GamePanelController_Phone C { get { return GamePanelController_Phone.gamepanelcontroller; } }
	static VedioPanel V { get { return VedioPanel.vedioPanel; } }

	// The gem draws of one round: the first grid all of one kind (one group of 16, a big win), then refills that match nothing.
	class BigWin : System.Random
	{
		int n;
		/// <summary>
		/// The first 16 draws return max - 1, one kind for the whole first grid. Later draws return
		/// n % max with n already incremented: for max 5 the 17th draw gives 17 % 5 = 2.
		/// </summary>
		public override int Next(int max) { return n++ < 16 ? max - 1 : n % max; }
		public override double NextDouble() { return 0.99; }
	}

	/// <summary>
	/// Opens the jewel game for a new account called name. prepare runs after that account exists
	/// and before login, so other accounts and server data it seeds are in place when the hall
	/// loads.
	/// </summary>
	static Game Enter(out GameServer.Account a, Action<Game> prepare = null, string name = "bob")
	{
		var g = new Game();
		a = g.Account(name);
		a.Newbie = false;
		if (prepare != null) prepare(g);
		g.LoginToHall(name);
		g.Do("click Btn_Start");
		// A copy, because an out parameter cannot be used inside a lambda.
		var b = a;
		Game.Assert(g.Until(() => g.Scene == "3_BSFB" && g.Text("GamePanel/Label_TotalScore") == b.Points.ToString()), "the game opens");
		return g;
	}

	static void Round(Game g, GameServer.Account a, bool big = true)
	{
		// With big false the server keeps whatever random source it already has.
		if (big) g.Server.Rng = new BigWin();
		// The 102 requests are counted before the click, so the wait below can tell this round's
		// request from any earlier one.
		int n = g.Server.Requests.Count(r => r.MainID == 102);
		g.Do("click Btn_MakeSure");
		Game.Assert(g.Until(() => g.Server.Requests.Count(r => r.MainID == 102) > n), "102 sent");
		// The round is over only when the spin button is enabled again and the label has caught up
		// with the server's balance; the longer limit covers a whole round.
		Game.Assert(g.Until(() => C.GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled && g.Text("GamePanel/Label_TotalScore") == a.Points.ToString(), 90), "the round ends");
	}

	// The rows of a board (nickname, count and fifth label) or of a replay grid (its labels).
	static string[] Rows(Game g, string grid)
	{
		var t = g.Find(grid).transform;
		// Inactive rows, the load-more button, inactive labels and empty labels are all dropped,
		// so a blank label leaves no double space; a daily row reads "nick_carol 500 1 0".
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).Where(r => r.gameObject.activeSelf && r.name != "Btn_LoadMorePublicVedio")
			.Select(r => string.Join(" ", Enumerable.Range(0, r.childCount).Select(k => r.GetChild(k)).Where(l => l.name.StartsWith("Label_") && l.gameObject.activeSelf).Select(l => l.GetComponent<UILabel>()).Where(l => l.text != "").Select(l => l.text))).ToArray();
	}

	static string Tip(Game g, params string[] commands)
	{
		// Cleared first so a tip equal to the one before is still seen. If none appears within the
		// wait, the label's current text, possibly empty, is returned for the caller's assertion
		// to report.
		C.TipsUI.Label_Tips.text = "";
		foreach (string c in commands) g.Do(c);
		g.Until(() => C.TipsUI.TipsPanel.activeSelf && C.TipsUI.Label_Tips.text != "", 5);
		return C.TipsUI.Label_Tips.text;
	}

	[Fact]
	public void BoardsListPlayersAndMyRankAndTheRewardIsClaimedOnce()
	{
		GameServer.Account a, carol = null;
		DateTime today = DateTime.Now.Date;
		using (var g = Enter(out a, x =>
		{
			carol = x.Account("carol", "123456", 200000);
			// Dave's award is stamped 09:00 today and carol's jackpot 08:00. The first two boards
			// print these times after the date as MM-dd.
			x.Account("dave", "123456", 50000).RankAwards.Add(Tuple.Create(5000L, today.AddHours(9)));
			carol.RankJackpots.Add(Tuple.Create(777L, today.AddHours(8)));
			carol.RankWins[today] = 500; x.Server.Accounts["bob"].RankWins[today] = 300;
			// Yesterday's wins decide the reward: bob is second, with 1000 against carol's 2000.
			carol.RankWins[today.AddDays(-1)] = 2000; x.Server.Accounts["bob"].RankWins[today.AddDays(-1)] = 1000;
		}))
		{
			g.Do("click Btn_Ranklist");
			Assert.True(g.Until(() => Rows(g, "RanklistPanel4/Grid").Length == 1));
			Assert.Equal("nick_dave 5000 " + today.ToString("MM-dd") + " 09:00", Rows(g, "RanklistPanel4/Grid")[0]);
			g.Do("click Toggle_JackPot");
			Assert.True(g.Until(() => Rows(g, "RanklistPanel3/Grid").SequenceEqual(new[] { "nick_carol 777 " + today.ToString("MM-dd") + " 08:00" })));
			g.Do("click Toggle_Ranklist0");
			// The wealth board orders by points. The info line gives bob's gap to carol: 200000 -
			// 100000 = 100000.
			Assert.True(g.Until(() => Rows(g, "RanklistPanel0/Grid").SequenceEqual(new[] { "nick_carol 200000 1", "nick_bob 100000 2", "nick_dave 50000 3" })));
			Assert.Equal("您当前拥有[FF3030]100000[-]点数，排名[FF3030]2[-]，与前一名相差[FF3030]100000[-]点数", g.Text("Label_MyRanklistInfo_CFPH"));
			g.Do("click Toggle_Ranklist1");
			Assert.True(g.Until(() => Rows(g, "RanklistPanel1/Grid").SequenceEqual(new[] { "nick_carol 500 1 0", "nick_bob 300 2 0" })));
			// Today's gap is 500 - 300 = 200.
			Assert.Equal("您今日累计中奖[FF3030]300[-]点数，排名[FF3030]2[-]，与前一名相差[FF3030]200[-]点数", g.Text("Label_MyRanklistInfo_JRXYX"));
			g.Do("click Toggle_Ranklist2");
			Assert.True(g.Until(() => Rows(g, "RanklistPanel2/Grid").SequenceEqual(new[] { "nick_carol 2000 1 50000", "nick_bob 1000 2 30000" })));
			Assert.Equal("您昨日累计中奖[FF3030]1000[-]点数，排名[FF3030]2[-]，可领取奖励[FF3030]30000[-]点数", g.Text("Label_MyRanklistInfo_ZRXYX"));
			Assert.Equal("成功领取！", Tip(g, "click Btn_Receive"));
			Assert.True(g.Until(() => g.Text("Label_MyRanklistInfo_ZRXYX").Contains("已领取奖励")));
			// The reward for second place is added once: 100000 + 30000 = 130000. After that the
			// claim button stays disabled.
			Assert.Equal(130000, a.Points);
			Assert.False(C.RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled);
		}
	}

	[Fact]
	public void LikeOrUnlikeChangesCharmAndThreeDisableTheRest()
	{
		GameServer.Account a;
		var others = new GameServer.Account[4];
		// Player pi wins 100 * (i + 1) today, so rows 1 to 4 hold p3, p2, p1 and p0.
		using (var g = Enter(out a, x => { for (int i = 0; i < 4; i++) (others[i] = x.Account("p" + i)).RankWins[DateTime.Now.Date] = 100 * (i + 1); }))
		{
			g.Do("click Btn_Ranklist");
			g.Do("click Toggle_Ranklist1");
			// The rows' own script wires their like and unlike buttons when it starts.
			Assert.True(g.Until(() => Rows(g, "RanklistPanel1/Grid").Length == 4 && g.Find("Grid/RanklistInfo1/Btn_Like#1").GetComponent<UIEventListener>().onClick != null));
			g.Do("click Grid/RanklistInfo1/Btn_Like#1");
			// A like on row 1 gives p3 ten charm, and that row then reads 10 after its rank.
			Assert.True(g.Until(() => others[3].Charm == 10));
			Assert.StartsWith("nick_p3 400 1 10", Rows(g, "RanklistPanel1/Grid")[0]);
			Assert.False(g.Find("Grid/RanklistInfo1/Btn_Like#1").GetComponent<UIButton>().isEnabled);
			g.Do("click Grid/RanklistInfo1/Btn_UnLike#2");
			// Two unlikes take ten each from p2 and p1. After three actions the like on row 4 is
			// disabled, while p0 keeps 0.
			g.Do("click Grid/RanklistInfo1/Btn_UnLike#3");
			Assert.True(g.Until(() => others[2].Charm == -10 && others[1].Charm == -10));
			Assert.False(g.Find("Grid/RanklistInfo1/Btn_Like#4").GetComponent<UIButton>().isEnabled);
			Assert.Equal(0, others[0].Charm);
		}
	}

	// The rows liked today are asked again when the board opens.
	[Fact]
	public void ReopeningTheBoardKeepsLikedRowsDisabled()
	{
		GameServer.Account a;
		using (var g = Enter(out a, x => { for (int i = 0; i < 4; i++) x.Account("p" + i).RankWins[DateTime.Now.Date] = 100 * (i + 1); }))
		{
			g.Do("click Btn_Ranklist");
			g.Do("click Toggle_Ranklist1");
			// The rows' own script wires their like and unlike buttons when it starts.
			Assert.True(g.Until(() => Rows(g, "RanklistPanel1/Grid").Length == 4 && g.Find("Grid/RanklistInfo1/Btn_Like#1").GetComponent<UIEventListener>().onClick != null));
			// Three likes, the limit the previous test reaches.
			foreach (int i in new[] { 1, 2, 3 }) g.Do("click Grid/RanklistInfo1/Btn_Like#" + i);
			// The likes' replies ask the board again, which holds its tabs off for a moment.
			Assert.True(g.Until(() => g.Server.Accounts["p1"].Charm == 10 && C.RanklistUI.Toggle_Ranklist[1].GetComponent<UIButton>().isEnabled));
			// The wait above keeps this close and reopen from landing while the tabs are held off.
			g.Do("click Btn_CloseRanklist");
			g.Do("click Btn_Ranklist");
			g.Do("click Toggle_Ranklist1");
			Assert.True(g.Until(() => Rows(g, "RanklistPanel1/Grid").Length == 4));
			Assert.False(g.Find("Grid/RanklistInfo1/Btn_Like#4").GetComponent<UIButton>().isEnabled);
		}
	}

	[Fact]
	public void AnAccountWithDotsKeepsItsReplays()
	{
		GameServer.Account a;
		using (var g = Enter(out a, null, "b.ob"))
		{
			Round(g, a);
			// The list of replay keys is saved under the account name plus MyVedioKey, with the
			// dot kept. It holds digits closed by '&'.
			Assert.Matches("^[0-9]+&$", SaveDate.GetString("b.obMyVedioKey"));
		}
	}

	[Fact]
	public void ABigWinIsMyReplayToPlayUploadAndDelete()
	{
		GameServer.Account a;
		using (var g = Enter(out a))
		{
			a.JewelSlot = 10; a.JewelToday = 1000; // two rounds alike give one key
			Round(g, a);
			string key = SaveDate.GetString("bobMyVedioKey");
			Assert.Matches("^[0-9]+&$", key);
			// The key without its '&' names the stored record of the round.
			Assert.Matches("%5,16,5,[0-9]+;%", SaveDate.GetString(key.TrimEnd('&')));
			GlobalClass.GameClass.str_Game_VedioKey = null; // as at a new start
			Round(g, a); // the same round again is not saved twice, and the game goes on
			Assert.Equal(key, SaveDate.GetString("bobMyVedioKey"));
			g.Do("click Btn_VedioGame");
			g.Do("click Tg_MyVedio");
			Assert.True(g.Until(() => Rows(g, "MyVedioPanel/Grid").Length == 1));
			// The row's time label gives month, day and time of day.
			Assert.Matches(@"^\d\d月\d\d日 \d\d:\d\d:\d\d$", g.Text("MyVedioPanel/Grid/1001/Label_Time"));
			long points = a.Points;
			g.Do("click MyVedioPanel/Grid/1001/Btn_PlayVedio");
			// Playback disables the close button until it ends. Afterwards the balance label is
			// back at the stored points, so playing a replay leaves the balance alone.
			Assert.True(g.Until(() => !V.VedioUI.Btn_CloseVedio.GetComponent<UIButton>().isEnabled));
			Assert.Equal("nick_bob", g.Text("VedioPanel/Label_ShareVedioByPeople"));
			Assert.True(g.Until(() => V.VedioUI.Btn_CloseVedio.GetComponent<UIButton>().isEnabled, 90));
			Assert.Equal(points.ToString(), g.Text("GamePanel/Label_TotalScore"));
			g.Do("click MyVedioPanel/Grid/1001/Btn_UpLoading");
			// An empty title is refused before any upload. With a title the server stores exactly
			// one replay and the upload panel closes.
			Assert.Equal("标题不能为空", Tip(g, "click Btn_Up"));
			g.Do("set Input_VedioTitle 大奖");
			Assert.Equal("视频上传成功", Tip(g, "click Btn_Up"));
			Assert.Equal("大奖", g.Server.Replays.Single().Title);
			Assert.False(g.Active("UpLoadingPanel"));
			g.Do("click MyVedioPanel/Grid/1001/Btn_Delete");
			Assert.True(g.Until(() => Rows(g, "MyVedioPanel/Grid").Length == 0));
			// Deleting the last replay empties the row list and leaves the key list as an empty
			// string.
			Assert.Equal("", SaveDate.GetString("bobMyVedioKey"));
			g.Do("click Btn_CloseVedio");
			g.Do("click Btn_Minuscount");
			Round(g, a); // a new big win: only it is listed, the deleted one stays gone
			// Splitting on '&' and dropping empty pieces counts one saved key, and it differs from
			// the deleted one.
			Assert.Equal(1, SaveDate.GetString("bobMyVedioKey").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Length);
			Assert.NotEqual(key, SaveDate.GetString("bobMyVedioKey"));
		}
	}

	[Fact]
	public void PublicReplaysLoadByPageAndPlayWithoutTouchingTheBalance()
	{
		GameServer.Account a;
		using (var g = Enter(out a))
		using (var ann = new Peer(g.Server))
		{
			g.Account("ann"); ann.Login("ann");
			// Ann's own connection sends 100 first, then six rounds of 102 with counts 10 to 60 on
			// 5 lines.
			ann.Send(100);
			for (int i = 1; i <= 6; i++) // ids 1-6
			{
				ann.Send(102, "{\"Count\":\"" + 10 * i + "\",\"Line\":\"5\"}");
				// Each round's 102 reply, with '%' turned into '&', is uploaded as the replay code
				// under titles t1 to t6. The reply carries ann's id and the success text.
				ann.Send(184, "{\"VedioTitle\":\"t" + i + "\",\"VedioCode\":\"" + ann.Read(102).Replace('%', '&') + "\"}");
				Assert.Equal("184%" + g.Server.Accounts["ann"].Id + "%0%视频上传成功", ann.Read(184));
			}
			Assert.True(g.Until(() => g.Active("Go_VedioTip1")));
			g.Do("click Btn_VedioGame");
			// The first page holds five rows, newest (t6) first. Loading more adds the sixth, and
			// the button then shows the end text.
			Assert.True(g.Until(() => Rows(g, "PublicVedioPanel/Grid").Length == 5));
			Assert.Equal("分享者：nick_ann 标题：t6 播放次数：0", Rows(g, "PublicVedioPanel/Grid")[0]);
			Assert.True(g.Text("Btn_LoadMorePublicVedio/Label") != "已到底部");
			g.Do("click Btn_LoadMorePublicVedio");
			Assert.True(g.Until(() => g.Text("Btn_LoadMorePublicVedio/Label") == "已到底部" && Rows(g, "PublicVedioPanel/Grid").Length == 6));
			// With the sixth stored replay removed, the first row fails to load with a tip. The
			// close button stays enabled because nothing plays.
			g.Server.Replays.RemoveAt(5);
			Assert.Equal("视频加载失败", Tip(g, "click PublicVedioPanel/Grid/1001/Btn_PlayVedio"));
			Assert.True(V.VedioUI.Btn_CloseVedio.GetComponent<UIButton>().isEnabled);
			g.Do("click PublicVedioPanel/Grid/1002/Btn_PlayVedio");
			Assert.True(g.Until(() => !V.VedioUI.Btn_CloseVedio.GetComponent<UIButton>().isEnabled));
			Assert.Equal("nick_ann", g.Text("VedioPanel/Label_ShareVedioByPeople"));
			Assert.True(g.Until(() => V.VedioUI.Btn_CloseVedio.GetComponent<UIButton>().isEnabled, 90));
			// Row 1002 plays the fifth stored replay, whose play count becomes 1. Neither the
			// server balance nor the label moves.
			Assert.Equal(1, g.Server.Replays[4].Plays);
			Assert.Equal(new[] { "100000", "100000" }, new[] { a.Points.ToString(), g.Text("GamePanel/Label_TotalScore") });
		}
	}

	[Fact]
	public void CommentsLoadByPageAndSendPostsOne()
	{
		GameServer.Account a;
		// Twelve comments are seeded, p1 to p12, and the panel shows the newest first.
		using (var g = Enter(out a, x => { for (int i = 1; i <= 12; i++) x.Server.Comments.Add(new[] { "p" + i, "c" + i }); }))
		{
			// One of prop 1, spent by the comment sent below; with none left, the second send is
			// refused.
			a.AddProp(1, 1);
			g.Do("click Btn_VedioGame");
			Assert.True(g.Until(() => g.Text("Label_VedioCommentTips") == "发送一次评论需要消耗1个喇叭"));
			// Each line is colour markup: the name, then ':' and the text, ended by "\n\r".
			Assert.True(g.Until(() => g.Text("Lb_CommentLabel").StartsWith("[2cecee]p12[-][ffea00]:c12[-]\n\r")));
			g.Do("click Btn_LoadMoreComment");
			// One more page reaches p1. A second click finds no more, and the button shows the end
			// text.
			Assert.True(g.Until(() => g.Text("Lb_CommentLabel").EndsWith("[2cecee]p1[-][ffea00]:c1[-]\n\r")));
			g.Do("click Btn_LoadMoreComment");
			Assert.True(g.Until(() => g.Text("Btn_LoadMoreComment/Label") == "已到底部"));
			g.Do("set Input_Comment 好运");
			Assert.Equal("评论成功", Tip(g, "click Btn_Send"));
			// The sent comment leads the list under bob's nickname, and prop 1 drops to 0.
			Assert.True(g.Until(() => g.Text("Lb_CommentLabel").StartsWith("[2cecee]nick_bob[-][ffea00]:好运[-]\n\r")));
			Assert.Equal(0, a.Prop(1));
			Assert.Equal("喇叭不足，发送一次评论需要消耗1个喇叭", Tip(g, "click Btn_Send"));
		}
	}

	// Closing and reopening the panel asks page 1 again, so an end reached before no longer holds.
	[Fact]
	public void AfterTheEndReopeningLoadsTheNextPagesAgain()
	{
		GameServer.Account a;
		using (var g = Enter(out a, x => { for (int i = 1; i <= 12; i++) x.Server.Comments.Add(new[] { "p" + i, "c" + i }); }))
		{
			g.Do("click Btn_VedioGame");
			Assert.True(g.Until(() => g.Text("Lb_CommentLabel").StartsWith("[2cecee]p12[-]")));
			g.Do("click Btn_LoadMoreComment");
			g.Do("click Btn_LoadMoreComment");
			Assert.True(g.Until(() => g.Text("Btn_LoadMoreComment/Label") == "已到底部"));
			g.Do("click Btn_CloseVedio");
			g.Do("click Btn_VedioGame");
			// After reopening, the button shows the load-more text and page 1 again, so one click
			// reaches p1 once more.
			Assert.True(g.Until(() => g.Text("Btn_LoadMoreComment/Label") == "加载更多评论" && g.Text("Lb_CommentLabel").StartsWith("[2cecee]p12[-]")));
			g.Do("click Btn_LoadMoreComment");
			Assert.True(g.Until(() => g.Text("Lb_CommentLabel").EndsWith("[2cecee]p1[-][ffea00]:c1[-]\n\r")));
		}
	}
}
