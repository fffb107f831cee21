// Stand-in for the game server's bank: enter (2001), change the bank password (2002), deposit (2003), withdraw (2004),
// each answered as the bank panels read it: {"code":MainID,"ret":"1","info":{"bPoint","aPoint","isLock"}} or
// {"code":MainID,"ret":"0","info":{"reasonType"}} with BankMsgTips' codes. A new account's bank password is its login password.
using System;
using System.Text.RegularExpressions;
using LitJson;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>Wrong bank passwords allowed in a day: the last of them locks the bank until the next day.</summary>
		public int BankTries = 5;

		void RegisterBank()
		{
			OnUser(2001, (s, a, p) => Bank(s, a, 2001, null, null));
			OnUser(2002, (s, a, p) =>
			{
				string n = (Arg(p, "newPasswd") ?? "").ToLowerInvariant();
				Bank(s, a, 2002, BankCheck(a, Arg(p, "passwd")) ?? (Regex.IsMatch(n, "^[0-9a-f]{32}$") ? null : "1003"), () => a.BankPassword = n);
			});
			OnUser(2003, (s, a, p) =>
			{
				long n = BankAmount(p);
				Bank(s, a, 2003, a.JewelPending ? "1010" : n <= 0 ? "1007" : n > a.Points ? "1006" : null, () => { a.Points -= n; a.BankPoints += n; });
			});
			OnUser(2004, (s, a, p) =>
			{
				long n = BankAmount(p);
				Bank(s, a, 2004, BankCheck(a, Arg(p, "passwd")) ?? (n <= 0 ? "1007" : n > a.BankPoints ? "1008" : null), () => { a.BankPoints -= n; a.Points += n; });
			});
		}

		static long BankAmount(string p) { long n; return long.TryParse(Arg(p, "point"), out n) ? n : 0; }
		bool BankLocked(Account a) { return a.BankWrongDay == Now().Date && a.BankWrong >= BankTries; }

		/// <summary>Null when the hash is the bank password; else the wrong try is counted: 1002, or 1009 once the bank is locked.</summary>
		string BankCheck(Account a, string hash)
		{
			if (BankLocked(a)) return "1009";
			if (string.Equals(hash, a.BankPassword == "" ? a.PasswordHash : a.BankPassword, StringComparison.OrdinalIgnoreCase)) return null;
			if (a.BankWrongDay != Now().Date) { a.BankWrongDay = Now().Date; a.BankWrong = 0; }
			a.BankWrong++;
			return BankLocked(a) ? "1009" : "1002";
		}

		void Bank(Session s, Account a, int mainId, string reason, Action move)
		{
			var j = new JsonData(); j["code"] = mainId; j["ret"] = reason == null ? "1" : "0";
			var info = j["info"] = new JsonData();
			if (reason != null) info["reasonType"] = reason;
			else
			{
				move?.Invoke();
				info["bPoint"] = a.BankPoints.ToString(); info["aPoint"] = a.Points.ToString(); info["isLock"] = BankLocked(a) ? "1" : "0";
			}
			s.Send(mainId, j.ToJson());
		}
	}

	public partial class Account
	{
		/// <summary>Wrong bank passwords on the day BankWrongDay.</summary>
		public int BankWrong;
		public DateTime BankWrongDay;
	}
}
