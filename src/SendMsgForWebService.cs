using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// The web-service client. Each call is an HTTP POST of form fields (UTF-8,
/// application/x-www-form-urlencoded) to "http://" + ServerClass.str_WebName + "/" + the call's name, made
/// on a background thread; the callback (if any) gets the reply body as text, or "本地报错: " + the error when
/// the request failed, on the main thread in the next frame of the player loop.
///   /GetData_ServerIp  UniqueSerial                                 -> Base64 of AES (AES.EncryptBase64, key "WEB_AES_KEY_16CH") of
///                      {"Code":"200","Msg":"ip:port,ip:port","Value":"..","Data":".."}
///   /UserReg           account, nickname, password (MD5 hex as ToMD5.Encrypt, as the login sends it), UniqueSerial
///                                                                   -> {"Code":..,"Msg":"text shown to the player","Value":..,"Data":..}
///   /ThirdLogin        json (the platform's "Through" object as JSON) -> {"Code":"200","Msg":..,"UserName":..,"Ts":..,"Data":..}
///   /SendPayAndroid    payId, userId, account, channel              -> the order id (plain text)
///   /Sendpay           payId, userId, account                       -> the order id (plain text)
///   /LoginHeGame       hash (sz.ServiceBS.LoginHeGame)              -> {"Code":"200","Message":"user id"} (other Code: refused)
/// Every value in these replies must be non-null: the callers call ToString() on each key they read.
/// </summary>
public static class SendMsgForWebService
{
	public static void GetData_ServerIp(string uniqueSerial, GlobalPanel.ServiceBallCall callback)
	{
		Post("GetData_ServerIp", callback, "UniqueSerial", uniqueSerial);
	}

	public static void UserReg(string account, string nickname, string password, string uniqueSerial, GlobalPanel.ServiceBallCall callback)
	{
		Post("UserReg", callback, "account", account, "nickname", nickname, "password", ToMD5.Encrypt(password), "UniqueSerial", uniqueSerial);
	}

	public static void ThirdLogin(string json, GlobalPanel.ServiceBallCall callback)
	{
		Post("ThirdLogin", callback, "json", json);
	}

	public static void SendPayAndroid(string payId, string userId, string account, int channel, GlobalPanel.ServiceBallCall callback = null)
	{
		Post("SendPayAndroid", callback, "payId", payId, "userId", userId, "account", account, "channel", channel.ToString());
	}

	public static void Sendpay(string payId, string userId, string account, GlobalPanel.ServiceBallCall callback)
	{
		Post("Sendpay", callback, "payId", payId, "userId", userId, "account", account);
	}

	internal static void Post(string name, GlobalPanel.ServiceBallCall callback, params string[] fields)
	{
		LoopHost.Ensure();
		string url = "http://" + ServerClass.str_WebName + "/" + name;
		ThreadPool.QueueUserWorkItem(delegate
		{
			string reply;
			try
			{
				NameValueCollection form = new NameValueCollection();
				for (int i = 0; i < fields.Length; i += 2)
				{
					form[fields[i]] = fields[i + 1];
				}
				using (WebClient web = new WebClient { Proxy = null })
				{
					reply = Encoding.UTF8.GetString(web.UploadValues(url, form));
				}
			}
			catch (Exception e)
			{
				reply = "本地报错: " + e.Message;
			}
			if (callback != null)
			{
				LoopHost.Post(delegate
				{
					callback(reply);
				});
			}
		});
	}
}

namespace sz
{
	/// <summary>The platform sign-in check over the web service (see SendMsgForWebService).</summary>
	public static class ServiceBS
	{
		public static void LoginHeGame(string hash, GlobalPanel.ServiceBallCall callback)
		{
			SendMsgForWebService.Post("LoginHeGame", callback, "hash", hash);
		}
	}
}
