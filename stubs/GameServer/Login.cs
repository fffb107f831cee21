// Stand-in for the game server's boot and login messages (10009, 91, 90, 10002, 10001) and the web service's
// server list, registration and guest sign-up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;

namespace GameServer
{
	public partial class Server
	{
		// The config of the 91 reply (ServerMsg.Login_91).
		public bool IsRelease, IsDebug;
		public int UpdateType = 1, LoginWay = 3, ButtonType = 0x020100, PayWay = 0x02010003, QuitGameType, SDKType;
		public string UpdateContent = "发现新版本，请更新后进入游戏。", UpdateURL = "http://127.0.0.1/update", ServiceQQ = "客服QQ：10000";
		/// <summary>Points and VIP days a new account starts with.</summary>
		public long NewAccountPoints = 10000;
		public int NewAccountVipDays = 7;
		/// <summary>The 90 reply's binding field: 1 offers phone binding, 0 hides it.</summary>
		public int OpenBinding = 1;
		/// <summary>A second login of an account tells the older connection (10002) and lets the new one in; false refuses it (code 5).</summary>
		public bool KickOnRelogin = true;
		/// <summary>A logged-in player is in a running game it must come back to (the dice area adds its check); the 90 reply then asks to reconnect.</summary>
		public readonly List<Func<Account, bool>> ReconnectChecks = new List<Func<Account, bool>>();

		void RegisterLogin()
		{
			Connected += s => s.Send(10009, "10009%0%" + s.Id);
			On(91, (s, p) =>
			{
				var j = new JsonData();
				j["IsRelease"] = IsRelease; j["UpdateType"] = UpdateType; j["UpdateContent"] = UpdateContent; j["UpdateURL"] = UpdateURL;
				j["ServiceQQ"] = ServiceQQ; j["IsDebug"] = IsDebug; j["LoginWay"] = LoginWay; j["ButtonType"] = ButtonType;
				j["PayWay"] = PayWay; j["QuitGameType"] = QuitGameType; j["SDKType"] = SDKType;
				s.Send(91, j.ToJson());
			});
			On(90, Login);
			OnUser(10001, (s, a, p) => { Log(a.Name + " quit"); a.Session = null; s.Account = null; });
			OnWeb("GetData_ServerIp", q => WebAes(200, "127.0.0.1:" + TcpPort, "", ""));
			OnWeb("UserReg", UserReg);
			// Platform sign-in checks: this sign-in stand-in refuses them.
			OnWeb("ThirdLogin", q => "{\"Code\":\"401\",\"Msg\":\"平台登录验证失败\",\"UserName\":\"\",\"Ts\":\"\",\"Data\":\"\"}");
			OnWeb("LoginHeGame", q => "{\"Code\":\"401\",\"Message\":\"平台登录验证失败\"}");
			OnWeb("AnonymousLogin", q =>
			{
				string sign = Get(q, "machinesign");
				if (string.IsNullOrEmpty(sign)) return "1|缺少机器码，无法获取游客账号";
				var a = Accounts.Values.FirstOrDefault(x => x.Guest && x.MachineSign == sign);
				if (a == null)
				{
					string name; int n = 0;
					do name = "guest" + Rng.Next(100000, 999999); while (Accounts.ContainsKey(name) && ++n < 100);
					a = NewAccount(name, sign, "游客" + name.Substring(5));
					a.Guest = true; a.MachineSign = sign;
				}
				return "0|" + a.Name;
			});
		}

