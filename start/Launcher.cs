// The start (the host stand-in): the Android launcher's side of PluginsSDK's bridge. It answers as Android's
// UnitySendMessage does, GameObject.Find(name).SendMessage(method, text). Billing stand-in: pays are answered
// unpaid (only a test's own AnswerPay(true) answers paid). Sign-in stand-in: platform logins are refused.
using System.Linq;
using UnityEngine;

public static class Launcher
{
	public static Settings Settings = new Settings();
	/// <summary>The clipboard the copy event (8001) fills and the paste event (8002) reads.</summary>
	public static string Clipboard = "";

	/// <summary>EngineHost.AndroidHandler: UnityPlayer.currentActivity, then its executePulginsEvent("ID#payload").</summary>
	public static object Handle(string javaName, string method, object[] args)
	{
		if (method == "currentActivity") return method;
		string s = method == "executePulginsEvent" && args.Length > 0 ? args[0] as string ?? "" : null;
		if (s == null) { Debug.Log("[launcher] " + javaName + "." + method + " logged"); return null; }
		int h = s.IndexOf('#'), id;
		int.TryParse(h < 0 ? s : s.Substring(0, h), out id);
		string text = h < 0 ? "" : s.Substring(h + 1);
		switch (id)
		{
			case 3000: Send("AndroidEvent", "GetUniqueSerialAndConnect", Settings.LaunchJson()); break;
			case 1001: case 1002: case 1003: case 1005: AnswerPay(false); break;
			case 3001: case 3002: case 3003:
				Send("GlobalPanel", "LoginGame", "{\"Code\":403,\"Msg\":\"平台登录被拒绝\",\"UserName\":\"\",\"Ts\":\"\",\"Data\":\"\"}");
				break;
			case 8001: Clipboard = text; break;
			case 8002: Send("GlobalPanel", "GetRoomNum", Clipboard); break;
			default: Debug.Log("[launcher] event " + s + " logged"); break;
		}
		return null;
	}

	/// <summary>The billing service's answer, through GlobalPanel.PayOver (and MyAnySDK's pay listener when the
	/// launch chose AnySDK). The launcher itself always answers unpaid.</summary>
	public static void AnswerPay(bool paid, string message = null)
	{
		string json = "{\"Code\":" + (paid ? 200 : 402) + ",\"message\":\"" + (message ?? (paid ? "支付成功" : "未支付")) + "\"}";
		Send("GlobalPanel", "PayOver", json);
		if (EngineHost.Roots().Any(g => g.name == "MyAnySDK")) Send("MyAnySDK", "IAPExternalCall", json);
	}

	/// <summary>Android's UnitySendMessage.</summary>
	public static void Send(string objectName, string method, string text)
	{
		Debug.Log("[launcher] " + objectName + "." + method + "(" + text + ")");
		GameObject.Find(objectName).SendMessage(method, text);
	}
}
