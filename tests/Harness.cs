// Test helper: joins the scripts as the start does (its scene builders, settings and launcher), with the
// game server stand-in in-process on free loopback ports, and steps the player loop until a condition holds.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

public sealed class Game : IDisposable
{
	public readonly GameServer.Server Server;
	public readonly string Prefs;

	/// <summary>Boots to 1_Login unless boot is false. setup runs before the server starts (its settings).</summary>
	public Game(Action<GameServer.Server> setup = null, bool boot = true, string prefs = null, string device = null)
	{
		EngineHost.Reset();
		ResetSingletons();
		Server = new GameServer.Server(0, 0) { Log = s => { } };
		setup?.Invoke(Server);
		Server.Start();
		Prefs = prefs ?? Path.GetTempFileName();
		new Settings("--port", Server.TcpPort.ToString(), "--web", "127.0.0.1:" + Server.HttpPort, "--prefs", Prefs,
			"--device", device ?? "dev-" + Guid.NewGuid().ToString("N").Substring(0, 8)).Apply();
		Scenes.Register();
		EngineHost.AndroidHandler = Launcher.Handle;
		Application.LoadLevel("0_Awake");
		if (boot) { Assert(Until(() => Scene == "1_Login"), "boot reaches 1_Login"); Commands.Tick(); } // the next frame starts the scene's scripts
	}

	/// <summary>A new run of the program starts with no event listeners, timers or windows of an earlier one.</summary>
	public static void ResetSingletons()
	{
		const System.Reflection.BindingFlags f = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		typeof(Singleton<EventMgr>).GetField("instance", f).SetValue(null, null);
		typeof(Singleton<TimerMgr>).GetField("instance", f).SetValue(null, null);
		typeof(UIMgr).GetField("instance", f).SetValue(null, null);
	}

	public string Scene { get { return Application.loadedLevelName; } }

	/// <summary>Steps the player loop in real time until cond holds or the time is up.</summary>
	public bool Until(Func<bool> cond, double seconds = 15)
	{
		var end = DateTime.UtcNow.AddSeconds(seconds);
		while (DateTime.UtcNow < end)
		{
			Commands.Tick();
			try { if (cond()) return true; } catch (NullReferenceException) { }
		}
		return false;
	}

	/// <summary>A typed command of the start (click, set, key, show...).</summary>
	public string Do(string command) { return Commands.Run(command); }
	public GameObject Find(string nameOrPath) { return Commands.Find(nameOrPath); }
	public string Text(string nameOrPath) { var go = Find(nameOrPath); var l = go == null ? null : go.GetComponent<UILabel>(); return l == null ? null : l.text; }
	public bool Active(string nameOrPath) { var go = Find(nameOrPath); return go != null && go.activeInHierarchy; }
	/// <summary>The text of the global tips panel, once it shows.</summary>
	public string Tip(double seconds = 5)
	{
		string t = null;
		Until(() => !string.IsNullOrEmpty(t = TipsPanel.tipsPanel != null && TipsPanel.TipsUI.TipsPanel.activeInHierarchy ? TipsPanel.TipsUI.Label_Tips.text : null), seconds);
		return t;
	}

	/// <summary>Registers an account on the server stand-in (its password hash as the scripts send it).</summary>
	public GameServer.Account Account(string name, string password = "123456", long points = 100000)
	{
		var a = Server.NewAccount(name, GameServer.Server.Md5(password), "nick_" + name);
		a.Points = points;
		return a;
	}

	/// <summary>Logs in through the login screen's account panel and waits for the hall and the answers to its start's requests.</summary>
	public void LoginToHall(string name, string password = "123456")
	{
		Do("click Btn_Click0");
		Do("set Input_Account " + name);
		Do("set Input_Password " + password);
		var props = GlobalClass.GameClass.str_PropsAmount;
		Do("click Btn_Login");
		Assert(Until(() => Scene == "2_Hall"), "login reaches 2_Hall");
		// The first hall after a login asks for the shop (150) and the props held (151) last, half a second after its start.
		Assert(Until(() => GlobalClass.GameClass.str_PropsAmount != props), "the hall's start requests are answered");
	}

	public static void Assert(bool ok, string what) { if (!ok) throw new Xunit.Sdk.XunitException("failed: " + what); }

	public void Dispose()
	{
		try { if (SocketWork.PySocket != null) SocketWork.PySocket.CloseSocket(); } catch { }
		SocketWork.PySocket = null;
		Server.Stop();
		EngineHost.Reset();
		ResetSingletons(); // kept panels' listeners don't outlive the game
		try { File.Delete(Prefs); } catch { }
	}
}

/// <summary>A second player on a raw connection to the server stand-in, speaking the socket frame.</summary>
public sealed class Peer : IDisposable
{
	readonly TcpClient tcp;
	readonly NetworkStream stream;
	public Peer(GameServer.Server server)
	{
		tcp = new TcpClient("127.0.0.1", server.TcpPort);
		stream = tcp.GetStream();
		stream.ReadTimeout = 5000;
	}
	public void Send(int mainId, string json = "")
	{
		var body = Encoding.UTF8.GetBytes(json);
		var f = new byte[12 + body.Length];
		BitConverter.GetBytes(f.Length).CopyTo(f, 0); BitConverter.GetBytes(mainId).CopyTo(f, 4); body.CopyTo(f, 12);
		stream.Write(f, 0, f.Length);
	}
	/// <summary>The payload of the next frame with this MainID (other frames are skipped).</summary>
	public string Read(int mainId)
	{
		while (true)
		{
			var h = ReadN(12);
			var body = ReadN(BitConverter.ToInt32(h, 0) - 12);
			if (BitConverter.ToInt32(h, 4) == mainId) return Encoding.UTF8.GetString(body);
		}
	}
	byte[] ReadN(int n)
	{
		var b = new byte[n];
		for (int got = 0; got < n;) { int r = stream.Read(b, got, n - got); if (r <= 0) throw new IOException("closed"); got += r; }
		return b;
	}
	public string Login(string account, string password = "123456")
	{
		Send(90, "{\"account\":\"" + account + "\",\"password\":\"" + GameServer.Server.Md5(password) + "\"}");
		return Read(90);
	}
	public void Dispose() { tcp.Close(); }
}
