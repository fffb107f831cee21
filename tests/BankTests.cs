using System.Linq;
using Xunit;

// The bank (issue "Bank"): opened from the hall (deposit page) and from a game (withdraw page only), deposit, withdraw
// with the bank password, the lock after five wrong passwords, the password change, remember password and help, close.
[Collection("Engine")]
public class BankTests : System.IDisposable
{
	// Each Game is a new run: no bank window (its panels listen to the bank's messages) or remembered password outlives it.
	public BankTests() { Dispose(); }
	/// <summary>
	/// The constructor calls this as well, so a test starts without a remembered password left by
	/// the remember-password test and without bank windows from an earlier test.
	/// </summary>
	public void Dispose() { UIMgr.GetInstance().DestroyAllWindow(); GlobalClass.Bank.BankCode = null; }

	/// <summary>
	/// Labels are read by full panel path because both pages have children with the same names,
	/// such as UsedPoints/Label.
	/// </summary>
	const string Dep = "Panel_BankDeposit/", Draw = "Panel_BankDrawMoney/";

	static Game Hall(long points = 1234567, long bank = 7654321)
	{
		var g = new Game();
		g.Account("bob", "123456", points).BankPoints = bank;
		g.LoginToHall("bob");
		g.Do("click Btn_FeedBackHall");
		// The bank counts as shown once the deposit page's wallet label holds any text.
		Game.Assert(g.Until(() => g.Text(Dep + "UsedPoints/Label") != ""), "the bank shows");
		return g;
	}

	static Game Withdraw(long points = 1000, long bank = 50000)
	{
		var g = Hall(points, bank);
		g.Do("click DrawToggle");
		// HelpTips shows the first time a user opens the bank (see the last test), so it is
		// clicked away before the page is used.
		g.Do("click HelpTips");
		return g;
	}

	// Clicks OK on the page, then OK on the confirm dialog.
	static void Confirm(Game g, string page) { g.Do("click " + page + "OKBtn"); g.Do("click Btn_OK"); }
	/// <summary>
	/// This returns false if the text never appears in time, so callers wrap it in Assert.True.
	/// </summary>
	static bool Dialog(Game g, string text) { return g.Until(() => g.Text("Panel_DialogBox/Label_Content") == text); }

	[Fact]
	public void OpenFromTheHallShowsTheDepositPageWithBothBalances()
	{
		using (var g = Hall())
		{
			Assert.Equal("1,234,567", g.Text(Dep + "UsedPoints/Label"));
			Assert.Equal("7,654,321", g.Text(Dep + "ProtectPoints/Label"));
			Assert.Contains(g.Server.Requests, r => r.MainID == 2001 && r.Payload.Contains("100001"));
		}
	}

	static Game Stone()
	{
		var g = new Game();
		g.Account("bob", "123456", 1234567).BankPoints = 7654321;
		g.LoginToHall("bob");
		// This keeps the list reference from before the scene change. A different reference later
		// means 5_Stone's own start has received its list, and only then is the bank button
		// clicked.
		var list = GlobalClass.StoneClass.str_listData;
		g.Do("click Btn_Stone");
		Game.Assert(g.Until(() => g.Scene == "5_Stone"), "5_Stone loads");
		Game.Assert(g.Until(() => GlobalClass.StoneClass.str_listData != list), "the arena's start is done (the list it asks for has come)");
		g.Do("click Btn_MyBank");
		// The withdraw page is ready once its bank label shows bob's 7,654,321.
		Game.Assert(g.Until(() => g.Text(Draw + "ProtectPoints/Label") == "7,654,321"), "the withdraw page shows the bank's points");
		return g;
	}

	[Fact]
	public void OpenFromAGameShowsTheWithdrawPageOnly()
	{
		using (var g = Stone())
		{
			Assert.Equal("1,234,567", g.Text(Draw + "UsedPoints/Label"));
			Assert.False(g.Active("DepositToggle"));
			Assert.False(g.Active("Panel_BankDeposit"));
		}
	}

	[Fact]
	public void CloseReturnsToTheSceneItWasOpenedFrom()
	{
		using (var g = Stone())
		{
			g.Do("click HelpTips");
			g.Do("click " + Draw + "CloseBtn");
			g.Until(() => !g.Active("Panel_BankDrawMoney")); // gone after a frame, at whose end a scene load the close asked for is done
			Assert.Equal("5_Stone", g.Scene);
			Assert.False(g.Active("Panel_BankDrawMoney"));
			// The arena's own bank button being active again shows that 5_Stone is back in use and
			// not just loaded.
			Assert.True(g.Active("Btn_MyBank"));
		}
	}

