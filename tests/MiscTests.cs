using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts beside the games (issue 15): screen fitting, the on-screen log, the crash-report init and the AnySDK
// launch path. The inventory example scripts are tested in InventoryTests.
[Collection("Engine")]
public class MiscTests
{
	// What a script set on a renderer's material (SetTextureOffset/SetTextureScale).
	static object Tex(GameObject go, string key)
	{
		var props = (Dictionary<string, object>)typeof(Material).GetField("props", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(go.GetComponent<Renderer>().material);
		object v; return props.TryGetValue(key, out v) ? v : null;
	}

	[Fact]
	public void TheGemCamerasFitA4To3ScreenAndTheEffectsAnimate()
	{
		using (var g = new Game(s => { s.JewelDragonChance = 1; s.JewelDiggerChance = 1; }))
		{
			EngineHost.ScreenWidth = 1024; EngineHost.ScreenHeight = 768;
			g.Account("bob").Newbie = false;
			g.LoginToHall("bob");
			g.Do("click Btn_Start");
			Assert.True(g.Until(() => g.Scene == "3_BSFB" && g.Text("GamePanel/Label_TotalScore") == "100000"));
			Assert.Equal(1024f / 768, GlobalClass.GameClass.f_screenScale);
			Camera cam = Camera.main;
			Assert.Equal(3.8f, cam.orthographicSize);
			Assert.Equal(new Vector3(0.92f, 0.03f, -10), cam.transform.localPosition);
			Assert.Equal(g.Find("UI Root").transform.localScale, cam.transform.localScale);
			Assert.Same(cam, g.Find("UI Root/Camera").GetComponent<UIViewport>().sourceCamera);
			g.Do("click Btn_MakeSure");
			GameObject blow = null; // the digger's burst, a clone of effect_blow
			Assert.True(g.Until(() => (blow = EngineHost.Roots().FirstOrDefault(o => o.GetComponents<AnimatedTextureUV>().Any())) != null && Tex(blow, "_MainTex_offset") != null, 90));
			Assert.Equal(new Vector2(1, 1), Tex(blow, "_MainTex_scale"));
			Assert.Equal(new Vector2(0, 0), Tex(blow, "_MainTex_offset")); // a whole frame, the only tile
			Assert.True(g.Until(() => g.Scene == "4_LZTB", 90));
			// The bonus scene's scripts have started: the search panel listens for the key, the camera is fitted (both in Start).
			Assert.True(g.Until(() => SearchPanelController_Phone.searchpanelcontroller.searchClass.isbeginListen));
			Assert.Equal(4f, Camera.main.orthographicSize);
			Assert.Equal(new Vector3(0.82f, -0.09f, -10), Camera.main.transform.localPosition);
		}
	}

	[Fact]
	public void TheTutorialArrowScrolls()
	{
		using (var g = new Game())
		{
			g.Account("bob");
			g.LoginToHall("bob");
			g.Do("click Btn_Start");
			Assert.True(g.Until(() => g.Scene == "3_BSFB" && g.Active("Go_Arrow_NewBie") && g.Text("Label_NewBie").Contains("选择线数到5")));
			GameObject arrow = g.Find("Go_Arrow_NewBie");
			Assert.True(g.Until(() => Tex(arrow, "_MainTex_offset") != null)); // its Update has set an offset
			var a = (Vector2)Tex(arrow, "_MainTex_offset");
			Assert.True(g.Until(() => !a.Equals(Tex(arrow, "_MainTex_offset"))));
			Assert.True(((Vector2)Tex(arrow, "_MainTex_offset")).x < a.x);
		}
	}

	[Fact]
	public void WithIsDebugTheLogLinesReachTheOnScreenList()
	{
		using (var g = new Game(s => s.IsDebug = true))
		{
			Assert.True(debug.ShowLog);
			debug.LogWarning("hello");
			Assert.True(g.Until(() => g.Find("Chat Area").GetComponent<UITextList>() != null && g.Text("Chat Area") != null && g.Text("Chat Area").Contains("[FFFF00]hello[-]")));
		}
		using (var g = new Game())
			Assert.False(debug.ShowLog);
	}

	[Fact]
	public void TheCrashReportGetsTheLaunchChannel()
	{
		var log = new List<string>();
		var was = EngineHost.Log;
		using (var g = new Game(boot: false))
		{
			EngineHost.Log = s => { lock (log) log.Add(s); };
			Launcher.Settings.UniqueSerial = "chanA";
			Assert.True(g.Until(() => g.Scene == "1_Login"));
			EngineHost.Log = was;
			Assert.Single(log, s => s.StartsWith("Testin stand-in: Init"));
			Assert.Contains("Testin stand-in: Init, channel chanA", log);
			Assert.Null(g.Find("AndroidEvent").GetComponent<TestinInit>());
		}
	}

	[Fact]
	public void AnAnySDKLaunchRefreshesBalanceAndVipOnPayAndLogsOutThroughTheHall()
	{
		using (var g = new Game(boot: false))
		{
			Launcher.Settings.AnySDK = "2";
			Assert.True(g.Until(() => g.Scene == "1_Login"));
			Assert.Equal("APP_KEY_PLACEHOLDER_2", MyAnySDK.appKey);
			var a = g.Account("bob");
			g.LoginToHall("bob");
			a.Points = 123456;
			g.Do("click Btn_VIPHall"); g.Do("click Btn_RenewVIP"); g.Do("click Btn_PayClick0"); // the launcher answers unpaid
			Assert.True(g.Until(() => g.Text("HallPanel/Label_UserScore") == "123456"));
			g.Do("click Btn_SettingHall");
			g.Do("click Btn_LogOut");
			// The connection is closed (its 10001 may be cut off: CloseSocket follows the send at once).
			Assert.True(g.Until(() => g.Scene == "1_Login" && g.Server.Accounts["bob"].Session == null));
		}
	}
}
