// The start (the host stand-in): what Unity's scene and prefab files would give the scripts, as builders.
// Each scene's root objects are named as the scripts look them up and hold the scripts that scene holds;
// everything else a script finds by name is a blank placeholder (stubs/UnityEngine). Prefabs whose script
// nothing looks up are registered with the scripts they hold.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// Boot: kept objects (AndroidEvent keeps itself; GlobalPanel keeps its object, which holds the socket,
		// the login-phase messages and the main-thread queue; MusicSwitch keeps itself) and the update prompt.
		EngineHost.RegisterScene("0_Awake", () =>
		{
			Make(null, "AndroidEvent", typeof(AndroidEvent));
			Make(null, "MusicSwitch", typeof(MusicSwitch)).GetComponent<MusicSwitch>().BGClip =
				new[] { (AudioClip)Resources.Load("MusicPrefabs/BG"), (AudioClip)Resources.Load("MusicPrefabs/BG2") };
			Make(Make(null, "UI Root"), "UpdatePanel", typeof(UpdatePanel));
			Make(null, "TestinInit", typeof(TestinInit));
			Make(null, "GlobalPanel", typeof(GlobalPanel), typeof(SocketWork), typeof(ServerMsg), typeof(GlobalUpdate));
		});
		EngineHost.RegisterScene("1_Login", () =>
		{
			GameObject ui = Make(null, "UI Root");
			Make(ui, "ThirdLoginPanel", typeof(ThirdLoginPanel));
			Make(ui, "LoginPanel", typeof(LoginPanel));
			Make(ui, "RegisterPanel", typeof(RegisterPanel));
			Make(ui, "AnonymousTipsPanel", typeof(AnonymousTipsPanel));
			ui.AddComponent<LoginEvent>();
		});
		EngineHost.RegisterScene("2_Hall", () =>
		{
			GameObject ui = Make(null, "UI Root");
			Make(ui, "BindingPanel", typeof(BindingPanel));
			Make(ui, "ClubPanel", typeof(ClubPanel));
			ui.AddComponent<HallPanelController_Phone>();
		});
		// The jewel slot: the gem camera fits the screen (Piece reads the scale); the tutorial's arrow scrolls.
		EngineHost.RegisterScene("3_BSFB", () =>
		{
			Make(null, "Main Camera", typeof(Camera), typeof(MainCameraScale), typeof(UICameraController)).tag = "MainCamera";
			GameObject ui = Make(null, "UI Root");
			Make(ui, "Camera", typeof(Camera), typeof(UIViewport));
			Make(ui, "VedioPanel", typeof(VedioPanel));
			Make(ui, "BindingPanel", typeof(BindingPanel));
			Make(Make(ui, "Go_NewBie"), "Go_Arrow_NewBie", typeof(Renderer), typeof(NewBie));
			ui.AddComponent<GamePanelController_Phone>();
		});
		EngineHost.RegisterScene("4_LZTB", () =>
		{
			Make(null, "Main Camera", typeof(Camera), typeof(MainCameraScale2), typeof(UICameraController)).tag = "MainCamera";
			Make(null, "fireball", typeof(Rigidbody), typeof(fireball));
			Make(null, "UI Root", typeof(SearchPanelController_Phone));
		});
		EngineHost.RegisterScene("5_Stone", () => Make(null, "UI Root", typeof(StoneController_Phone)));
		EngineHost.RegisterScene("6_WXHH", () => Make(null, "UI Root", typeof(FivePanelController_Phone)));
		EngineHost.RegisterScene("DiceGame", () => Make(null, "DiceGameController", typeof(DiceGame.DiceGameController)));

		// The global panels GlobalPanel instantiates (each sets its static instance in Awake), the 360 online-time
		// view the hall instantiates, and the gem burst effect (an animated sprite sheet).
		foreach (Type t in new[] { typeof(PropsPanel), typeof(PayChoicePanel), typeof(QuitPanel), typeof(BuyTipsPanel), typeof(AnonymousPanel),
			typeof(TipsPanel), typeof(ClubDolePanel), typeof(ReceiveClubPanel), typeof(ClubTipsPanel) })
			EngineHost.RegisterPrefab(t.Name, t);
		EngineHost.RegisterPrefab("WebAddictionBy360", typeof(WebAddiction));
		EngineHost.RegisterPrefab("effect_blow", typeof(Renderer), typeof(AnimatedTextureUV));
	}

	// A new object under parent (a root when null) holding the scripts.
	static GameObject Make(GameObject parent, string name, params Type[] scripts)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}
}
