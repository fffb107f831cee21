/*
 * Exercises the login scene through typed clicks and field values against the in-process server,
 * asserting on the tips panel, scene changes, saved preferences and the server's accounts and
 * requests. Server options such as LoginWay, ButtonType and OpenBinding are set in the Game setup
 * before the server starts, and they decide which buttons the scene builds. Tips are matched by
 * exact text while the panel is active.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The login scene (issue "Login scene"): the buttons the config chose, account login and "remember", register,
// guest login, the refused platform login, a second login of the same account elsewhere.
[Collection("Engine")]
public class LoginTests
{
	/// <summary>
	/// Waits up to the default 15 s for the panel to be active with exactly this text, so an older
	/// tip with other text does not count.
	/// </summary>
	static bool Tip(Game g, string text) { return g.Until(() => TipsPanel.TipsUI.TipsPanel.activeInHierarchy && TipsPanel.TipsUI.Label_Tips.text == text); }

	[Fact]
	public void ButtonsFollowTheConfigAndOpenTheirPanels()
	{
		// These settings leave Btn_Click1 hidden and put Icon_3002 on Btn_Click2, as the asserts
		// below check.
		using (var g = new Game(s => { s.LoginWay = 5; s.ButtonType = 0x030100; }))
		{
			Assert.False(g.Active("Btn_Click1"));
			Assert.Equal("账号登录", g.Text("Btn_Click0/Label"));
			Assert.Equal("Icon_3002", g.Find("Btn_Click2/Icon").GetComponent<UISprite>().spriteName);
			g.Do("click Btn_Click0");
			Assert.True(g.Active("LoginPanel") && !g.Active("ThirdLoginPanel"));
		}
	}

	[Fact]
	public void AccountLoginRemembersTheAccountForTheNextStart()
	{
		// This file outlives the first Game's Dispose, which deletes its own prefs file, so the
		// second Game can start from the saved prefs.
		string keep = Path.GetTempFileName();
		using (var g = new Game())
		{
			g.Account("bob");
			g.Do("click Btn_Click0");
			g.Do("set Input_Account bob");
			g.Do("set Input_Password 654321");
			g.Do("click Btn_Login");
			Assert.True(Tip(g, "账号或密码错误..."));
			g.Do("set Input_Password 123456");
			// With Toggle_Account on, both the account and the password are saved and come back at
			// the next start.
			g.Do("click Toggle_Account");
			g.Do("click Btn_Login");
			Assert.True(g.Until(() => g.Scene == "2_Hall"));
			Assert.Equal("bob", PlayerPrefs.GetString("account"));
			// Copied inside the using block because Dispose deletes g.Prefs.
			File.Copy(g.Prefs, keep, true);
		}
		using (var g = new Game(prefs: keep))
		{
			g.Do("click Btn_Click0");
			Assert.Equal("bob", LoginPanel.LoginUI.Input_Account.value);
			Assert.Equal("123456", LoginPanel.LoginUI.Input_Password.value);
			Assert.True(LoginPanel.LoginUI.Toggle_Account.value);
		}
	}

	// The notice shown before has its timer stopped, so it does not hide the next one early.
	[Fact]
	public void ASecondNoticeKeepsItsOwnTime()
	{
		using (var g = new Game())
		{
			g.Account("bob");
			g.Do("click Btn_Click0");
			g.Do("set Input_Account bob");
			g.Do("set Input_Password 654321");
			g.Do("click Btn_Login");
			Assert.True(Tip(g, "账号或密码错误..."));
			float first = Time.time;
			// Waiting one second on the game clock means the first notice's timer would run out
			// partway through the second notice.
			Assert.True(g.Until(() => Time.time >= first + 1));
			g.Do("click Btn_Login");
			Assert.True(Tip(g, "账号或密码错误..."));
			float second = Time.time;
			Assert.True(g.Until(() => !TipsPanel.TipsUI.TipsPanel.activeInHierarchy));
			// It hides when its own 2 s are up (ServerMsg shows it for 2 s), not when the first one's would have, about a second after it showed.
			Assert.InRange(Time.time - second, 1.99f, 2.5f);
		}
	}

	[Fact]
	public void EmptyFieldsMismatchAndPrivacyShowTheirTips()
	{
		using (var g = new Game())
		{
			g.Do("click Btn_Click0");
			g.Do("click Btn_Login");
			Assert.True(Tip(g, "账号或密码不能为空"));
			g.Do("click Btn_Register");
			// Each step is "fields|tip": the ';'-separated fields are set, each must return an
			// empty result, and the completion click must show the tip; the first step sets
			// nothing at all.
			foreach (var step in new[] { "|账号不能为空", "RegisterPanel/Input_Account carol|昵称不能为空", "Input_Nickname Carol|登录密码不能为空",
				"Input_LoginPassword 123456|两次输入密码不同", "Input_ConfirmPassword 123456;Toggle_PrivacyPolicy false|您未同意隐私政策，\r\n无法注册！" })
			{
				string[] p = step.Split('|');
				foreach (string set in p[0].Split(';').Where(x => x != "")) Assert.Equal("", g.Do("set " + set));
				g.Do("click Btn_RegisterComplete");
				Assert.True(Tip(g, p[1]), p[1]);
			}
			// None of these refusals reached the server's registration path.
			Assert.DoesNotContain(g.Server.Requests, r => r.Path != null && r.Path.Contains("UserReg"));
		}
	}

	[Fact]
	public void RegisterRefusesATakenAccountThenRegistersAndLogsIn()
	{
		using (var g = new Game())
		{
			g.Account("carol");
			g.Do("click Btn_Click0");
			g.Do("click Btn_Register");
			g.Do("set RegisterPanel/Input_Account carol");
			g.Do("set Input_Nickname Carol");
			g.Do("set Input_LoginPassword 123456");
			g.Do("set Input_ConfirmPassword 123456");
			g.Do("click Btn_RegisterComplete");
			Assert.True(Tip(g, "账号已存在"));
			g.Do("set RegisterPanel/Input_Account dave");
			g.Do("click Btn_RegisterComplete");
			Assert.True(g.Until(() => g.Scene == "2_Hall", 20));
			// Registration sends the password's MD5, the same hash that login uses.
			Assert.Equal(GameServer.Server.Md5("123456"), g.Server.Accounts["dave"].PasswordHash);
			Assert.Equal("Carol", GlobalClass.UserInfo.str_UserNickname);
		}
	}

	[Fact]
	public void GuestLoginGetsThisDevicesAccount()
	{
		using (var g = new Game(device: "dev-guest"))
		{
			g.Do("click Btn_Click1");
			g.Do("click Btn_AnonymousCancel");
			Assert.False(g.Active("AnonymousTipsPanel"));
			g.Do("click Btn_Click1");
			g.Do("click Btn_AnonymousSure");
			Assert.True(g.Until(() => g.Scene == "2_Hall"));
			// Exactly one guest account is created, tied to the MD5 of the device id passed to
			// Game.
			var a = g.Server.Accounts.Values.Single(x => x.Guest);
			Assert.Equal(GameServer.Server.Md5("dev-guest"), a.MachineSign);
			Assert.Equal(a.Id.ToString(), GlobalClass.UserInfo.str_UserID);
			Assert.True(GlobalClass.UserInfo.isAnonymous);
		}
	}

	[Fact]
	public void PlatformLoginShowsTheRefusal()
	{
		using (var g = new Game(s => s.LoginWay = 7))
		{
			g.Do("click Btn_Click2");
			Assert.True(Tip(g, "平台登录被拒绝"));
			Assert.Equal("1_Login", g.Scene);
		}
	}

	[Fact]
	public void AnEmptyNicknameKeepsTheLoginFieldsInPlace()
	{
		using (var g = new Game(s => s.OpenBinding = 0))
		{
			// An account with an empty nickname; the hall then shows an empty account label.
			g.Server.NewAccount("erin", GameServer.Server.Md5("123456"), "");
			g.LoginToHall("erin");
			Assert.Equal("", g.Text("Label_UserAccount"));
			Assert.False(g.Active("Btn_Binding"));
		}
	}

	[Fact]
	public void SecondLoginElsewhereTellsTheFirst()
	{
		using (var g = new Game())
		{
			g.Account("bob");
			g.LoginToHall("bob");
			using (var p = new Peer(g.Server))
			{
				// A second login of the same account from the peer succeeds, and the client
				// already in the hall is told through its tips panel.
				Assert.StartsWith("90%", p.Login("bob"));
				Assert.True(g.Until(() => HallPanelController_Phone.TipsUI.TipsPanel.activeInHierarchy
					&& HallPanelController_Phone.TipsUI.Label_Tips.text.Contains("其他地方登录")));
			}
		}
	}
}