		/// <summary>90: {account, password (MD5), mac, ptid, deviceID, token} -> "90%0%code" or, on success, "90%0%0%id%nickname%guest%newbie(0 = newbie)%binding%vip%reconnect".</summary>
		void Login(Session s, string p)
		{
			string name = Arg(p, "account"), pwd = Arg(p, "password");
			if (name == null || pwd == null) { s.Send(90, "90%0%8"); return; }
			Account a;
			if (!Accounts.TryGetValue(name, out a)) { s.Send(90, "90%0%4"); return; }
			if (!string.Equals(a.PasswordHash, pwd, StringComparison.OrdinalIgnoreCase)) { s.Send(90, "90%0%2"); return; }
			if (a.Disabled) { s.Send(90, "90%0%3"); return; }
			var old = a.Session;
			if (old != null && old != s)
			{
				if (!KickOnRelogin) { s.Send(90, "90%0%5"); return; }
				old.Send(10002, "10002%" + a.Id + "%1");
				old.Account = null;
			}
			if (s.Account != null && s.Account != a) s.Account.Session = null;
			s.Account = a; a.Session = s;
			bool back = ReconnectChecks.Any(c => c(a));
			s.Reply(90, 0, a.Id, a.Nickname, a.Guest ? 1 : 0, a.Newbie ? 0 : 1, OpenBinding, IsVip(a) ? 1 : 0, back ? 1 : 0);
		}

		/// <summary>UserReg(account, nickname, password = the MD5 the login sends, UniqueSerial) -> JSON {Code, Msg, Value, Data}: Code 200 registered (Value the account, Data its id), else refused with the reason in Msg.</summary>
		string UserReg(Dictionary<string, string> q)
		{
			string name = Get(q, "account"), nick = Get(q, "nickname"), pwd = Get(q, "password");
			string why = CheckNewAccount(name, pwd, nick);
			var j = new JsonData();
			if (why == null)
			{
				var a = NewAccount(name, pwd.ToLowerInvariant(), nick);
				j["Code"] = 200; j["Msg"] = "注册成功！"; j["Value"] = a.Name; j["Data"] = a.Id.ToString();
			}
			else { j["Code"] = 1; j["Msg"] = why; j["Value"] = name ?? ""; j["Data"] = ""; }
			return j.ToJson();
		}

		/// <summary>Null if an account of these fields may be made, else the reason.</summary>
		public string CheckNewAccount(string name, string pwd, string nick, Account except = null)
		{
			switch (NewAccountCode(name, pwd, nick, except))
			{
				case 0: return null;
				case 2: return "账号已存在";
				case 3: return "昵称已存在";
				case 4: return "账号长度须为4到16位";
				case 5: return "密码长度须为6到32位";
				case 6: return "昵称长度须为2到12位";
				case 7: return "账号/密码/昵称不能为空";
				default: return "账号只能由字母、数字和下划线组成，昵称不能带有特殊符号";
			}
		}
		/// <summary>The codes of the guest upgrade reply (181): 0 valid, 2 account taken, 3 nickname taken, 4/5/6 lengths, 7 empty, 9 special characters.</summary>
		public int NewAccountCode(string name, string pwd, string nick, Account except = null)
		{
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(nick)) return 7;
			if (!Regex.IsMatch(name, "^[A-Za-z0-9_]+$") || Regex.IsMatch(nick, @"[%#|,;:\s""'\\<>]")) return 9;
			if (name.Length < 4 || name.Length > 16) return 4;
			if (pwd.Length < 6 || pwd.Length > 32) return 5;
			if (nick.Length < 2 || nick.Length > 12) return 6;
			if (Accounts.ContainsKey(name) && Accounts[name] != except) return 2;
			if (Accounts.Values.Any(a => a != except && a.Nickname == nick)) return 3;
			return 0;
		}

		static string Get(Dictionary<string, string> q, string key) { string v; return q.TryGetValue(key, out v) ? v : null; }

		/// <summary>The web reply SocketWork decodes: Base64 of AES-128-ECB-PKCS7 (key "WEB_AES_KEY_16CH", as src/AES.cs) of JSON {Code, Msg, Value, Data}.</summary>
		static string WebAes(int code, string msg, string value, string data)
		{
			var j = new JsonData();
			j["Code"] = code; j["Msg"] = msg; j["Value"] = value; j["Data"] = data;
			var aes = new RijndaelManaged { Key = Encoding.UTF8.GetBytes("WEB_AES_KEY_16CH"), Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 };
			var plain = Encoding.UTF8.GetBytes(j.ToJson());
			return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
		}
	}
}