	[Fact]
	public void EntryRefusedWith1001ClosesTheBankOnYes()
	{
		// Every 2001 request is answered with a refusal whose reasonType is 1001, so the bank
		// cannot open.
		using (var g = new Game(s => s.Override(2001, (c, p) => c.Send(2001, "{\"code\":2001,\"ret\":\"0\",\"info\":{\"reasonType\":\"1001\"}}"))))
		{
			g.Account("bob");
			g.LoginToHall("bob");
			var list = GlobalClass.StoneClass.str_listData;
			g.Do("click Btn_Stone");
			Assert.True(g.Until(() => g.Scene == "5_Stone"));
			Assert.True(g.Until(() => GlobalClass.StoneClass.str_listData != list)); // the arena's start is done (the list it asks for has come)
			g.Do("click Btn_MyBank");
			Assert.True(Dialog(g, "链接失败，请稍后重试") && g.Until(() => g.Active("Btn_Yes"), 3));
			g.Do("click Btn_Yes");
			Assert.True(g.Until(() => !g.Active("Panel_BankDrawMoney")));
		}
	}

	[Fact]
	public void DepositCapsTheAmountAtTheWalletAndMovesThePoints()
	{
		// The wallet is 12,000 and the bank holds 500, so the numbers below follow from these two.
		using (var g = Hall(12000, 500))
		{
			g.Do("click " + Dep + "OKBtn");
			Assert.True(Dialog(g, "取入点数不能为空"));
			g.Do("click " + Dep + "Input");
			g.Do("click KeyBoard/5");
			// Key 5 and then key 10 ask for more than the 12,000 wallet, so the keypad field shows
			// the wallet as its cap.
			g.Do("click KeyBoard/10");
			Assert.Equal("12,000", g.Find("Panel_BankInputNum/Input").GetComponent<UIInput>().value);
			// Key 12 accepts the keypad and copies its value onto the page's amount label.
			g.Do("click KeyBoard/12");
			Assert.Equal("12,000", g.Text(Dep + "PassWord/Label"));
			g.Do("click " + Dep + "Input");
			g.Do("click Panel_BankInputNum/CloseBtn");
			// After the keypad is closed without a value, AllMoneyBtn fills in the whole wallet as
			// well.
			g.Do("click " + Dep + "AllMoneyBtn");
			Assert.Equal("12,000", g.Text(Dep + "PassWord/Label"));
			Confirm(g, Dep);
			Assert.True(Dialog(g, "存入成功！"));
			Assert.Equal("0", g.Text(Dep + "UsedPoints/Label"));
			// Worked numbers: the wallet drops from 12,000 to 0, and the bank goes from 500 to
			// 12,500.
			Assert.Equal("12,500", g.Text(Dep + "ProtectPoints/Label"));
			Assert.Equal(12500, g.Server.Accounts["bob"].BankPoints);
			// Only requests from the first 2003 onward count, so a 113 sent before the deposit
			// does not satisfy the wait.
			Assert.True(g.Until(() => g.Server.Requests.SkipWhile(r => r.MainID != 2003).Any(r => r.MainID == 113)));
		}
	}

	[Fact]
	public void WithdrawCapsTheAmountAtTheBankAndNeedsTheBankPassword()
	{
		using (var g = Withdraw())
		{
			g.Do("click InputPoints");
			g.Do("click KeyBoard/9");
			g.Do("click KeyBoard/10");
			// The defaults are a 1,000 wallet and a 50,000 bank. Key 9, key 10 and key 12 ask for
			// more than the bank holds, so the amount is capped at 50,000.
			g.Do("click KeyBoard/12");
			Assert.Equal("50,000", g.Text("InputPoints/Num"));
			g.Do("set InputPassWord 654321");
			Confirm(g, Draw);
			Assert.True(Dialog(g, "安全口令错误，一天之内错误5次之后，当天将不可再取出任何点数，请谨慎操作！"));
			// A refused password leaves the bank balance untouched.
			Assert.Equal(50000, g.Server.Accounts["bob"].BankPoints);
			g.Do("click Btn_Yes");
			// The account was made with 123456, and the withdrawal accepts it.
			g.Do("set InputPassWord 123456");
			Confirm(g, Draw);
			Assert.True(Dialog(g, "取出成功！"));
			// Worked numbers: the wallet goes from 1,000 to 51,000, and the bank goes from 50,000
			// to 0.
			Assert.Equal("51,000", g.Text(Draw + "UsedPoints/Label"));
			Assert.Equal("0", g.Text(Draw + "ProtectPoints/Label"));
		}
	}

