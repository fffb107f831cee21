/*
 * Boots the client through the Game harness and checks the way to 1_Login: the address lookup and
 * the 91 request sent while booting, the update prompt's button pair, the quit dialog reached with
 * Escape, and retrying while no server answers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The boot (issue "Start the game"): 0_Awake up to the login screen, the update prompt, the quit dialog, no server.
[Collection("Engine")]
public class BootTests
{
	[Fact]
	public void BootConnectsAndLoadsLogin()
	{
		using (var g = new Game())
		{
			Assert.Contains(g.Server.Requests, r => r.Path != null && r.Path.Contains("GetData_ServerIp"));
			Assert.Contains(g.Server.Requests, r => r.MainID == 91 && r.Payload.Contains("UniqueSerial"));
			Assert.Equal("1_Login", g.Scene);
		}
	}

	[Fact]
	public void UpdatePromptShowsTheButtonsOfItsType()
	{
		// Update type 3 shows the second pair of buttons (Btn_Update2 and Btn_Close2), not the
		// first.
		using (var g = new Game(s => { s.IsRelease = true; s.UpdateType = 3; s.UpdateContent = "新版本1.2"; }, boot: false))
		{
			Assert.True(g.Until(() => UpdatePanel.UpdateUI.Label_Update.text == "新版本1.2"));
			Assert.True(g.Active("Btn_Update2") && g.Active("Btn_Close2"));
			Assert.False(g.Active("Btn_Update") || g.Active("Btn_Close"));
			g.Do("click Btn_Update2");
			// Pressing update leaves the client in 0_Awake, and only the close button lets it go
			// on to the login screen.
			Assert.Equal("0_Awake", g.Scene);
			g.Do("click Btn_Close2");
			Assert.True(g.Until(() => g.Scene == "1_Login"));
		}
	}

	[Fact]
	public void EscapeOpensTheQuitDialog()
	{
		using (var g = new Game())
		{
			g.Do("key Escape");
			Assert.True(g.Until(() => QuitPanel.QuitUI.Go_QuitPanel.activeSelf));
			g.Do("click Btn_Back");
			Assert.False(QuitPanel.QuitUI.Go_QuitPanel.activeSelf);
			g.Do("key Escape");
			g.Until(() => QuitPanel.QuitUI.Go_QuitPanel.activeSelf);
			g.Do("click Btn_Quit");
			Assert.True(g.Until(() => EngineHost.QuitRequested));
		}
	}

	[Fact]
	public void WithoutServerItRetriesUntilOneAnswers()
	{
		using (var g = new Game(boot: false))
		{
			g.Server.Stop();
			Assert.Equal("正在连接服务器...", g.Tip(10));
			// No server answered its first try (a second after the start): the notice times out.
			Assert.True(g.Until(() => TipsPanel.TipsUI.Label_Tips.text == "连接超时...", 30));
			Assert.Equal("0_Awake", g.Scene);
			// A new server on the same TCP and HTTP ports is what the client's retries reach. The
			// finally block stops it even when the wait fails.
			var again = new GameServer.Server(g.Server.TcpPort, g.Server.HttpPort) { Log = s => { } };
			again.Start();
			try { Assert.True(g.Until(() => g.Scene == "1_Login", 30)); }
			finally { again.Stop(); }
		}
	}
}
