// The start (the host stand-in): what Unity's scene and prefab files would give the scripts, as builders.
// Each scene's root objects are named as the scripts look them up and hold the scripts that scene holds;
// everything else a script finds by name is a blank placeholder (stubs/UnityEngine). Prefabs whose script
// nothing looks up are registered with the scripts they hold.
using System;
using System.Linq;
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
			// The level bar fills from empty; its VIP badge shows once a 158 reply says VIP.
			GameObject bar = Make(Make(ui, "HallPanel"), "Pro_LevelExp", typeof(UISlider));
			bar.GetComponent<UISlider>().value = 0;
			Make(bar, "Sprite_VIP").SetActive(false);
			// The VIP plans are one toggle group: the clicked plan is the one bought.
			GameObject vip = Make(ui, "VIPPanel");
			foreach (string t in new[] { "Btn_VIPMonth", "Btn_VIPQuarter", "Btn_VIPYear" }) Make(vip, t, typeof(UIToggle)).GetComponent<UIToggle>().group = 41;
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
			// The rank board's tabs and its two jackpot views are toggle groups.
			GameObject rank = Make(ui, "RanklistPanel");
			foreach (string t in new[] { "Toggle_Ranklist0", "Toggle_Ranklist1", "Toggle_Ranklist2", "Toggle_Ranklist3", "Toggle_JackPot", "Toggle_AwardFixed" })
				Make(rank, t, typeof(UIToggle), typeof(UIButton)).GetComponent<UIToggle>().group = t.Contains("Ranklist") ? 31 : 32;
			// The stake slider's change calls ControllerCount; the help shows 5 pages.
			var stake = Make(Make(ui, "GamePanel"), "Slider_Count", typeof(UISlider), typeof(BoxCollider)).GetComponent<UISlider>();
			Make(Make(ui, "HelpPanel"), "Label_Pages", typeof(UILabel)).GetComponent<UILabel>().text = "5";
			stake.onChange.Add(new EventDelegate(ui.AddComponent<GamePanelController_Phone>().ControllerCount));
		});
		EngineHost.RegisterScene("4_LZTB", () =>
		{
			Make(null, "Main Camera", typeof(Camera), typeof(MainCameraScale2), typeof(UICameraController)).tag = "MainCamera";
			Make(null, "fireball", typeof(Rigidbody), typeof(fireball));
			Make(null, "UI Root", typeof(SearchPanelController_Phone));
		});
		// The arena: its gesture toggles, one group for posting (none chosen) and one for a challenge (stone chosen); the post
		// form's password input calls RegexPassword on change.
		EngineHost.RegisterScene("5_Stone", () =>
		{
			GameObject ui = Make(null, "UI Root"), stone = Make(ui, "StonePanel"), post = Make(Make(stone, "Panel_Arena"), "Arena_Challenge0");
			var pwd = Make(post, "Input_ArenaPassword", typeof(UIInput)).GetComponent<UIInput>();
			foreach (GameObject p in new[] { post, Make(Make(stone, "Panel_Challenge"), "Arena_Challenge4") })
				foreach (string g in new[] { "Stone", "Scissor", "Paper" })
				{
					UIToggle t = Make(p, (p.name == "Arena_Challenge0" ? "Toggle_Arena_" : "Toggle_Challenge_") + g, typeof(UIToggle)).GetComponent<UIToggle>();
					t.group = p.name == "Arena_Challenge0" ? 1 : 2;
					t.startsActive = t.group == 2 && g == "Stone";
				}
			var c = ui.AddComponent<StoneController_Phone>();
			pwd.onChange.Add(new EventDelegate(() => c.RegexPassword(pwd.value)));
		});
		// The five-star table: the stake toggles and the board toggles are groups whose first is on; the statistics
		// popup (counts or ratio) calls UpdateLabel_Inning on change; the card's flight is a clip of the scene; the bet buttons
		// carry colliders.
		EngineHost.RegisterScene("6_WXHH", () =>
		{
			GameObject ui = Make(null, "UI Root", typeof(FivePanelController_Phone)), five = Make(ui, "FivePanel");
			var c = ui.GetComponent<FivePanelController_Phone>();
			c.PockerAnim = new AnimationClip();
			GameObject counts = Make(five, "Go_CountToggle"), boards = Make(Make(ui, "RanklingPanel"), "Toggle23"), bets = Make(five, "Go_BetButton");
			for (int i = 0; i < 5; i++) Make(bets, "Btn_bet" + i, typeof(UIButton), typeof(BoxCollider));
			for (int i = 0; i < 3; i++)
			{
				UIToggle t = Make(counts, "Toggle_Count" + i, typeof(UIToggle)).GetComponent<UIToggle>(), b = Make(boards, "Toggle_Ranklist" + i, typeof(UIToggle), typeof(UIButton)).GetComponent<UIToggle>();
				t.group = 1; b.group = 2; t.value = b.value = i == 0;
			}
			var pop = Make(five, "UIP_LnningControl", typeof(UIPopupList)).GetComponent<UIPopupList>();
			pop.items.AddRange(new[] { "次数", "比率" }); pop.value = "次数";
			pop.onChange.Add(new EventDelegate(c.UpdateLabel_Inning));
		});
		// The dice prefabs (SkinConfig.GetDiceGameSkinPath()): the buttons clicked by name and the children taken by index before a
		// look-up would make them, and the labels the panels write (a part named Label* holds a UILabel; one marked ! starts hidden).
		EngineHost.RegisterScene("DiceGame", () =>
		{
			Make(null, "DiceGameController", typeof(DiceGame.DiceGameController));
			foreach (string p in new[] { "Main/Panel_Main HelpBtn BackBtn CloseFirstDiceBtn RoomNum/RoomCode RoomNum/BtnRoomNum Opponent/Name/Label InputRoomPoints/Label" +
				" InputAllPoints/Label CallDiceBtn/Label !Win Win/Label !Lost Lost/Label" + string.Concat(Enumerable.Range(1, 5).Select(i => " Owner/Result/" + i + " Opponent/Result/" + i)),
				"Main/Panel_PointSetting CloseBtn AllInBtn PassWord/Label !KeyBoard/Sprite KeyBoard/Sprite/Label", "Main/Panel_CallDice Count/Label", "Main/Panel_TimeTips Label",
				"Main/Panel_Help CloseBtn Content/Label", "Common/Panel_DialogBox Btn_Close Label_Title Label_Content", "Login/Panel_JoinPrivateRoom RoomNumInput" })
				foreach (string c in p.Split(' ').Skip(1))
				{
					Transform t = ((GameObject)Resources.Load(SkinConfig.getInstance().GetDiceGameSkinPath() + p.Split(' ')[0])).transform.Find(c.TrimStart('!'));
					if (t.name.StartsWith("Label")) t.GetComponent<UILabel>(); else if (t.name == "RoomNumInput") t.GetComponent<UIInput>();
					t.gameObject.SetActive(c[0] != '!');
				}
		});

		// The global panels GlobalPanel instantiates (each sets its static instance in Awake), the 360 online-time
		// view the hall instantiates, and the gem burst effect (an animated sprite sheet).
		foreach (Type t in new[] { typeof(PropsPanel), typeof(PayChoicePanel), typeof(QuitPanel), typeof(BuyTipsPanel), typeof(AnonymousPanel),
			typeof(TipsPanel), typeof(ClubDolePanel), typeof(ReceiveClubPanel), typeof(ClubTipsPanel) })
			EngineHost.RegisterPrefab(t.Name, t);
		EngineHost.RegisterPrefab("WebAddictionBy360", typeof(WebAddiction));
		EngineHost.RegisterPrefab("effect_blow", typeof(Renderer), typeof(AnimatedTextureUV));
		// The bank's prefabs (SkinConfig.GetBankSkinPath()): the buttons their panels wire clicks over when built and the
		// labels they write (a part named Label* holds a UILabel; a child marked ! starts hidden). Kept after the RegisterPrefab
		// calls, which drop loaded prefabs.
		foreach (string p in new[] { "Panel_BankDeposit AllMoneyBtn DrawToggle OKBtn CloseBtn ProtectPoints/Label UsedPoints/Label PassWord/Label",
			"Panel_BankDrawMoney !HelpTips AllMoneyBtn CloseBtn HelpBtn ModifyPassWordBtn OKBtn ProtectPoints/Label UsedPoints/Label InputPassWord/Tips/Label",
			"Panel_BankInputNum CloseBtn Input/Label KeyBoard/Sprite/Label", "Panel_BankModifyCode CloseBtn OKBtn Tips/Label", "Panel_DialogBox Btn_Close Label_Title Label_Content" })
			foreach (string c in p.Split(' ').Skip(1))
			{
				Transform t = ((GameObject)Resources.Load(SkinConfig.getInstance().GetBankSkinPath() + p.Split(' ')[0])).transform.Find(c.TrimStart('!'));
				if (t.name.StartsWith("Label")) t.GetComponent<UILabel>();
				t.gameObject.SetActive(c[0] != '!');
			}
		// The on-screen log's prefab (debug.cs) holds the list it writes to.
		((GameObject)Resources.Load("showDebugForWin")).transform.Find("Chat Area");
		// The shop's prop row (PropsPanel's BuyPropsInfo, cloned for each prop; GlobalPanel loads the panel from the default
		// skin's folder, its pages first): its count label holds AccountController, which the +/- buttons of the row clicked call.
		Transform props = ((GameObject)Resources.Load("GlobalPanelPrefabs/BSFB_LHDB/PropsPanel")).transform, row = null;
		foreach (string c in new[] { "Props0", "Props1", "Props2", "Props3", "BuyPropsInfo" }) row = props.Find(c);
		row.Find("Label_PropsAccount").GetComponent<AccountController>().GetComponent<UILabel>().text = "1";
		foreach (string b in new[] { "Btn_AddPropsAccount", "Btn_MinusPropsAccount" })
			row.Find(b).GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
			{
				var count = UIButton.current.transform.parent.GetComponentInChildren<AccountController>();
				if (b == "Btn_AddPropsAccount") count.AddAccount(); else count.MinusAccount();
			}));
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
