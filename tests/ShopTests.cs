/*
 * Exercises the hall's shop against the in-process server: the catalogs on each page, buying props
 * with points, and buying coins or VIP through the pay choice panel. Shop creates the account with
 * a chosen balance and can adjust the server first. It then logs in and opens the shop on its
 * coins page. A paid answer needs both steps in order: the test marks the order paid with
 * PayOrder, then calls Launcher.AnswerPay(true). Tip waits up to 5 for an exact tip text, and
 * Texts reads the labels of one name under a page's grid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The shop and pay (issue 7): the shop's pages, buying a prop with points, buying coins or VIP through the pay choice
// (billing answers unpaid; a paid answer only from the test's own call), and the same shop in a game scene.
[Collection("Engine")]
public class ShopTests
{
	// Logs in and opens the hall's shop (the coins page).
	static Game Shop(out GameServer.Account a, long points = 100000, System.Action<GameServer.Server> setup = null)
	{
		var g = new Game(setup);
		a = g.Account("bob", "123456", points);
		g.LoginToHall("bob");
		g.Do("click Btn_Mall");
		// Checked with no wait, so the coins page must be up as soon as the click is handled.
		Game.Assert(g.Active("Props0"), "the shop opens on the coins page");
		return g;
	}
	static bool Tip(Game g, string text) { return g.Until(() => g.Text("TipsPanel/Label_Tips") == text, 5); }
	static string[] Texts(Game g, string page, string label)
	{
		// The result is compared with Assert.Equal, so the labels must come in the same order as
		// the server's lists.
		return g.Find(page + "/Grid").GetComponentsInChildren<UILabel>().Where(l => l.name == label).Select(l => l.text).ToArray();
	}

	[Fact]
	public void ThePagesListWhatTheServerSentAndMyPropsShowsTheCounts()
	{
		GameServer.Account a;
		using (var g = Shop(out a))
		{
			// A coin pack is named by its third field plus the points suffix.
			Assert.Equal(g.Server.CoinPacks.Select(c => c[2] + "点数"), Texts(g, "Props0", "Label_Name"));
			g.Do("click Toggle_GameVIP");
			Assert.True(g.Active("Props1") && !g.Active("Props0"));
			Assert.Equal(g.Server.VipPlans.Select(v => v[1]), Texts(g, "Props1", "Label_Name"));
			g.Do("click Toggle_GameProps");
			Assert.Equal(new[] { "大喇叭", "幸运卡" }, Texts(g, "Props2", "Label_Name"));
			Assert.Equal("价格：1000点   VIP价格:800点", Texts(g, "Props2", "Label_Prices")[0]);
			g.Do("click Toggle_MyProps");
			Assert.Equal("0", g.Text("Props3/Label_LoudSpeakerAmount"));
		}
	}

	[Fact]
	public void BuyingAPropSpendsThePointsAndTheCountGrows()
	{
		GameServer.Account a;
		using (var g = Shop(out a))
		{
			g.Do("click Toggle_GameProps");
			// After three minus clicks the count reads 1. Two adds then make 3, the Account value
			// the 152 request carries.
			for (int i = 0; i < 3; i++) g.Do("click Btn_MinusPropsAccount");
			Assert.Equal("1", g.Text("Label_PropsAccount"));
			g.Do("click Btn_AddPropsAccount");
			g.Do("click Btn_AddPropsAccount");
			Assert.Equal("3", g.Text("Label_PropsAccount"));
			g.Do("click Btn_BuyProps_Score");
			Assert.True(Tip(g, "购买成功！"));
			Assert.Equal("{\"PropsID\":\"1\",\"Account\":\"3\"}", g.Server.Requests.Last(r => r.MainID == 152).Payload);
			// 3 x 800 = 2400, so 100000 falls to 97600 in both the shop and the hall label.
			Assert.True(g.Until(() => g.Text("Label_Props_TotalScore") == "97600" && g.Text("Label_UserScore") == "97600"), "3 at the VIP price of 800");
			g.Do("click Toggle_MyProps");
			Assert.Equal("3", g.Text("Props3/Label_LoudSpeakerAmount"));
		}
	}

	[Fact]
	public void WithTooFewPointsTheBuyIsRefusedAndNothingChanges()
	{
		GameServer.Account a;
		using (var g = Shop(out a, 1000))
		{
			g.Do("click Toggle_GameProps");
			// #2 is the second buy button, prop 2. 1000 points do not cover it, so the balance,
			// the prop count and the label stay as they were.
			g.Do("click Btn_BuyProps_Score#2");
			Assert.True(Tip(g, "点数不足！"));
			Assert.Equal(1000, a.Points);
			Assert.Equal(0, a.Prop(2));
			Assert.Equal("1000", g.Text("Label_Props_TotalScore"));
		}
	}

	[Fact]
	public void CoinsGoThroughThePayChoiceOfThePayWayAndTheUnpaidAnswerShowsTheFailure()
	{
		GameServer.Account a;
		// PayWay 0x00000205: layout 5 shows slots 0 and 2; slot 0 takes button setting 2, slot 2 setting 0.
		using (var g = Shop(out a, setup: s => s.PayWay = 0x00000205))
		{
			// On the coins page the buy button opens the pay choice instead of spending points.
			g.Do("click Btn_BuyProps_Score#2");
			Assert.True(g.Active("PayChoicePanel") && !g.Active("Btn_PayClick1"));
			Assert.Equal("银联", g.Text("Btn_PayClick0/PayLabel"));
			Assert.Equal("支付宝", g.Text("Btn_PayClick2/PayLabel"));
			g.Do("click Btn_PayClick2");
			Assert.True(Tip(g, "订单支付失败！"));
			var order = g.Server.Orders.Values.Single();
			// One unpaid order for bob is recorded. Its id is kept in str_substring, which the
			// next test hands to PayOrder.
			Assert.True(order.Product == "12" && order.Channel == "3" && order.Account == a && !order.Paid);
			Assert.Equal(order.Id, GlobalPanel.str_substring);
			// VIP: the chosen plan; closing the pay choice clears the choice.
			g.Do("click Btn_TipsSure");
			// The VIP plan chosen by the third button is remembered until the pay choice is
			// closed.
			g.Do("click Toggle_GameVIP");
			g.Do("click Btn_BuyVIP#3");
			Assert.Equal("3", GlobalClass.TaskClass.str_VIPID);
			g.Do("click Btn_ClosePayChoicePanel");
			Assert.False(g.Active("PayChoicePanel") || GlobalClass.GameClass.isBuyVip);
		}
	}

	[Fact]
	public void APaidAnswerShowsTheSuccessAndRefreshesTheBalance()
	{
		GameServer.Account a;
		using (var g = Shop(out a))
		{
			g.Do("click Btn_BuyProps_Score");
			g.Do("click Btn_PayClick0");
			Assert.True(Tip(g, "订单支付失败！"));
			g.Do("click Btn_TipsSure");
			// PayOrder marks the order paid and returns true. Asked again at the end it returns
			// false, so an order is paid only once.
			Assert.True(g.Server.PayOrder(GlobalPanel.str_substring));
			Launcher.AnswerPay(true);
			Assert.True(Tip(g, "订单支付成功！\r\n稍后到账！"));
			Assert.Contains(g.Server.Requests, r => r.MainID == 189);
			// The balance is asked again (189), and the hall label reaches 160000.
			Assert.True(g.Until(() => g.Text("Label_UserScore") == "160000"));
			Assert.False(g.Server.PayOrder(GlobalPanel.str_substring));
		}
	}

	[Fact]
	public void InTheJewelGameTheShopButtonOpensTheSameShopAndTheTipsShowThere()
	{
		GameServer.Account a;
		using (var g = new Game())
		{
			a = g.Account("bob");
			a.Newbie = false;
			g.LoginToHall("bob");
			g.Do("click Btn_Start");
			Assert.True(g.Until(() => g.Scene == "3_BSFB" && g.Text("GamePanel/Label_TotalScore") == "100000"));
			g.Do("click Btn_PropsGame");
			Assert.True(g.Active("PropsPanel") && g.Active("Props0"));
			Assert.Equal("100000", g.Text("Label_Props_TotalScore"));
			g.Do("click Toggle_GameProps");
			g.Do("click Btn_BuyProps_Score");
			Assert.True(Tip(g, "购买成功！"));
			// The prop is bought at 800, so the game label reads 100000 - 800 = 99200.
			Assert.True(g.Until(() => g.Text("GamePanel/Label_TotalScore") == "99200"));
			g.Do("click Toggle_GameScore");
			g.Do("click Btn_BuyProps_Score");
			g.Do("click Btn_PayClick0");
			Assert.True(Tip(g, "订单支付失败！"));
			// A failed pay leaves the player in the game scene.
			Assert.Equal("3_BSFB", g.Scene);
		}
	}
}
