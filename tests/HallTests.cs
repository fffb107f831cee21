/*
 * Drives the hall scene for bob through the Game harness, reading labels and the hall's tip label
 * and checking the server's account state after each action. Most results and refusals appear only
 * as tip text. The Tip helper therefore clears the shared label, runs UI commands and waits for
 * new text. Some steps send JSON messages directly and rely on replies arriving in request order.
 * A balance request (113) serves as a marker that earlier replies have been handled.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The hall (issue 6, scene 2_Hall): player info, sign-in, VIP, activities and bulletins, phone binding, guest upgrade,
// settings and logout, game entry refusals, the server going away.
[Collection("Engine")]
public class HallTests
{
	/// <summary>
	/// Passes setup to the Game. bob's Exp is set before login so the hall shows it straight away.
	/// </summary>
	static Game Hall(Action<GameServer.Server> setup = null, long exp = 0, string prefs = null)
	{
		var g = new Game(setup, prefs: prefs);
		g.Account("bob").Exp = exp;
		g.LoginToHall("bob");
		return g;
	}

	// The hall's own tip after the commands (its label is cleared first so a repeated tip is seen).
	static string Tip(Game g, params string[] commands)
	{
		var t = HallPanelController_Phone.TipsUI;
		t.Label_Tips.text = "";
		foreach (string c in commands) g.Do(c);
		// Returns empty text if no tip appears before Until gives up, so a caller comparing text
		// fails instead of hanging.
		g.Until(() => t.Label_Tips.text != "", 3);
		return t.Label_Tips.text;
	}

	// Get code: the 191/193 tip, then the 195 tip that starts the countdown.
	static string GetCode(Game g)
	{
		Tip(g, "click Btn_GetCode");
		// The first tip can be replaced by the countdown tip, so this waits for the countdown's
		// text.
		g.Until(() => HallPanelController_Phone.TipsUI.Label_Tips.text.Contains("60秒后可重新获取"), 3);
		return HallPanelController_Phone.TipsUI.Label_Tips.text;
	}

	// An activity claim as its row's button sends it, once the last tip has closed (177 does not restart the tip's timer).
	static string Claim(Game g, string activity)
	{
		// Waits for any earlier tip to close first, since a 177 answer that arrives while a tip is
		// showing does not restart its timer. It then sends the row's claim directly and waits for
		// the new tip.
		g.Until(() => !HallPanelController_Phone.hallpanelcontroller.hallClass.isshowTip, 4);
		JsonEvent.getInstance().SendJsonMsg("KEY", activity, 177);
		return Tip(g);
	}

	[Fact]
	public void HallShowsNicknameBalanceLevelVipAndServiceQQ()
	{
		using (var g = Hall(exp: 150))
		{
			Assert.Equal("nick_bob", g.Text("Label_UserAccount"));
			// bob starts with 100000 points. Exp 150 shows as level 2, with the bar at least a
			// quarter full.
			Assert.Equal("100000", g.Text("Label_UserScore"));
			Assert.Equal("2", g.Text("Label_UserLevel"));
			Assert.True(g.Until(() => g.Find("Pro_LevelExp").GetComponent<UISlider>().value >= 0.25f, 3));
			Assert.True(g.Active("Pro_LevelExp/Sprite_VIP"));
			Assert.Equal("客服QQ：10000", g.Text("Bg_Hall/Label"));
		}
	}

	[Fact]
	public void SignInShowsTheWeekAndClaimsTodayOnce()
	{
		using (var g = Hall())
		{
			g.Do("click Btn_Signin");
			Assert.Equal("点数1000", g.Text("Label_PrizeAccount/Label0"));
			Assert.Equal("喇叭 X 1", g.Text("Label_PrizeAccount/Label2"));
			Assert.Contains("您已连续登录 [FFFF00]0[-] 天", g.Text("Label_SignInInfo"));
			Assert.Equal("签到成功!\r\n您已获得奖励!", Tip(g, "click Btn_Receive"));
			// The daily reward is 1000, so 100000 becomes 101000 and the claim button is disabled.
			Assert.True(g.Until(() => g.Text("Label_UserScore") == "101000"));
			Assert.True(g.Until(() => g.Text("Label_SignInInfo").Contains("[FFFF00]1[-] 天") && !g.Find("Btn_Receive").GetComponent<UIButton>().isEnabled));
			// A second claim the same day (as the button sends it) earns nothing.
			JsonEvent.SendJsonMsg(122);
			// The balance asked after it comes back after the claim's answer (its label is cleared first so it is seen).
			g.Find("Label_UserScore").GetComponent<UILabel>().text = "";
			// Replies come in request order, so a refilled balance label means the repeated 122
			// has already been answered. The server total stays at 101000.
			JsonEvent.SendJsonMsg(113);
			Assert.True(g.Until(() => g.Text("Label_UserScore") != ""));
			Assert.Equal(101000, g.Server.Accounts["bob"].Points);
		}
	}

	[Fact]
	public void NonVipIsOfferedVipAndRefusedTheDailyReward()
	{
		// With no VIP days the badge is hidden, and Become VIP opens the payment choice. The daily
		// reward is refused and the balance stays at 100000.
		using (var g = Hall(s => s.NewAccountVipDays = 0))
		{
			Assert.False(g.Active("Pro_LevelExp/Sprite_VIP"));
			g.Do("click Btn_VIPHall");
			Assert.StartsWith("[F4A460]马上成为VIP会员", g.Text("Label_VIPTimes"));
			g.Do("click Btn_BecomeVIP");
			Assert.True(g.Active("PayChoicePanel"));
			g.Do("click Btn_Signin");
			Assert.Equal("您不是VIP，无法领取每日奖励!", Tip(g, "click Btn_Receive"));
			Assert.Equal(100000, g.Server.Accounts["bob"].Points);
		}
	}

	[Fact]
	public void VipPanelShowsDaysAndPricesAndRenewOpensThePayChoice()
	{
		using (var g = Hall())
		{
			g.Do("click Btn_VIPHall");
			// A new account's VIP shows 7 days left. Renewing sets GameClass.isBuyVip as well as
			// opening the payment choice.
			Assert.Contains("您的VIP还剩[FFFF00]7[F4A460]天到期", g.Text("Label_VIPTimes"));
			Assert.Equal("[FFFF00]30[F4A460]元/月", g.Text("Btn_VIPMonth/Label"));
			Assert.Equal("[FFFF00]80[F4A460]元/季", g.Text("Btn_VIPQuarter/Label"));
			Assert.Equal("[FFFF00]300[F4A460]元/年", g.Text("Btn_VIPYear/Label"));
			g.Do("click Btn_RenewVIP");
			Assert.True(g.Active("PayChoicePanel"));
			Assert.True(GlobalClass.GameClass.isBuyVip);
		}
	}

	[Fact]
	public void ActivityClaimGreysItsRowAndBulletinsAreFetchedOnce()
	{
		using (var g = Hall())
		{
			g.Do("click Btn_Activity_Bulletin");
			Assert.Equal("每日登录礼包(当前进度[FF3030]100%[-])", g.Text("Label_ActivityTitle"));
			// Five activity rows are built. Claiming row 1 adds 1000 and then greys its button
			// with the claimed sprite.
			Assert.Equal(5, HallPanelController_Phone.GoActivityDictionary.Count);
			Assert.Equal("领取成功！", Tip(g, "click Btn_ReceiveActivity"));
			Assert.True(g.Until(() => g.Text("Label_UserScore") == "101000"));
			var row = HallPanelController_Phone.GoActivityDictionary["1"].transform.Find("Btn_ReceiveActivity").GetComponent<UIButton>();
			Assert.True(g.Until(() => !row.isEnabled && row.disabledSprite == "Task_ylq_04", 4));
			g.Do("click Btn_CloseActivityPanel");
			g.Do("click Button#2");
			Assert.True(g.Until(() => g.Text("Tween/Label_Description") == "绑定手机即可获得点数赠送，保护您的账号安全。"));
			g.Do("click Button#2");
			// The balance asked after the click comes back after anything the click asked for (its label is cleared first so it is seen).
			g.Find("Label_UserScore").GetComponent<UILabel>().text = "";
			JsonEvent.SendJsonMsg(113);
			Assert.True(g.Until(() => g.Text("Label_UserScore") != ""));
			// Opening the bulletins a second time must not ask the server again. After the 113
			// marker, the server has seen exactly one 179.
			Assert.Single(g.Server.Requests, r => r.MainID == 179);
		}
	}

	[Fact]
	public void ActivityClaimRefusals()
	{
		using (var g = Hall())
		{
			// Each activity id gets its own refusal. Claiming 1 twice checks that the second claim
			// is refused, and id 9 gets the generic error tip.
			g.Server.Activities[3].RedPackets = 0;
			Assert.Equal("活动已过期！", Claim(g, "5"));
			Assert.Equal("条件不符！", Claim(g, "2"));
			Assert.Equal("红包已被抢空！", Claim(g, "4"));
			Assert.Equal("领取成功！", Claim(g, "1"));
			Assert.Equal("已领取过奖励！", Claim(g, "1"));
			Assert.Equal("未知错误！", Claim(g, "9"));
		}
	}

	[Fact]
	public void PhoneBindingChecksTheCodeThenBindsAndUnbinds()
	{
		using (var g = Hall())
		{
			var bob = g.Server.Accounts["bob"];
			Assert.True(g.Active("Go_Sprite_Binding"));
			g.Do("click Btn_Binding");
			// Confirming with no code is refused first. Getting a code stores it as bob's
			// PendingCode and disables the button during the countdown. A wrong code is refused;
			// the right one binds the phone and adds 2000, giving 102000.
			Assert.Equal("请输入验证码", Tip(g, "click Btn_Sure"));
			g.Do("set Input_PhoneNum 13800138000");
			string tip = GetCode(g);
			Assert.Equal("验证码已发送至13800138000，60秒后可重新获取", tip);
			Assert.True(g.Until(() => g.Text("Btn_GetCode/Label").StartsWith("重发（5")));
			Assert.False(g.Find("Btn_GetCode").GetComponent<UIButton>().isEnabled);
			Assert.Equal("验证码错误", Tip(g, "set Input_SecurityCode 000000", "click Btn_Sure"));
			Assert.Equal("绑定成功，获得2000点数", Tip(g, "set Input_SecurityCode " + bob.PendingCode, "click Btn_Sure"));
			Assert.Equal("13800138000", bob.Phone);
			Assert.False(g.Active("Go_Sprite_Binding"));
			Assert.Equal("解绑", g.Text("Btn_Sure/Label"));
			Assert.True(g.Until(() => g.Text("Label_UserScore") == "102000"));
			// Unbinding needs a fresh code and sets Phone back to empty.
			Assert.Equal("验证码已发送至13800138000，60秒后可重新获取", GetCode(g));
			Assert.Equal("解绑成功", Tip(g, "set Input_SecurityCode " + bob.PendingCode, "click Btn_Sure"));
			Assert.Equal("", bob.Phone);
			Assert.True(g.Active("Go_Sprite_Binding"));
			Assert.Equal("绑定", g.Text("Btn_Sure/Label"));
		}
	}

	[Fact]
	public void GuestIsOfferedTheUpgradeAndBecomesARegularAccount()
	{
		// A separate device id gives a fresh guest. The upgrade first refuses an empty account and
		// mismatched passwords. It then stores the account as non-guest, with the MD5 of the
		// password.
		using (var g = new Game(device: "dev-hall-guest"))
		{
			g.Do("click Btn_Click1");
			g.Do("click Btn_AnonymousSure");
			Assert.True(g.Until(() => g.Scene == "2_Hall" && g.Active("AnonymousPanel")));
			Assert.Equal("账号不能为空！", Tip(g, "click Btn_AnonymousComplete"));
			g.Do("set Input_Account newbob");
			g.Do("set Input_Nickname Newbob");
			g.Do("set Input_LoginPassword 123456");
			Assert.Equal("两次输入密码不同！", Tip(g, "set Input_ConfirmPassword 654321", "click Btn_AnonymousComplete"));
			Assert.Equal("修改成功！\r\n请重新登录...", Tip(g, "set Input_ConfirmPassword 123456", "click Btn_AnonymousComplete"));
			var a = g.Server.Accounts["newbob"];
			Assert.False(a.Guest);
			Assert.Equal(GameServer.Server.Md5("123456"), a.PasswordHash);
		}
	}

	[Fact]
	public void SoundSettingsAreKeptAndLogoutReturnsToTheLogin()
	{
		// The prefs file is copied to a temp file after settings close. A second game started from
		// that copy must show both toggles on. The temp file is deleted whether or not the asserts
		// pass.
		string kept = Path.GetTempFileName();
		try
		{
			using (var g = Hall())
			{
				g.Do("click Btn_SettingHall");
				g.Do("click Toggle_Music");
				g.Do("click Toggle_Sound");
				g.Do("click Btn_CloseSetting");
				File.Copy(g.Prefs, kept, true);
				g.Do("click Btn_SettingHall");
				g.Do("click Btn_LogOut");
				// Logout returns to the login scene, and the server drops bob's session.
				Assert.True(g.Until(() => g.Scene == "1_Login"));
				// The connection is closed (its 10001 may be cut off: CloseSocket follows the send at once).
				Assert.True(g.Until(() => g.Server.Accounts["bob"].Session == null));
			}
			using (var g = Hall(prefs: kept))
			{
				g.Do("click Btn_SettingHall");
				Assert.True(g.Find("Toggle_Music").GetComponent<UIToggle>().value);
				Assert.True(g.Find("Toggle_Sound").GetComponent<UIToggle>().value);
			}
		}
		finally { File.Delete(kept); }
	}

	[Fact]
	public void GameEntryRefusalsShowTheServersReason()
	{
		using (var g = Hall(s => { s.ArenaLevel = 5; s.FiveMaintenance = true; }))
		{
			// A pending jewel game blocks Stone, Dice and Five, but Five's maintenance tip wins
			// while maintenance is on. Once the pending game is cleared, Stone falls back to its
			// level 5 requirement, which bob at 0 exp does not meet, and the scene stays in the
			// hall.
			g.Server.Accounts["bob"].JewelPending = true;
			const string giveUp = "请前往连环夺宝放弃点数,\r\n清除游戏进度后再来进入!";
			Assert.Equal(giveUp, Tip(g, "click Btn_Stone"));
			Assert.Equal(giveUp, Tip(g, "click Btn_Dice"));
			Assert.Equal("五星宏辉正在维护中...\n\r无法进入！", Tip(g, "click Btn_Five"));
			g.Server.FiveMaintenance = false;
			Assert.Equal(giveUp, Tip(g, "click Btn_Five"));
			g.Server.Accounts["bob"].JewelPending = false;
			Assert.Equal("您的等级需达到  [000000]5级[-]  才能进入石头剪刀布！", Tip(g, "click Btn_Stone"));
			Assert.True(g.Until(() => !HallPanelController_Phone.hallpanelcontroller.hallClass.isshowTip)); // the refusal's tip has run its time in the hall
			Assert.Equal("2_Hall", g.Scene);
		}
	}

	[Fact]
	public void ServerGoingAwayShowsTheDisconnectTipAndSureGoesToTheLogin()
	{
		using (var g = Hall())
		{
			// Stopping the server shows the disconnect tip, and that tip's button returns to the
			// login scene.
			g.Server.Stop();
			Assert.Equal("您已断线，请重新登录", Tip(g));
			g.Do("click Btn_TipsSure");
			Assert.True(g.Until(() => g.Scene == "1_Login"));
		}
	}
}
