// Stand-in for the game server's shop messages (150 the prop and coin-pack lists, 152 buy a prop with points; the prop
// counts 151 are the jewel area's) and the web service's pay orders (SendPayAndroid, Sendpay). PayOrder stands in for the
// billing service's notice that an order was paid: only a test calls it (the billing stand-in answers unpaid).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>A pay order: a coin pack (Points) or a VIP plan (VipDays) for an account, at its price in money.</summary>
	public class Order
	{
		public string Id, Product, Money, Channel;
		public Account Account;
		public long Points;
		public int VipDays;
		public bool Paid;
	}

	public partial class Server
	{
		/// <summary>Props on sale: id (below 100 shown), price in points, type, name, VIP price in points.</summary>
		public List<string[]> ShopProps = new List<string[]> { new[] { "1", "1000", "1", "大喇叭", "800" }, new[] { "2", "2000", "1", "幸运卡", "1600" } };
		/// <summary>Coin packs: id, price in money, points, type. Pay products share one id space with the VIP plans (VipPlans).</summary>
		public List<string[]> CoinPacks = new List<string[]> { new[] { "11", "6", "60000", "1" }, new[] { "12", "30", "300000", "1" },
			new[] { "13", "68", "680000", "1" }, new[] { "14", "128", "1280000", "1" } };
		public readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();

		void RegisterShop()
		{
			OnUser(150, (s, a, p) => s.Reply(150, string.Join(";", ShopProps.Select(x => string.Join(",", x))), string.Join(";", CoinPacks.Select(x => string.Join(",", x)))));
			// 152: PropsID, Account (count) -> id, count, code (0 bought, 1 no such prop or count, 2 too few points).
			OnUser(152, (s, a, p) =>
			{
				string id = Arg(p, "PropsID");
				int n; int.TryParse(Arg(p, "Account"), out n);
				var x = ShopProps.FirstOrDefault(v => v[0] == id);
				long cost = x == null || n < 1 ? -1 : n * long.Parse(x[IsVip(a) ? 4 : 1]);
				int code = cost < 0 ? 1 : a.Points < cost ? 2 : 0;
				if (code == 0) { a.Points -= cost; a.AddProp(int.Parse(id), n); }
				s.Reply(152, id ?? "0", n, code);
			});
			// 189: the client's notice after its billing answered paid; the points or VIP days come with the billing service's own notice (PayOrder).
			OnUser(189, (s, a, p) => Log(a.Name + " reports a paid order"));
			OnWeb("SendPayAndroid", NewOrder);
			OnWeb("Sendpay", NewOrder);
		}

		/// <summary>payId (coin pack or VIP plan), userId, account[, channel] -> the new order's id (plain text), or "" when the product or the player is unknown.</summary>
		string NewOrder(Dictionary<string, string> q)
		{
			Account a = FindById(int.TryParse(Get(q, "userId"), out int uid) ? uid : 0);
			string pid = Get(q, "payId");
			string[] coins = CoinPacks.FirstOrDefault(v => v[0] == pid), vip = VipPlans.FirstOrDefault(v => v[0] == pid);
			if (a == null || !string.Equals(a.Name, Get(q, "account"), System.StringComparison.OrdinalIgnoreCase) || coins == null && vip == null) { Log("no order: " + pid); return ""; }
			var o = new Order { Id = "NO" + Now().ToString("yyyyMMddHHmmss") + (Orders.Count + 1).ToString("D4"), Product = pid, Account = a, Channel = Get(q, "channel") ?? "" };
			if (coins != null) { o.Money = coins[1]; o.Points = long.Parse(coins[2]); }
			else { o.Money = vip[2]; o.VipDays = int.Parse(vip[3]); }
			Orders[o.Id] = o;
			return o.Id;
		}

		/// <summary>The billing service's notice that an order was paid: the account gets the coin pack's points or the plan's VIP days once.</summary>
		public bool PayOrder(string id)
		{
			lock (Sync)
			{
				Order o;
				if (!Orders.TryGetValue(id ?? "", out o) || o.Paid) return false;
				o.Paid = true;
				o.Account.Points += o.Points;
				if (o.VipDays > 0) AddVipDays(o.Account, o.VipDays);
				return true;
			}
		}
	}
}