	[Fact]
	public void FiveWrongPasswordsLockTheBank()
	{
		using (var g = Withdraw())
		{
			g.Do("click " + Draw + "AllMoneyBtn");
			g.Do("set InputPassWord 000000");
			// Each pass confirms with the wrong password and waits for either the error dialog or
			// the lock label. Clicking Btn_Yes when no dialog is up is harmless to the count.
			for (int i = 0; i < 5; i++) { Confirm(g, Draw); g.Until(() => g.Active("Btn_Yes") || g.Active("Label_PassError")); g.Do("click Btn_Yes"); }
			Assert.True(g.Active(Draw + "Label_PassError"));
			Assert.False(g.Active(Draw + "BottomInfo"));
			GlobalClass.Bank.bLock = false; // the refusal (1009) sets it again
			g.Do("set InputPassWord 123456");
			Confirm(g, Draw);
			// This checks for six 2004 requests: the five wrong tries plus this one. The client
			// still sends once the flag is cleared, and the server refuses it.
			Assert.True(g.Until(() => g.Server.Requests.Count(r => r.MainID == 2004) == 6));
			Assert.True(g.Until(() => GlobalClass.Bank.bLock)); // the client has the server's answer to the sixth
			// Even the right password moves nothing once the bank is locked.
			Assert.Equal(50000, g.Server.Accounts["bob"].BankPoints);
			Assert.True(g.Active(Draw + "Label_PassError"));
		}
	}

	[Fact]
	public void ChangePasswordRefusesBadInputWithItsTip()
	{
		using (var g = Withdraw())
		{
			g.Do("click ModifyPassWordBtn");
			// Each case holds the old password, the new password, its repeat, and the tip expected
			// on the modify panel.
			foreach (var c in new[] { new[] { "", "abcdef", "abcdef", "原始密码不能为空" }, new[] { "123456", "abcdef", "abcdeg", "两次输入的新口令不一致" },
				new[] { "123456", "abc", "abc", "新密码格式不正确" }, new[] { "123456", "abc def", "abc def", "新密码格式不正确" } })
			{
				g.Do("set InputOld " + c[0]); g.Do("set InputNew " + c[1]); g.Do("set InputNew2 " + c[2]);
				g.Do("click Panel_BankModifyCode/OKBtn");
				Assert.Equal(c[3], g.Text("Panel_BankModifyCode/Tips/Label"));
			}
			// No bad case reaches the server.
			Assert.DoesNotContain(g.Server.Requests, r => r.MainID == 2002);
		}
	}

	[Fact]
	public void ChangePasswordTakesTheNewOneAndDropsTheOld()
	{
		using (var g = Withdraw())
		{
			g.Do("click ModifyPassWordBtn");
			// A new password that contains symbols is accepted.
			g.Do("set InputOld 123456"); g.Do("set InputNew new_pw*1"); g.Do("set InputNew2 new_pw*1");
			g.Do("click Panel_BankModifyCode/OKBtn");
			Assert.True(Dialog(g, "密码修改成功!"));
			g.Do("click Panel_BankModifyCode/CloseBtn");
			g.Do("click " + Draw + "AllMoneyBtn");
			g.Do("set InputPassWord 123456");
			Confirm(g, Draw);
			// The old password now brings up the error dialog, whose Btn_Yes closes it.
			Assert.True(g.Until(() => g.Active("Btn_Yes")));
			g.Do("click Btn_Yes");
			g.Do("set InputPassWord new_pw*1");
			Confirm(g, Draw);
			Assert.True(Dialog(g, "取出成功！"));
		}
	}

	[Fact]
	public void RememberedPasswordFillsTheFieldAndTheHelpOpensOncePerUser()
	{
		using (var g = Stone())
		{
			Assert.True(g.Active("HelpTips"));
			g.Do("click HelpTips");
			g.Do("set InputPassWord 123456");
			// The remember checkbox is set before closing, so the next opening fills the field.
			g.Do("set Checkbox_Rember true");
			g.Do("click " + Draw + "CloseBtn");
			g.Do("click Btn_MyBank");
			Assert.True(g.Until(() => g.Find("InputPassWord")?.GetComponent<UIInput>().value == "123456"));
			// Help opens only once for this user, so it stays hidden on the second opening.
			Assert.False(g.Active("HelpTips"));
		}
	}
}
