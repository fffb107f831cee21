/*
 * Runs the phone rock-paper-scissors arena scene. At load it finds the NGUI widgets and wires
 * their click handlers, then switches among eight sub-panels in response to clicks and server
 * replies. OnExtensionResponse splits each reply on '%' into fields, stores the results in static
 * fields of GlobalClass.StoneClass, and requests a panel by setting int_panelID together with
 * ischangePanel. The MyUpdate coroutine polls that flag about once per frame and rebuilds the
 * requested panel from the stored data. Tips and broadcast texts go through shared stoneClass
 * fields that ShowTip, MyUpdate and LoudSpeaker_Stone read every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.SocialPlatforms;

public class StoneController_Phone : MonoBehaviour {
    /// <summary>
    /// Awake sets this to the current instance, so when more than one instance exists the one that
    /// woke last is the one stored.
    /// </summary>
    public static StoneController_Phone stonecontroller;

    /// <summary>
    /// Holds every arena widget reference. StoneUI_InitScene fills it before any handler or
    /// coroutine reads from it.
    /// </summary>
    public UIElement_Phone.StoneElement StoneUI = new UIElement_Phone.StoneElement();

    /// <summary>
    /// Holds the tip popup's panel, label and OK button. These are shared by validation errors,
    /// server errors, the disconnect notice and the duplicate-login notice.
    /// </summary>
    public UIElement_Phone.TipsElement TipsUI = new UIElement_Phone.TipsElement();

    /// <summary>
    /// Per-scene state: tip flag and cause, tip timer, and the style and scroll position of the
    /// current broadcast. Other state lives in static members of GlobalClass.StoneClass, which this
    /// class reads by type name.
    /// </summary>
    public GlobalClass.StoneClass stoneClass = new GlobalClass.StoneClass();
    public GlobalClass.GameClass gameClass = new GlobalClass.GameClass();

	/// <summary>
	/// Panels hidden once at the end of StoneUI_InitScene. Sub-panel 2, the challenge list, is left
	/// out, so its visibility at start comes from the scene and from the refresh call in Start.
	/// </summary>
	List<GameObject> PanelList=new List<GameObject>();

	/// <summary>
	/// Challenge buttons cloned by CreateCurrentPageButton for the open arenas on the visible list
	/// page. The list is static, so each page change must destroy and clear it before new buttons
	/// are added.
	/// </summary>
	public static List<GameObject> ButtonList=new List<GameObject>();

	/// <summary>
	/// Row clones of the challenge list, parented under sub-panel 2. Cases 0 and 2 of MyUpdate
	/// destroy and clear them before the panel is shown again.
	/// </summary>
	public static List<GameObject> ArenaInfoLiat=new List<GameObject>();

	/// <summary>
	/// Row clones of the "my arenas" panel. Case 7 of MyUpdate destroys them before it builds new
	/// ones.
	/// </summary>
	public static List<GameObject> MyArenaInfo=new List<GameObject>();
	
	/// <summary>
	/// Label clones waiting to scroll. Only element 0 moves. LoudSpeaker_Stone destroys the head
	/// once it has scrolled off, and the next clone then becomes the head.
	/// </summary>
	public List<GameObject> LoudSpeakerList_Stone = new List<GameObject>();
	/// <summary>
	/// Texts queued by message 154. MyUpdate turns at most one of them into a label clone on each
	/// pass.
	/// </summary>
	public List<string> LoudSpeakerList_StrStone = new List<string>();
	

    void Awake()
    {
        // The static instance must be set before anything calls through it.
        stonecontroller = this;
        // Must run before Stone_AddButtonEnvent, because the handlers attach to the objects this
        // call finds.
        StoneUI_InitScene();
        Stone_AddButtonEnvent();
		// The broadcast label moves one unit per frame, so its scroll speed follows this
		// frame-rate cap.
		Application.targetFrameRate=40;

    }

    void Start()
    {
        // Reports the start of the level to the SDK. Message 302 later reports its finish under
        // the same name.
        PluginsSDK.StartLevel("Stone_Phone");

        // Clears the per-scene tip, list and wrong-password flags so that nothing is shown or
        // rebuilt on the first frames.
        stoneClass.isshowTip = false;
        stoneClass.isshowArenaList = false;
        stoneClass.isLoginArenaWrong = false;

		// These are static fields and keep their values across scene loads, so a pending panel
		// request or quit flag left from an earlier visit is cleared here.
		GlobalClass.StoneClass.ischangePanel=false;
		GlobalClass.GameClass.isquitAtOnce=false;

        StoneUI.Go_Sprite_LoudSpeakerBg.SetActive(false);

        stoneClass.f_publicTime = 0;

        // -1 means no gesture is chosen. OnBtn_ArenaSureClick rejects -1 with tip code "5". The
        // next call may replace it with the gesture of the currently selected toggle.
        GlobalClass.StoneClass.int_GestureChoice = -1;

		// Pages are zero-based, and the page labels show int_currentPage + 1. Before any list
		// arrives, one page is assumed.
		GlobalClass.StoneClass.int_currentPage=0;
		GlobalClass.StoneClass.int_totalPage=1;

		// The ID and password of the arena to challenge start empty for each visit. str_loginPW is
		// cleared again whenever the password prompt opens.
		GlobalClass.StoneClass.str_loginID=string.Empty;
		GlobalClass.StoneClass.str_loginPW=string.Empty;

		// Reads the arena-creation gesture toggles, so int_GestureChoice matches whichever toggle
		// the scene shows as selected.
		OnToggle_Arena_StoneClick(this.gameObject);
		JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
		// Hides every sub-panel except the challenge list and requests the arena list. The 309
		// reply then fills that list, so the scene opens on it.
		OnBtn_RefreshListClick(this.gameObject);

        // Puts the value of str_Hall_IntLevel[2] into the create-arena amount field as its
        // starting value. The same value is shown beside the field as the first info label.
        StoneUI.Input_Count.value=GlobalClass.HallClass.str_Hall_IntLevel[2];

        // Both coroutines are started by name. This lets ShowTip stop itself with
        // StopCoroutine("ShowTip"). ShowTip and LoudSpeaker_Stone restart themselves each frame
        // instead of looping.
        StartCoroutine("ShowTip");

        StartCoroutine("MyUpdate");
		

    }

	#region 场景组件初始化
    /// <summary>
    /// 场景组件初始化
    /// </summary>
    private void StoneUI_InitScene()
    {
        // GameObject.Find returns only active objects, so these three root panels must be active
        // in the scene when it loads.
        StoneUI.Go_StonePanel = GameObject.Find("StonePanel");
        TipsUI.TipsPanel = GameObject.Find("TipsPanel");
        StoneUI.Go_LoudSpeakerPanel = GameObject.Find("LoudSpeakerPanel");

        StoneUI.Go_Panel_Arena = StoneUI.Go_StonePanel.transform.FindChild("Panel_Arena").gameObject;
        StoneUI.Go_Panel_Challenge = StoneUI.Go_StonePanel.transform.FindChild("Panel_Challenge").gameObject;

        // The index in this array is the int_panelID that MyUpdate switches on. 0 creates an
        // arena, 1 confirms it was created, 2 is the challenge list, 3 is the password prompt, 4
        // confirms a challenge, 5 shows the player's own challenge result, 6 shows a listed
        // arena's result and 7 lists the player's arenas. Panels 0 and 1 sit under Panel_Arena;
        // panels 2 through 7 sit under Panel_Challenge.
        StoneUI.Go_Arena_ChallengePanel = new GameObject[8];
        StoneUI.Go_Arena_ChallengePanel[0] = StoneUI.Go_Panel_Arena.transform.FindChild("Arena_Challenge0").gameObject;
        StoneUI.Go_Arena_ChallengePanel[1] = StoneUI.Go_Panel_Arena.transform.FindChild("Arena_Challenge1").gameObject;
        StoneUI.Go_Arena_ChallengePanel[2] = StoneUI.Go_Panel_Challenge.transform.FindChild("Arena_Challenge2").gameObject;
        StoneUI.Go_Arena_ChallengePanel[3] = StoneUI.Go_Panel_Challenge.transform.FindChild("Arena_Challenge3").gameObject;
        StoneUI.Go_Arena_ChallengePanel[4] = StoneUI.Go_Panel_Challenge.transform.FindChild("Arena_Challenge4").gameObject;
        StoneUI.Go_Arena_ChallengePanel[5] = StoneUI.Go_Panel_Challenge.transform.FindChild("Arena_Challenge5").gameObject;
        StoneUI.Go_Arena_ChallengePanel[6] = StoneUI.Go_Panel_Challenge.transform.FindChild("Arena_Challenge6").gameObject;
        StoneUI.Go_Arena_ChallengePanel[7] = StoneUI.Go_Panel_Challenge.transform.FindChild("Arena_Challenge7").gameObject;

        // Everything added here is deactivated at the end of this method. The tip popup and every
        // sub-panel except 2 therefore start hidden.
        PanelList.Add(TipsUI.TipsPanel);
        PanelList.Add(StoneUI.Go_Arena_ChallengePanel[0]);
        PanelList.Add(StoneUI.Go_Arena_ChallengePanel[1]);
        PanelList.Add(StoneUI.Go_Arena_ChallengePanel[3]);
        PanelList.Add(StoneUI.Go_Arena_ChallengePanel[4]);
        PanelList.Add(StoneUI.Go_Arena_ChallengePanel[5]);
        PanelList.Add(StoneUI.Go_Arena_ChallengePanel[6]);
        PanelList.Add(StoneUI.Go_Arena_ChallengePanel[7]);

        StoneUI.Go_Sprite_LoudSpeakerBg = StoneUI.Go_StonePanel.transform.FindChild("Sprite_LoudSpeakerBg").gameObject;
        StoneUI.Label_LoudSpeaker = StoneUI.Go_LoudSpeakerPanel.transform.FindChild("Label_LoudSpeaker").GetComponent<UILabel>();

        TipsUI.Label_Tips = TipsUI.TipsPanel.transform.FindChild("Label_Tips").GetComponent<UILabel>();
        TipsUI.Btn_TipsSure = TipsUI.TipsPanel.transform.FindChild("Btn_TipsSure").gameObject;

        StoneUI.Btn_CloseStone = StoneUI.Go_StonePanel.transform.FindChild("Btn_CloseStone").gameObject;

        StoneUI.Toggle_Arena = StoneUI.Go_StonePanel.transform.FindChild("Toggle_Arena").GetComponent<UIToggle>();
        StoneUI.Toggle_Challenge = StoneUI.Go_StonePanel.transform.FindChild("Toggle_Challenge").GetComponent<UIToggle>();
        StoneUI.Toggle_MyArena = StoneUI.Go_StonePanel.transform.FindChild("Toggle_MyArena").GetComponent<UIToggle>();

        StoneUI.Btn_ArenaSure = StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Btn_ArenaSure").gameObject;

        StoneUI.Input_ArenaName = StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Input_ArenaName").GetComponent<UIInput>();
        StoneUI.Input_Arena_ArenaPassword = StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Input_ArenaPassword").GetComponent<UIInput>();
        StoneUI.Label_PasswordTips = StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Label_PasswordTips").GetComponent<UILabel>();
        StoneUI.Input_Count = StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Input_Count").GetComponent<UIInput>();

		StoneUI.Toggle_Arena_Paper=StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Toggle_Arena_Paper").gameObject;
		StoneUI.Toggle_Arena_Scissor=StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Toggle_Arena_Scissor").gameObject;
		StoneUI.Toggle_Arena_Stone=StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Toggle_Arena_Stone").gameObject;

        // The three step buttons are labelled from str_BetCount. OnBtn_CountClick adds the step
        // with the same index to the amount field, so button i and str_BetCount[i] must stay
        // paired.
        StoneUI.Btn_Count = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            StoneUI.Btn_Count[i] = StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Btn_Count" + i).gameObject;
            StoneUI.Btn_Count[i].transform.FindChild("Label").GetComponent<UILabel>().text = GlobalClass.HallClass.str_BetCount[i];
        }

        // Fills the info labels of the create panel from the hall's level table. The third label
        // shows two percentages, one for ordinary users and one for VIP users, each coloured red
        // with NGUI [FF0000]…[-] markup.
        StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Sprite/Label_ArenaCount1").GetComponent<UILabel>().text = GlobalClass.HallClass.str_Hall_IntLevel[2];
        StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Sprite/Label_ArenaCount2").GetComponent<UILabel>().text = GlobalClass.HallClass.str_Hall_IntLevel[3];
        StoneUI.Go_Arena_ChallengePanel[0].transform.FindChild("Sprite/Label_ArenaCount3").GetComponent<UILabel>().text = "普通用户为 [FF0000]" + GlobalClass.HallClass.str_Hall_IntLevel[6] + "%[-] ,VIP用户为 [FF0000]" + GlobalClass.HallClass.str_Hall_IntLevel[7] + "%[-]";
		StoneUI.Btn_MyArena= StoneUI.Go_Arena_ChallengePanel[1].transform.FindChild("Btn_MyArena").gameObject;
		// Template row. It stays in the scene, and MyUpdate clones it once for each arena on the
		// visible page.
		StoneUI.Go_ArenaInfoItem= StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("ArenaInfoItem").gameObject;
		// Template for the per-row challenge buttons. CreateCurrentPageButton clones it and sets
		// up the Arena_ChallengeController_Phone component on each clone.
		StoneUI.Btn_Challenge=StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("Btn_Challenge").gameObject;
		StoneUI.Btn_EndPage=StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("Btn_EndPage").gameObject;
		StoneUI.Btn_FirstPage=StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("Btn_FirstPage").gameObject;
		StoneUI.Btn_PageDown=StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("Btn_PageDown").gameObject;
		StoneUI.Btn_PageUp=StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("Btn_PageUp").gameObject;
		StoneUI.Btn_RefreshList=StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("Btn_RefreshList").gameObject;
		StoneUI.Label_Pages=StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("Label_Pages").GetComponent<UILabel>();
		StoneUI.Label_CurrentPage=StoneUI.Go_Arena_ChallengePanel[2].transform.FindChild("Label_CurrentPage").GetComponent<UILabel>();

		StoneUI.Btn_Cancel_ArenaPassword=StoneUI.Go_Arena_ChallengePanel[3].transform.FindChild("Btn_Cancel_ArenaPassword").gameObject;
		StoneUI.Btn_Sure_ArenaPassword=StoneUI.Go_Arena_ChallengePanel[3].transform.FindChild("Btn_Sure_ArenaPassword").gameObject;
		StoneUI.Input_Challenge_ArenaPassword=StoneUI.Go_Arena_ChallengePanel[3].transform.FindChild("Input_ArenaPassword").GetComponent<UIInput>();

		StoneUI.Btn_CancelChallenge=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Btn_CancelChallenge").gameObject;
		StoneUI.Btn_ChallengeSure=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Btn_ChallengeSure").gameObject;
		StoneUI.Label_ArenaCount4=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Label_ArenaCount4").GetComponent<UILabel>();
		StoneUI.Label_ArenaName4=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Label_ArenaName4").GetComponent<UILabel>();
		StoneUI.Label_ArenaTime4=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Label_ArenaTime4").GetComponent<UILabel>();
		StoneUI.Label_ArenaUser4=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Label_ArenaUser4").GetComponent<UILabel>();
		StoneUI.Toggle_Challenge_Stone=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Toggle_Challenge_Stone").GetComponent<UIToggle>();
		StoneUI.Toggle_Challenge_Scissor=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Toggle_Challenge_Scissor").GetComponent<UIToggle>();
		StoneUI.Toggle_Challenge_Paper=StoneUI.Go_Arena_ChallengePanel[4].transform.FindChild("Toggle_Challenge_Paper").GetComponent<UIToggle>();

		StoneUI.Btn_Back5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Btn_Back5").gameObject;
		StoneUI.Label_ArenaName5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Label_ArenaName5").GetComponent<UILabel>();
		StoneUI.Label_ArenaCount5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Label_ArenaCount5").GetComponent<UILabel>();
		StoneUI.Label_ArenaTime5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Label_ArenaTime5").GetComponent<UILabel>();
		StoneUI.Label_ArenaUser5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Label_ArenaUser5").GetComponent<UILabel>();
		StoneUI.Label_ChallengeResult5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Label_ChallengeResult5").GetComponent<UILabel>();
		StoneUI.Label_Fee5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Label_Fee5").GetComponent<UILabel>();
		StoneUI.Label_ChallengeUser5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Label_ChallengeUser5").GetComponent<UILabel>();
		StoneUI.Sprite_ArenaGesture5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Sprite_ArenaGesture5").GetComponent<UISprite>();
		StoneUI.Sprite_ChallengeGesture5=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Sprite_ChallengeGesture5").GetComponent<UISprite>();

		StoneUI.Go_ChallengeResult5_Lost=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Sprite_ChallengeResult5_Lost").gameObject;
		StoneUI.Go_ChallengeResult5_Win=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Sprite_ChallengeResult5_Win").gameObject;
		StoneUI.Go_ChallengeResult5_Draw=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Sprite_ChallengeResult5_Draw").gameObject;
		StoneUI.Go_ChallengeResult5_Timeout=StoneUI.Go_Arena_ChallengePanel[5].transform.FindChild("Sprite_ChallengeResult5_Timeout").gameObject;

		StoneUI.Btn_Back6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Btn_Back6").gameObject;
		StoneUI.Label_ArenaName6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Label_ArenaName6").GetComponent<UILabel>();
		StoneUI.Label_ArenaCount6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Label_ArenaCount6").GetComponent<UILabel>();
		StoneUI.Label_ArenaTime6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Label_ArenaTime6").GetComponent<UILabel>();
		StoneUI.Label_ArenaUser6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Label_ArenaUser6").GetComponent<UILabel>();
		StoneUI.Label_ChallengeResult6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Label_ChallengeResult6").GetComponent<UILabel>();
		StoneUI.Label_Fee6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Label_Fee6").GetComponent<UILabel>();
		StoneUI.Label_ChallengeUser6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Label_ChallengeUser6").GetComponent<UILabel>();
		StoneUI.Sprite_ArenaGesture6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Sprite_ArenaGesture6").GetComponent<UISprite>();
		StoneUI.Sprite_ChallengeGesture6=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Sprite_ChallengeGesture6").GetComponent<UISprite>();
		
		StoneUI.Go_ChallengeResult6_Lost=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Sprite_ChallengeResult6_Lost").gameObject;
		StoneUI.Go_ChallengeResult6_Win=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Sprite_ChallengeResult6_Win").gameObject;
		StoneUI.Go_ChallengeResult6_Draw=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Sprite_ChallengeResult6_Draw").gameObject;
		StoneUI.Go_ChallengeResult6_Timeout=StoneUI.Go_Arena_ChallengePanel[6].transform.FindChild("Sprite_ChallengeResult6_Timeout").gameObject;

		// Template row for the "my arenas" panel. It is cloned into Props/Grid of sub-panel 7.
		StoneUI.Go_MyArenaInfoItem= StoneUI.Go_Arena_ChallengePanel[7].transform.FindChild("MyArenaInfoItem").gameObject;

        for (int i = 0; i < PanelList.Count; i++)
            PanelList[i].SetActive(false);

        // Whether the bank and guild buttons are shown depends on the SDK flags. Their handlers
        // are still attached in Stone_AddButtonEnvent.
        StoneUI.Btn_MyBank = StoneUI.Go_StonePanel.transform.FindChild("Btn_MyBank").gameObject;
        StoneUI.Btn_MyBank.SetActive(GlobalClass.SDKType.bShowBank2);
		
		StoneUI.Btn_ClubDole = StoneUI.Go_StonePanel.transform.FindChild("Btn_ClubDole").gameObject;
        StoneUI.Btn_ClubDole.SetActive(GlobalClass.SDKType.bShowClub2);
    }
	#endregion

    #region Event
    /// <summary>
    /// 场景按钮事件
    /// </summary>
    private void Stone_AddButtonEnvent()
    {
        // The only paths that show this OK button are disconnect tip "2" and message 10002, and
        // its handler returns to the login scene.
        UIEventListener.Get(TipsUI.Btn_TipsSure).onClick = OnBtn_TipsSureClick;

        // The three tab toggles react to clicks, not to value changes, so setting a toggle's value
        // in code does not fire these handlers.
        UIEventListener.Get(StoneUI.Toggle_Arena.gameObject).onClick = OnToggle_ArenaClick;
        UIEventListener.Get(StoneUI.Toggle_Challenge.gameObject).onClick = OnToggle_ChallengeClick;
        UIEventListener.Get(StoneUI.Toggle_MyArena.gameObject).onClick = OnToggle_MyArenaClick;
        UIEventListener.Get(StoneUI.Btn_CloseStone).onClick = OnBtn_CloseStoneClick;
        UIEventListener.Get(StoneUI.Btn_ArenaSure).onClick = OnBtn_ArenaSureClick;
        UIEventListener.Get(StoneUI.Btn_MyArena).onClick = OnBtn_MyArenaClick;
		UIEventListener.Get(StoneUI.Toggle_Arena_Paper.gameObject).onClick=OnToggle_Arena_PaperClick;
		UIEventListener.Get(StoneUI.Toggle_Arena_Scissor.gameObject).onClick=OnToggle_Arena_ScissorClick;
		UIEventListener.Get(StoneUI.Toggle_Arena_Stone.gameObject).onClick=OnToggle_Arena_StoneClick;


        // All three step buttons share one handler, which finds the matching step by comparing
        // object names.
        for (int i = 0; i < 3; i++)
            UIEventListener.Get(StoneUI.Btn_Count[i].gameObject).onClick = OnBtn_CountClick;

		// The template's own click handler does nothing. Challenge actions on the list come from
		// the cloned buttons and their Arena_ChallengeController_Phone component.
		UIEventListener.Get(StoneUI.Btn_Challenge).onClick=OnBtn_ChallengeClick;
		UIEventListener.Get(StoneUI.Btn_EndPage).onClick=OnBtn_EndPageClick;
		UIEventListener.Get(StoneUI.Btn_FirstPage).onClick=OnBtn_FirstPageClick;
		UIEventListener.Get(StoneUI.Btn_PageDown).onClick=OnBtn_PageDownClick;
		UIEventListener.Get(StoneUI.Btn_PageUp).onClick=OnBtn_PageUpeClick;
		UIEventListener.Get(StoneUI.Btn_RefreshList).onClick=OnBtn_RefreshListClick;

		UIEventListener.Get(StoneUI.Btn_Cancel_ArenaPassword).onClick=OnBtn_Cancel_ArenaPasswordClick;
		UIEventListener.Get(StoneUI.Btn_Sure_ArenaPassword).onClick=OnBtn_Sure_ArenaPasswordClick;

		UIEventListener.Get(StoneUI.Btn_CancelChallenge).onClick=OnBtn_CancelChallengeClick;
		UIEventListener.Get(StoneUI.Btn_ChallengeSure).onClick=OnBtn_ChallengeSureClick;

		UIEventListener.Get(StoneUI.Toggle_Challenge_Stone.gameObject).onClick=OnToggle_Challenge_StoneClick;
		UIEventListener.Get(StoneUI.Toggle_Challenge_Scissor.gameObject).onClick=OnToggle_Challenge_ScissorClick;
		UIEventListener.Get(StoneUI.Toggle_Challenge_Paper.gameObject).onClick=OnToggle_Challenge_PaperClick;

		UIEventListener.Get(StoneUI.Btn_Back5).onClick=OnBtn_Back5Click;
		UIEventListener.Get(StoneUI.Btn_Back6).onClick=OnBtn_Back6Click;

        // Opens the bank window on its withdraw panel through the window manager.
        UIEventListener.Get(StoneUI.Btn_MyBank).onClick = go => {
            Win_Bank win = UIMgr.GetInstance().StartWindow(new Client.UIScript.Intent(typeof(Win_Bank))) as Win_Bank;
            win.ShowDrawMoneyPanel();
        };
        UIEventListener.Get(StoneUI.Btn_ClubDole).onClick = go=>{
            Debug.Log("Btn_ClubDole click!");
            // str_ClubMsgRet must parse as an integer. A value of zero or less sets tip "1001"
            // (join a guild first), resets the tip timer and stops before the guild panel opens.
            if (int.Parse(GlobalClass.ClubClass.str_ClubMsgRet) <= 0)
            {
                stoneClass.str_errorCause = "1001";
                stoneClass.f_publicTime = 0;
                stoneClass.isshowTip = true;
                return;
            }
            // Asks for a fresh money value before showing the guild panel. The 113 reply updates
            // that panel's point label.
            JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
            ClubDolePanel.clubDolePanel.ShowClubDolePanel(string.Empty);
        };
    }
    #endregion

	// 公共跑马灯 
    IEnumerator LoudSpeaker_Stone()
    {
        yield return null;
        if (stoneClass.f_LoudSpeakerTime == 0)
        {
              // The type comes from the latest 154 message. Types "0" to "2" set the pass counter
              // to 2, which allows a single pass. Type "3" sets it to 1, which allows one restart
              // and so two passes. Any other type keeps the counter from the previous label.
              if (stoneClass.str_LoudSpeaker_type == "0" || stoneClass.str_LoudSpeaker_type == "1" || stoneClass.str_LoudSpeaker_type == "2")
              {
                  stoneClass.int_LoudSpeakerTime = 2;
              }
              else if (stoneClass.str_LoudSpeaker_type == "3")
              {
                  stoneClass.int_LoudSpeakerTime = 1;
              }

              stoneClass.int_LoudSpeaker_x = 200;
              LoudSpeakerList_Stone[0].transform.localPosition = new Vector3(200, 200, 0);
        }

        // This timer only marks whether the first run for the current head has happened. It is
        // cleared to 0 when a new head should be set up.
        stoneClass.f_LoudSpeakerTime += Time.deltaTime;
        stoneClass.int_LoudSpeaker_x -= 1;
        LoudSpeakerList_Stone[0].transform.localPosition = new Vector3(stoneClass.int_LoudSpeaker_x, 200, 0);
        // Once the label's right edge has gone about 210 units past the left side (x < -210 -
        // width), a counter below 2 sends it back to x = 200 for another pass. For example, with a
        // width of 300 this happens at x = -511 for a type "3" text.
        if (LoudSpeakerList_Stone[0].transform.localPosition.x < -210 - LoudSpeakerList_Stone[0].GetComponent<UILabel>().width)
        {
            if (stoneClass.int_LoudSpeakerTime < 2)
            {
                stoneClass.int_LoudSpeakerTime++;
                stoneClass.int_LoudSpeaker_x = 200;
            }
        }

        // With no more passes allowed, the label keeps moving until x < -260 - width (below -560
        // for a width of 300). It is then destroyed and removed. The background hides only when no
        // label is left.
        if (LoudSpeakerList_Stone[0].transform.localPosition.x < -260 - LoudSpeakerList_Stone[0].GetComponent<UILabel>().width)
        {
            Destroy(LoudSpeakerList_Stone[0]);
            LoudSpeakerList_Stone.Remove(LoudSpeakerList_Stone[0]);
            if (LoudSpeakerList_Stone.Count == 0)
            {
                StoneUI.Go_Sprite_LoudSpeakerBg.SetActive(false);
                stoneClass.f_LoudSpeakerTime = 0;
            }
            else
            {
                stoneClass.f_LoudSpeakerTime = 0;
            }
        }
        if (LoudSpeakerList_Stone.Count != 0)
        {
            // Restarts only while a head remains and is not yet far off screen. A new head gets x
            // = 200 on the next run, because f_LoudSpeakerTime was just cleared.
            if (LoudSpeakerList_Stone[0].transform.localPosition.x > -280 - LoudSpeakerList_Stone[0].GetComponent<UILabel>().width)
            {
                StartCoroutine("LoudSpeaker_Stone");
            }
        }
    }
	// 协程更新
    IEnumerator MyUpdate()
    {
        while (true)
        {   
            if(stoneClass.issetCurrentTotalScore)
            {
				stoneClass.issetCurrentTotalScore=false;
            }
          if (LoudSpeakerList_StrStone.Count > 0)
           {
               // Wraps the oldest queued text in NGUI colour markup. The colour comes from the
               // stoneClass field last set by message 154.
               StoneUI.Label_LoudSpeaker.text = "" + "[" + stoneClass.str_LoudSpeaker_Color + "]" + LoudSpeakerList_StrStone[0] +"[-]";

               // The clone is reparented and then set back to unit scale. Reparenting keeps the
               // world scale, which would otherwise leave the label at the wrong size under the
               // panel.
               GameObject _go_LoudSpeaker_stone = (GameObject)Instantiate(StoneUI.Label_LoudSpeaker.gameObject, StoneUI.Label_LoudSpeaker.transform.localPosition, Quaternion.identity);
               if (stoneClass.str_LoudSpeaker_VIPorNO == "1")
               {
                   // A broadcast marked VIP ("1") shows the clone's Sprite child.
                   _go_LoudSpeaker_stone.transform.Find("Sprite").gameObject.SetActive(true);
               }
               _go_LoudSpeaker_stone.transform.parent = StoneUI.Go_LoudSpeakerPanel.transform;
               _go_LoudSpeaker_stone.transform.localScale = Vector3.one;
               LoudSpeakerList_Stone.Add(_go_LoudSpeaker_stone);
               LoudSpeakerList_StrStone.Remove(LoudSpeakerList_StrStone[0]);
               if (!StoneUI.Go_Sprite_LoudSpeakerBg.activeSelf)
               {
                   StoneUI.Go_Sprite_LoudSpeakerBg.SetActive(true);
               }
               // The scroll coroutine is started only for the first label in the queue. Labels
               // added later wait until LoudSpeaker_Stone destroys the one ahead of them.
               if (LoudSpeakerList_Stone.Count == 1)
               {
                   stoneClass.f_LoudSpeakerTime = 0;
                   StartCoroutine("LoudSpeaker_Stone");
               }
           }
            if (stoneClass.isshowArenaList)
            {
                // Set by the 309 reply. Once a new list has arrived, the list panel is rebuilt on
                // this same pass.
                stoneClass.isshowArenaList = false;
                GlobalClass.StoneClass.int_panelID = 2;
                GlobalClass.StoneClass.ischangePanel = true;
            }
            if (GlobalClass.StoneClass.ischangePanel)
            {
                // When panel 2 is requested while it is already visible (paging, or coming back
                // from panel 4), the sub-panels are not hidden first. The list then redraws in
                // place. Panels meant to close must be hidden by the caller, as OnBtn_Back6Click
                // does.
                if (GlobalClass.StoneClass.int_panelID != 2 || (GlobalClass.StoneClass.int_panelID == 2 && !StoneUI.Go_Arena_ChallengePanel[2].gameObject.activeSelf))
                {
                    for(int j=0;j<StoneUI.Go_Arena_ChallengePanel.Length;j++)
                    {
                        StoneUI.Go_Arena_ChallengePanel[j].gameObject.SetActive(false);
                    }
                }
                // The flag is cleared before the switch runs, so a request raised during this pass
                // is served on the next one.
                GlobalClass.StoneClass.ischangePanel = false;
                switch (GlobalClass.StoneClass.int_panelID)
                {
                case 0:
				 	// List rows and buttons are parented under panel 2 and kept in static lists,
				 	// so leaving for the create panel destroys them.
				 	for(int j=0;j<ButtonList.Count;j++){
						Destroy(ButtonList[j]);
					}
					ButtonList.Clear();
					for(int j=0;j<ArenaInfoLiat.Count;j++){
						Destroy(ArenaInfoLiat[j]);
					}
					ArenaInfoLiat.Clear();
					StoneUI.Go_Arena_ChallengePanel[0].gameObject.SetActive(true);
					// Re-reads the create-panel gesture toggles, so the gesture saved from a
					// challenge does not carry over into arena creation.
					OnToggle_Arena_StoneClick(this.gameObject);
					break;
                case 1:
                    StoneUI.Go_Arena_ChallengePanel[1].gameObject.SetActive(true);
                    break;
                case 2:
					for(int j=0;j<ButtonList.Count;j++){
						Destroy(ButtonList[j]);
					}
					ButtonList.Clear();
					for(int j=0;j<ArenaInfoLiat.Count;j++){
						Destroy(ArenaInfoLiat[j]);
					}
					ArenaInfoLiat.Clear();
                    StoneUI.Go_Arena_ChallengePanel[2].gameObject.SetActive(true);
					// With no list data, the old rows are still destroyed. The page labels and
					// paging buttons keep their previous state.
					if (GlobalClass.StoneClass.str_listData != null && GlobalClass.StoneClass.str_listData.Length != 0)
					{
						int _length=-1;
						// Number of rows on the current page, capped at 8. For example, with 19
						// arenas page 0 shows 8 rows and page 2 shows 19 - 16 = 3. With exactly 16
						// arenas, page 1 leaves 8, which goes through the else branch and still
						// gives 8.
						if(GlobalClass.StoneClass.str_listData.Length-GlobalClass.StoneClass.int_currentPage*8>8)
						{
							_length=8;
						}
						else
							_length=GlobalClass.StoneClass.str_listData.Length-GlobalClass.StoneClass.int_currentPage*8;

                        for (int j = GlobalClass.StoneClass.int_currentPage * 8; j < (GlobalClass.StoneClass.int_currentPage * 8 + _length); j++)
                        {
                            GameObject _go = (GameObject)Instantiate(StoneUI.Go_ArenaInfoItem, StoneUI.Go_ArenaInfoItem.transform.localPosition, Quaternion.identity);
							ArenaInfoLiat.Add(_go);
                            _go.transform.parent = StoneUI.Go_Arena_ChallengePanel[2].transform;
							// Rows are 40 units apart, starting at y = 116. The first row on a
							// page sits at 116 and the eighth at 116 - 280 = -164.
							_go.transform.localPosition = new Vector3(0, 116 - 40*(j-GlobalClass.StoneClass.int_currentPage * 8), 0);
							_go.transform.localScale = Vector3.one;
							// Comma-split fields of a list row: [1] name, [2] owner, [3] amount,
							// [4] password flag, [5] challenger or "null", [6] challenger gesture
							// or "-1", [7] result code, [8] owner gesture, [9] time, [10] fee.
							// Because splitting drops empty entries, an empty field would shift
							// every later index.
							_go.transform.FindChild("Label_ArenaName2").GetComponent<UILabel>().text = GlobalClass.StoneClass.str_listData[j][1];
							_go.transform.FindChild("Label_ArenaUser2").GetComponent<UILabel>().text = GlobalClass.StoneClass.str_listData[j][2];
							_go.transform.FindChild("Label_ArenaCount2").GetComponent<UILabel>().text = GlobalClass.StoneClass.str_listData[j][3];
                            // A password flag of "0" hides the lock icon. Any other value leaves
                            // it as the template has it.
                            if (GlobalClass.StoneClass.str_listData[j][4] == "0")
							{
								_go.transform.FindChild("Sprite_IsHavePassword").gameObject.SetActive(false);
							}

							if(GlobalClass.StoneClass.str_listData[j][5] !="null")
							{
								_go.transform.FindChild("Label_ChallengeUser2").GetComponent<UILabel>().text = GlobalClass.StoneClass.str_listData[j][5];
							}
							else if(GlobalClass.StoneClass.str_listData[j][7]=="3")
							{
								_go.transform.FindChild("Label_ChallengeUser2").GetComponent<UILabel>().text = "无人挑战，擂台超时";
								_go.transform.FindChild("Label_ChallengeUser2").GetComponent<UILabel>().color=Color.white;
							}

							// The VS pair is drawn only after a challenger's gesture exists.
							// Sprite_Challenge1 always takes the owner's gesture [8] and
							// Sprite_Challenge2 the challenger's [6]. Gestures 0, 1 and 2 map to
							// the st_, jd_ and b_ sprite families.
							if(GlobalClass.StoneClass.str_listData[j][6]!="-1")
							{

								UISprite _sprite=_go.transform.FindChild("Sprite_Challenge1").GetComponent<UISprite>();
								_sprite.gameObject.SetActive(true);

								UISprite _sprite2=_go.transform.FindChild("Sprite_Challenge2").GetComponent<UISprite>();
								_sprite2.gameObject.SetActive(true);
								_go.transform.FindChild("Sprite_VS").gameObject.SetActive(true);
                                // Code "1" shows the challenger's gesture in its _01 form and
                                // greys the owner's _02 form. Code "0" does the reverse.
                                if (GlobalClass.StoneClass.str_listData[j][7] == "1")
                                {
                                    switch (GlobalClass.StoneClass.str_listData[j][6])
                                    {
                                        case "0":
                                            _sprite2.spriteName = "st_01";
                                            break;
                                        case "1":
                                            _sprite2.spriteName = "jd_01";
                                            break;
                                        case "2":
                                            _sprite2.spriteName = "b_01";
                                            break;
                                    }

                                    switch (GlobalClass.StoneClass.str_listData[j][8])
                                    {
                                        case "0":
                                            _sprite.spriteName = "st_02";
                                            _sprite.color = new Color(0.5f, 0.5f, 0.5f);
                                            break;
                                        case "1":
                                            _sprite.spriteName = "jd_02";
                                            _sprite.color = new Color(0.5f, 0.5f, 0.5f);
                                            break;
                                        case "2":
                                            _sprite.spriteName = "b_02";
                                            _sprite.color = new Color(0.5f, 0.5f, 0.5f);
                                            break;
                                    }
                                }
                                else if (GlobalClass.StoneClass.str_listData[j][7] == "0")
                                {
                                    switch (GlobalClass.StoneClass.str_listData[j][6])
                                    {
                                        case "0":
                                            _sprite2.spriteName = "st_02";
                                            _sprite2.color = new Color(0.5f, 0.5f, 0.5f);
                                            break;
                                        case "1":
                                            _sprite2.spriteName = "jd_02";
                                            _sprite2.color = new Color(0.5f, 0.5f, 0.5f);
                                            break;
                                        case "2":
                                            _sprite2.spriteName = "b_02";
                                            _sprite2.color = new Color(0.5f, 0.5f, 0.5f);
                                            break;
                                    }

                                    switch (GlobalClass.StoneClass.str_listData[j][8])
                                    {
                                        case "0":
                                            _sprite.spriteName = "st_01";
                                            break;
                                        case "1":
                                            _sprite.spriteName = "jd_01";
                                            break;
                                        case "2":
                                            _sprite.spriteName = "b_01";
                                            break;
                                    }
                                }
                                else if (GlobalClass.StoneClass.str_listData[j][7] == "2")
                                {
                                    switch (GlobalClass.StoneClass.str_listData[j][6])
                                    {
                                        case "0":
                                            _sprite.spriteName = "st_02";
                                            _sprite2.spriteName = "st_02";
                                            break;
                                        case "1":
                                            _sprite.spriteName = "jd_02";
                                            _sprite2.spriteName = "jd_02";
                                            break;
                                        case "2":
                                            _sprite.spriteName = "b_02";
                                            _sprite2.spriteName = "b_02";
                                            break;
                                    }
                                    _sprite.color = new Color(0.5f, 0.5f, 0.5f);
                                    _sprite2.color = new Color(0.5f, 0.5f, 0.5f);
                                }
							}
								
                        }
						if (GlobalClass.StoneClass.str_listData != null)
						{
							// Total pages round up, with at least one page. For example, 16 arenas
							// give 2 pages, 17 give 3, and 0 would give 1.
							GlobalClass.StoneClass.int_totalPage = 0;
							if (GlobalClass.StoneClass.str_listData.Length % 8 == 0)
							{
								GlobalClass.StoneClass.int_totalPage = GlobalClass.StoneClass.str_listData.Length / 8;
								if (GlobalClass.StoneClass.str_listData.Length == 0)
									GlobalClass.StoneClass.int_totalPage = 1;
							}
							else
								GlobalClass.StoneClass.int_totalPage = GlobalClass.StoneClass.str_listData.Length / 8 + 1;

							StoneUI.Label_Pages.text=GlobalClass.StoneClass.int_totalPage.ToString();
							StoneUI.Label_CurrentPage.text=(GlobalClass.StoneClass.int_currentPage+1).ToString();
						}
					   	// Buttons are created after the rows so that both cover the same page
					   	// slice. ButtonColorControl then reads the page labels that were just
					   	// written.
					   	CreateCurrentPageButton();
						ButtonColorControl();
					}
                    break;
                case 3:
					StoneUI.Go_Arena_ChallengePanel[3].gameObject.SetActive(true);
					// Each time the password prompt opens, the stored password is cleared.
					// OnBtn_Sure_ArenaPasswordClick fills it again from the input.
					GlobalClass.StoneClass.str_loginPW=string.Empty;
                    break;
                case 4:
					// Sets int_GestureChoice from the challenge toggles before the panel shows.
					// int_listindex must index a row in str_listData, and that row supplies the
					// name, owner, amount and time.
					OnToggle_Challenge_StoneClick(this.gameObject);
					StoneUI.Go_Arena_ChallengePanel[4].gameObject.SetActive(true);
					StoneUI.Label_ArenaName4.text=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][1];
					StoneUI.Label_ArenaUser4.text=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][2];
					StoneUI.Label_ArenaCount4.text=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][3];
					StoneUI.Label_ArenaTime4.text=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][9];
                    break;
                case 5:
					StoneUI.Go_Arena_ChallengePanel[5].gameObject.SetActive(true);
					StoneUI.Label_ArenaName5.text=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][1];
					StoneUI.Label_ArenaCount5.text=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][3];
					StoneUI.Label_ArenaTime5.text=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][9];
					// Shows the result of the player's own challenge, using the fields stored by
					// message 308. The local player's nickname is shown as the challenger.
					StoneUI.Label_ChallengeUser5.text=GlobalClass.UserInfo.str_UserNickname;
					StoneUI.Label_ArenaUser5.text=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][2];
					StoneUI.Label_Fee5.text = "系统收取胜方"+GlobalClass.StoneClass.str_Fee+"点数手续费";


				 	// Every result marker and both value labels are hidden first, so only the
				 	// marker for the current result code shows.
				 	StoneUI.Go_ChallengeResult5_Lost.SetActive(false);
				 	StoneUI.Go_ChallengeResult5_Win.SetActive(false);
					StoneUI.Go_ChallengeResult5_Draw.SetActive(false);
					StoneUI.Go_ChallengeResult5_Timeout.SetActive(false);
					StoneUI.Label_ChallengeResult5.gameObject.SetActive(false);
					StoneUI.Label_Fee5.gameObject.SetActive(false);

					// "0" shows the Lost marker with the raw bet. "1" shows Win with the bet minus
					// the fee, for example 1000 - 50 = 950. "2" shows Draw and "3" shows Timeout,
					// neither of them with a value. str_betScore and str_Fee must parse as
					// integers for "1".
					if(GlobalClass.StoneClass.str_betResult=="0")
					{
					StoneUI.Label_Fee5.gameObject.SetActive(true);
					StoneUI.Go_ChallengeResult5_Lost.SetActive(true);
					StoneUI.Label_ChallengeResult5.gameObject.SetActive(true);
					StoneUI.Label_ChallengeResult5.text=GlobalClass.StoneClass.str_betScore;
					}
					else if(GlobalClass.StoneClass.str_betResult=="1")
					{
					StoneUI.Label_Fee5.gameObject.SetActive(true);
					StoneUI.Go_ChallengeResult5_Win.SetActive(true);
					StoneUI.Label_ChallengeResult5.gameObject.SetActive(true);
					StoneUI.Label_ChallengeResult5.text=(int.Parse(GlobalClass.StoneClass.str_betScore)-int.Parse(GlobalClass.StoneClass.str_Fee)).ToString();
					}
					else if(GlobalClass.StoneClass.str_betResult=="2")
					{
					StoneUI.Go_ChallengeResult5_Draw.SetActive(true);
					}
					else if(GlobalClass.StoneClass.str_betResult=="3")
					{
					StoneUI.Go_ChallengeResult5_Timeout.SetActive(true);
					}

					// The same 0, 1, 2 gesture-to-sprite mapping as the list rows, always in the
					// _01 form.
					if(GlobalClass.StoneClass.str_ArenaGesture=="0"){
						StoneUI.Sprite_ArenaGesture5.spriteName = "st_01";
					}
					else if(GlobalClass.StoneClass.str_ArenaGesture=="1"){
						StoneUI.Sprite_ArenaGesture5.spriteName = "jd_01";
					}
					else if(GlobalClass.StoneClass.str_ArenaGesture=="2"){
						StoneUI.Sprite_ArenaGesture5.spriteName = "b_01";
					}

					if(GlobalClass.StoneClass.str_ChallengeGesture=="0"){
						StoneUI.Sprite_ChallengeGesture5.spriteName = "st_01";
					}
					else if(GlobalClass.StoneClass.str_ChallengeGesture=="1"){
						StoneUI.Sprite_ChallengeGesture5.spriteName = "jd_01";
					}
					else if(GlobalClass.StoneClass.str_ChallengeGesture=="2"){
						StoneUI.Sprite_ChallengeGesture5.spriteName = "b_01";
					}

                    break;
                case 6:
                    // Shows the result of a listed arena from its own row, using owner gesture
                    // [8], challenger gesture [6], result [7], amount [3] and fee [10]. The result
                    // is read from the row rather than from a 308 reply.
                    StoneUI.Go_Arena_ChallengePanel[6].gameObject.SetActive(true);
                    int currentIndex = GlobalClass.StoneClass.int_listindex;
                    string ownerChoice = GlobalClass.StoneClass.str_listData[currentIndex][8];
                    string challengeChoice = GlobalClass.StoneClass.str_listData[currentIndex][6];
                    string whowin = GlobalClass.StoneClass.str_listData[currentIndex][7];
                    string betscore = GlobalClass.StoneClass.str_listData[currentIndex][3];
                    string _fee = GlobalClass.StoneClass.str_listData[currentIndex][10];
                    string _ratio = GlobalClass.StoneClass.str_listData[currentIndex][11];

                    StoneUI.Label_ArenaName6.text = GlobalClass.StoneClass.str_listData[currentIndex][1];
                    StoneUI.Label_ArenaCount6.text = GlobalClass.StoneClass.str_listData[currentIndex][3];
                    StoneUI.Label_ArenaTime6.text = GlobalClass.StoneClass.str_listData[currentIndex][9];
                    StoneUI.Label_ArenaUser6.text = GlobalClass.StoneClass.str_listData[currentIndex][2];
                    StoneUI.Label_ChallengeUser6.text = GlobalClass.StoneClass.str_listData[currentIndex][5];

                    StoneUI.Label_Fee6.text = "系统收取胜方" + GlobalClass.StoneClass.str_listData[currentIndex][10] + "点数手续费";

                    StoneUI.Go_ChallengeResult6_Lost.SetActive(false);
                    StoneUI.Go_ChallengeResult6_Win.SetActive(false);
                    StoneUI.Go_ChallengeResult6_Draw.SetActive(false);
                    StoneUI.Go_ChallengeResult6_Timeout.SetActive(false);
                    StoneUI.Label_ChallengeResult6.gameObject.SetActive(false);
                    StoneUI.Label_Fee6.gameObject.SetActive(false);
                    // Same result rules as panel 5, but the amount and fee come from the row. For
                    // example, with amount "500" and fee "25", a win shows 475.
                    if (whowin == "0")
                    {
						StoneUI.Go_ChallengeResult6_Lost.SetActive(true);
						StoneUI.Label_Fee6.gameObject.SetActive(true);
                        StoneUI.Label_ChallengeResult6.gameObject.SetActive(true);
                        StoneUI.Label_ChallengeResult6.text = betscore;
                    }
                    else if (whowin == "1")
                    {
						StoneUI.Go_ChallengeResult6_Win.SetActive(true);
						StoneUI.Label_Fee6.gameObject.SetActive(true);
                        StoneUI.Label_ChallengeResult6.gameObject.SetActive(true);
                        StoneUI.Label_ChallengeResult6.text = (int.Parse(betscore) - int.Parse(_fee)).ToString();
                    }
                    else if (whowin == "2")
                    {
						StoneUI.Go_ChallengeResult6_Draw.SetActive(true);
                    }
                    else if (whowin == "3")
                    {
						StoneUI.Go_ChallengeResult6_Timeout.SetActive(true);
                    }

                    if (ownerChoice == "0")
                    {
                        StoneUI.Sprite_ArenaGesture6.spriteName = "st_01";
                    }
                    else if (ownerChoice == "1")
                    {
                        StoneUI.Sprite_ArenaGesture6.spriteName = "jd_01";
                    }
                    else if (ownerChoice == "2")
                    {
                        StoneUI.Sprite_ArenaGesture6.spriteName = "b_01";
                    }

                    if (challengeChoice == "0")
                    {
                        StoneUI.Sprite_ChallengeGesture6.spriteName = "st_01";
                    }
                    else if (challengeChoice == "1")
                    {
                        StoneUI.Sprite_ChallengeGesture6.spriteName = "jd_01";
                    }
                    else if (challengeChoice == "2")
                    {
                        StoneUI.Sprite_ChallengeGesture6.spriteName = "b_01";
                    }
                    else if (challengeChoice == "null")
                    {
                        StoneUI.Sprite_ChallengeGesture6.spriteName = "null";
                    }
                    break;
                case 7:
					// Old rows are destroyed before the new ones are built. If the data is empty,
					// the panel shows with no rows.
					for(int j=0;j<MyArenaInfo.Count;j++){
						Destroy(MyArenaInfo[j]);
					}
					MyArenaInfo.Clear();
                    StoneUI.Go_Arena_ChallengePanel[7].gameObject.SetActive(true);
                    if (GlobalClass.StoneClass.str_MyArenaData != null && GlobalClass.StoneClass.str_MyArenaData.Length != 0)
                    {
                        // Each '#'-separated record from message 310 is split on ',' into [0]
                        // name, [1] amount, [2] owner gesture, [3] challenger gesture, [4] result,
                        // [5] password flag, [7] challenger or "-1", [8] time and [9]. Dropping
                        // empty entries means these indices hold only when no field is empty.
                        GlobalClass.StoneClass.str_listData2 = new string[GlobalClass.StoneClass.str_MyArenaData.Length][];
                        int _length = GlobalClass.StoneClass.str_MyArenaData.Length;
                        for (int j = 0; j < _length; j++)
                        {
                            GameObject _go = (GameObject)Instantiate(StoneUI.Go_MyArenaInfoItem, StoneUI.Go_MyArenaInfoItem.transform.localPosition, Quaternion.identity);
							MyArenaInfo.Add(_go);
                            _go.transform.parent = StoneUI.Go_Arena_ChallengePanel[7].transform.FindChild("Props/Grid");
							_go.transform.localScale = Vector3.one;
                            GlobalClass.StoneClass.str_listData2[j] = GlobalClass.StoneClass.str_MyArenaData[j].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            _go.transform.FindChild("Label_ArenaName").GetComponent<UILabel>().text = GlobalClass.StoneClass.str_listData2[j][0];
                            _go.transform.FindChild("Label_ArenaCount").GetComponent<UILabel>().text = GlobalClass.StoneClass.str_listData2[j][1];

                            UISprite _sprite = _go.transform.FindChild("Sprite_Challenge1").GetComponent<UISprite>();
                            _sprite.gameObject.SetActive(true);
                            UISprite _sprite2 = _go.transform.FindChild("Sprite_Challenge2").GetComponent<UISprite>();
                            _sprite2.gameObject.SetActive(true);
                            // Here Sprite_Challenge1 takes the owner's gesture [2] and
                            // Sprite_Challenge2 the challenger's [3]. Result "0" shows the owner
                            // in full colour, "1" shows the challenger, and "2" greys both. A
                            // gesture outside 0 to 2 hides its sprite.
                            if (GlobalClass.StoneClass.str_listData2[j][4] == "0")
                            {
                                switch (GlobalClass.StoneClass.str_listData2[j][2])
                                {
                                    case "0":
                                        _sprite.spriteName = "st_01";
                                        break;
                                    case "1":
                                        _sprite.spriteName = "jd_01";
                                        break;
                                    case "2":
                                        _sprite.spriteName = "b_01";
                                        break;
                                    default:
                                        _sprite.gameObject.SetActive(false);
                                        break;
                                }

                                switch (GlobalClass.StoneClass.str_listData2[j][3])
                                {
                                    case "0":
                                        _sprite2.spriteName = "st_02";
                                        _sprite2.color = new Color(0.5f, 0.5f, 0.5f);
                                        break;
                                    case "1":
                                        _sprite2.spriteName = "jd_02";
                                        _sprite2.color = new Color(0.5f, 0.5f, 0.5f);
                                        break;
                                    case "2":
                                        _sprite2.spriteName = "b_02";
                                        _sprite2.color = new Color(0.5f, 0.5f, 0.5f);
                                        break;
                                    default:
                                        _sprite2.gameObject.SetActive(false);
                                        break;
                                }
                            }
                            else if (GlobalClass.StoneClass.str_listData2[j][4] == "1")
                            {
                                switch (GlobalClass.StoneClass.str_listData2[j][2])
                                {
                                    case "0":
                                        _sprite.spriteName = "st_02";
                                        _sprite.color = new Color(0.5f, 0.5f, 0.5f);
                                        break;
                                    case "1":
                                        _sprite.spriteName = "jd_02";
                                        _sprite.color = new Color(0.5f, 0.5f, 0.5f);
                                        break;
                                    case "2":
                                        _sprite.spriteName = "b_02";
                                        _sprite.color = new Color(0.5f, 0.5f, 0.5f);
                                        break;
                                    default:
                                        _sprite.gameObject.SetActive(false);
                                        break;
                                }

                                switch (GlobalClass.StoneClass.str_listData2[j][3])
                                {
                                    case "0":
                                        _sprite2.spriteName = "st_01";
                                        break;
                                    case "1":
                                        _sprite2.spriteName = "jd_01";
                                        break;
                                    case "2":
                                        _sprite2.spriteName = "b_01";
                                        break;
                                    default:
                                        _sprite2.gameObject.SetActive(false);
                                        break;
                                }
                            }
                            else if (GlobalClass.StoneClass.str_listData2[j][4] == "2")
                            {
                                switch (GlobalClass.StoneClass.str_listData2[j][2])
                                {
                                    case "0":
                                        _sprite.spriteName = "st_02";
                                        _sprite2.spriteName = "st_02";
                                        break;
                                    case "1":
                                        _sprite.spriteName = "jd_02";
                                        _sprite2.spriteName = "jd_02";
                                        break;
                                    case "2":
                                        _sprite.spriteName = "b_02";
                                        _sprite2.spriteName = "b_02";
                                        break;
                                }
                                _sprite.color = new Color(0.5f, 0.5f, 0.5f);
                                _sprite2.color = new Color(0.5f, 0.5f, 0.5f);
                            }
                            else if (GlobalClass.StoneClass.str_listData2[j][4] == "3" || GlobalClass.StoneClass.str_listData2[j][4] == "-1")
                            {
                                switch (GlobalClass.StoneClass.str_listData2[j][2])
                                {
                                    case "0":
                                        _sprite.spriteName = "st_02";
                                        break;
                                    case "1":
                                        _sprite.spriteName = "jd_02";
                                        break;
                                    case "2":
                                        _sprite.spriteName = "b_02";
                                        break;
                                }
                            }


                            if (GlobalClass.StoneClass.str_listData2[j][5] == "0")
                            {
                                _go.transform.FindChild("Sprite_IsHavePassword").gameObject.SetActive(false);
                            }

							// Shows the timeout text only when there is no challenger and field
							// [9] is "1". A challenger name replaces the template text. The other
							// cases leave the template label unchanged.
							if(GlobalClass.StoneClass.str_listData2[j][7] =="-1" && GlobalClass.StoneClass.str_listData2[j][9] =="1")
							{
								_go.transform.FindChild("Label_ChallengeUser").GetComponent<UILabel>().text="无人挑战，擂台超时";
								_go.transform.FindChild("Label_ChallengeUser").GetComponent<UILabel>().color=Color.white;
							}
							else if(GlobalClass.StoneClass.str_listData2[j][7] !="-1")
							{
                            	_go.transform.FindChild("Label_ChallengeUser").GetComponent<UILabel>().text = GlobalClass.StoneClass.str_listData2[j][7];
							}

                            _go.transform.FindChild("Label_ArenaTime").GetComponent<UILabel>().text = GlobalClass.StoneClass.str_listData2[j][8];

                        }
                        // Rows are parented under Props/Grid without positions, so the grid
                        // component is turned on once they are all in place.
                        StoneUI.Go_Arena_ChallengePanel[7].transform.FindChild("Props/Grid").GetComponent<UIGrid>().enabled = true;
                    }
                    break;
                }
            }
            // WaitForSeconds resumes no earlier than the next frame, so this delay makes the loop
            // run about once per frame.
            yield return new WaitForSeconds(0.001f);
        }
    }

	/// <summary>
	/// Adds a challenge button next to every open arena on the current page, meaning a row whose
	/// result field [7] is "-1". It uses the same page slice as the rows in MyUpdate. Each button
	/// sits at x = 296 and y = 118 - 40·i, two units above its row.
	/// </summary>
	void CreateCurrentPageButton()
	{
		int _Length=-1;
		if(GlobalClass.StoneClass.str_listData.Length-GlobalClass.StoneClass.int_currentPage*8>8)
		{
			_Length=8;
		}
		else
			_Length=GlobalClass.StoneClass.str_listData.Length-GlobalClass.StoneClass.int_currentPage*8;

		for(int i=0;i<_Length;i++)
		{
			int _listIndex=GlobalClass.StoneClass.int_currentPage*8+i;
            if (GlobalClass.StoneClass.str_listData[_listIndex][7] == "-1")
            {
                GameObject _go = (GameObject)Instantiate(StoneUI.Btn_Challenge.gameObject, StoneUI.Btn_Challenge.transform.localPosition, Quaternion.identity);
                _go.transform.parent = StoneUI.Go_Arena_ChallengePanel[2].transform;
				_go.transform.localPosition=new Vector3(296,118-i*40,0);
                _go.transform.localScale = Vector3.one;
                _go.GetComponent<Arena_ChallengeController_Phone>().int_type=1;
				// int_index receives the position on the page, 0 to 7, not the index into
				// str_listData.
				_go.GetComponent<Arena_ChallengeController_Phone>().int_index=i;
				ButtonList.Add(_go);

            }
		}
	}

    #region Method
    /// <summary>
    /// 确定操作提示框
    /// </summary>
    private void OnBtn_TipsSureClick(GameObject go)
    {
		// Returns to the login scene, which clears its edit fields, and closes every window
		// managed by UIMgr. Only the duplicate-login notice and the disconnect tip show this
		// button.
		GlobalClass.LoginClass.isclearEdit=true;
        PluginsSDK.FailLevel("5_Stone");
        Application.LoadLevel("1_Login");
        UIMgr.GetInstance().DestroyAllWindow();
    }
    /// <summary>
    /// 擂台Toggle按钮
    /// </summary>
    private void OnToggle_ArenaClick(GameObject go)
    {
		// Clears the name and password fields and reloads the gesture from the toggles. The panel
		// switch then happens on the next MyUpdate pass.
		StoneUI.Input_ArenaName.value=string.Empty;
		StoneUI.Input_Arena_ArenaPassword.value=string.Empty;
		OnToggle_Arena_StoneClick(this.gameObject);
		GlobalClass.StoneClass.int_panelID = 0;
		GlobalClass.StoneClass.ischangePanel = true;
    }
    /// <summary>
    /// 挑战Toggle按钮
    /// </summary>
    private void OnToggle_ChallengeClick(GameObject go)
    {
        // The challenge tab always starts from a fresh list, because the refresh resets to page 0
        // and asks the server again.
        OnBtn_RefreshListClick(this.gameObject);
    }
    /// <summary>
    /// 我的擂台Toggle按钮
    /// </summary>
    private void OnToggle_MyArenaClick(GameObject go)
    {
		// Shows panel 7 straight away, with whatever rows it still has. A 310 reply with more than
		// two fields rebuilds it. A shorter reply leaves it as it was.
		for(int i=0;i<StoneUI.Go_Arena_ChallengePanel.Length;i++)
        {
            StoneUI.Go_Arena_ChallengePanel[i].SetActive(false);
        }
        StoneUI.Go_Arena_ChallengePanel[7].gameObject.SetActive(true);
		JsonEvent.SendJsonMsg(MsgID.STONE.CHECK_MYARENA);
    }
    /// <summary>
    /// 关闭擂台场景
    /// </summary>
    private void OnBtn_CloseStoneClick(GameObject go)
    {
		// Asks the server to leave the arena. Its 302 reply loads the hall scene.
		JsonEvent.SendJsonMsg(MsgID.STONE.EXIT_ARENA);
    }

    /// <summary>
    /// 摆擂设定 布
    /// </summary>
    private void OnToggle_Arena_PaperClick(GameObject go)
    {
		// All three arena gesture handlers read the toggle states instead of the clicked object.
		// See getsture_ArenaChoice.
		getsture_ArenaChoice();
    }
    /// <summary>
    /// 摆擂设定 剪刀
    /// </summary>
    private void OnToggle_Arena_ScissorClick(GameObject go)
    {
		getsture_ArenaChoice();
    }
    /// <summary>
    /// 摆擂设定 石头
    /// </summary>
    private void OnToggle_Arena_StoneClick(GameObject go)
    {
		getsture_ArenaChoice();
    }

    /// <summary>
    /// 摆擂点数加减
    /// </summary>
    private void OnBtn_CountClick(GameObject _go)
    {
        // Finds the step that belongs to the clicked button by name. For example, with the field
        // at "500" and a step of "100", the field becomes "600" before the clamp.
        for (int i = 0; i < 3; i++)
        {
            if (_go.name == StoneUI.Btn_Count[i].name)
            {
                int _count;
                // Text that does not parse counts as 0, so clicking a step on an empty field gives
                // just the step amount. The step strings themselves must parse, because int.Parse
                // throws on any that do not.
                int.TryParse(StoneUI.Input_Count.value, out _count);
                _count = _count + int.Parse(GlobalClass.HallClass.str_BetCount[i]);
                print("!!!!!!!!!!___"+_count+"___"+_go.name);
                StoneUI.Input_Count.value = _count.ToString();
                ChangeInputCount();
            }
        }
    }

    /// <summary>
    /// Caps the amount field at the score from the latest 113 message. For example, with a score of
    /// 350 and a field of "600", the field becomes "350". The field must hold an integer when this
    /// runs.
    /// </summary>
    public void ChangeInputCount()
    {
        if (int.Parse(StoneUI.Input_Count.value) > GlobalClass.StoneClass.int_currentTotalScore)
        {
			StoneUI.Input_Count.value = GlobalClass.StoneClass.int_currentTotalScore.ToString();
        }
    }
    /// <summary>
    /// 确定摆擂
    /// </summary>
    private void OnBtn_ArenaSureClick(GameObject go)
    {
        // Checks run in order: an empty name gives tip "0", no gesture gives "5", and a password
        // of 1 to 3 characters gives "20". An empty password passes. Each failure shows a tip and
        // sends nothing.
        if (StoneUI.Input_ArenaName.value == string.Empty)
        {
            stoneClass.isshowTip = true;
            stoneClass.str_errorCause = "0";
            return;
        }
        if(GlobalClass.StoneClass.int_GestureChoice==-1)
        {
			stoneClass.isshowTip = true;
			stoneClass.str_errorCause = "5";
			return;
        }

		if(StoneUI.Input_Arena_ArenaPassword.value!=string.Empty && StoneUI.Input_Arena_ArenaPassword.value.Length<4)
		{
			stoneClass.isshowTip = true;
			stoneClass.str_errorCause = "20";
			return;
		}
        // 屏蔽逗号
		StoneUI.Input_ArenaName.value=StoneUI.Input_ArenaName.value.Replace(',','，');
		// Arena rows come back comma-separated in replies 309 and 310, so ASCII commas in the name
		// and password are swapped for full-width ones. This keeps the server's fields from being
		// split at the wrong places.
		StoneUI.Input_Arena_ArenaPassword.value=StoneUI.Input_Arena_ArenaPassword.value.Replace(',','，');
        
		
		// Parallel key and value arrays for the create request: name, gesture code, amount text as
		// typed, and password. The 306 reply reports the result. "0" in its third field means
		// failure, with the tip code in the fourth.
		string[] _Key = new string[4];
		string[] _Value = new string[4];
		_Key[0]="ArenaName";
		_Key[1]="GestureChoice";
		_Key[2]="ArenaScore";
		_Key[3]="ArenaPassword";
        _Value[0] = StoneUI.Input_ArenaName.value;
		_Value[1]=GlobalClass.StoneClass.int_GestureChoice.ToString();
		_Value[2]=StoneUI.Input_Count.value;
		_Value[3]=StoneUI.Input_Arena_ArenaPassword.value;
		JsonEvent.getInstance().SendJsonMsg(_Key ,_Value,MsgID.STONE.APPLY_ARENA);
    }
    private void OnBtn_CancelArenaClick(GameObject go)
    {
		StoneUI.Toggle_Challenge.value=true;
		OnToggle_ChallengeClick(this.gameObject);
        
    }
    private void OnBtn_MyArenaClick(GameObject go)
    {
		// The button on the "created" panel moves to the challenge tab and reloads the list, so
		// the new arena can be seen there.
		StoneUI.Toggle_Challenge.value=true;
		OnToggle_ChallengeClick(this.gameObject);
    }

    private void OnBtn_ChallengeClick(GameObject go)
    {

    }
    private void OnBtn_EndPageClick(GameObject go)
    {
		// Recomputes the page count from the current list, rounding up. For example, 17 arenas
		// give 3 pages, so the last page index is 2. str_listData must not be null here.
		GlobalClass.StoneClass.int_totalPage=0;
		if(GlobalClass.StoneClass.str_listData.Length%8==0)
		{
			GlobalClass.StoneClass.int_totalPage=GlobalClass.StoneClass.str_listData.Length/8;
			if(GlobalClass.StoneClass.str_listData.Length==0)
				GlobalClass.StoneClass.int_totalPage=1;
		}
		else
			GlobalClass.StoneClass.int_totalPage=GlobalClass.StoneClass.str_listData.Length/8+1;
		
		GlobalClass.StoneClass.int_currentPage=GlobalClass.StoneClass.int_totalPage-1;

		// Only the buttons are destroyed here. The rows are cleared and rebuilt when MyUpdate
		// serves the panel-2 request.
		for(int i=0;i<ButtonList.Count;i++){
			Destroy(ButtonList[i]);
		}
		ButtonList.Clear();
		
		GlobalClass.StoneClass.int_panelID = 2;
		GlobalClass.StoneClass.ischangePanel = true;
		
		StoneUI.Label_Pages.text=GlobalClass.StoneClass.int_totalPage.ToString();
		StoneUI.Label_CurrentPage.text=(GlobalClass.StoneClass.int_currentPage+1).ToString();
		
		// Compares the page label texts directly. On the last page, the next and last buttons are
		// disabled before ButtonColorControl sets all four again.
		if(StoneUI.Label_Pages.text == StoneUI.Label_CurrentPage.text)
		{
			StoneUI.Btn_EndPage.GetComponent<UIButton>().isEnabled =false;
			StoneUI.Btn_PageDown.GetComponent<UIButton>().isEnabled =false;
		}
		else if(StoneUI.Label_Pages.text != StoneUI.Label_CurrentPage.text)
		{
			StoneUI.Btn_EndPage.GetComponent<UIButton>().isEnabled =true;
			StoneUI.Btn_PageDown.GetComponent<UIButton>().isEnabled =true;
		}
		
		ButtonColorControl();
    }
    private void OnBtn_FirstPageClick(GameObject go)
    {
		GlobalClass.StoneClass.int_currentPage=0;
		
		for(int i=0;i<ButtonList.Count;i++){
			Destroy(ButtonList[i]);
		}
		ButtonList.Clear();
		
		GlobalClass.StoneClass.int_panelID = 2;
		GlobalClass.StoneClass.ischangePanel = true;
		
		// Uses the stored page count without recomputing it, so it shows the value from the last
		// rebuild or paging action.
		StoneUI.Label_Pages.text=GlobalClass.StoneClass.int_totalPage.ToString();
		StoneUI.Label_CurrentPage.text=(GlobalClass.StoneClass.int_currentPage+1).ToString();

		ButtonColorControl();
    }
    private void OnBtn_PageDownClick(GameObject go)
    {
		GlobalClass.StoneClass.int_totalPage=0;
		if(GlobalClass.StoneClass.str_listData.Length%8==0)
		{
			GlobalClass.StoneClass.int_totalPage=GlobalClass.StoneClass.str_listData.Length/8;
			if(GlobalClass.StoneClass.str_listData.Length==0)
				GlobalClass.StoneClass.int_totalPage=1;
		}
		else
			GlobalClass.StoneClass.int_totalPage=GlobalClass.StoneClass.str_listData.Length/8+1;
	
		// Advances only while pages remain after the current one. With 3 pages, page indices 0 and
		// 1 advance and 2 stays. When nothing advances, only the labels and buttons are refreshed.
		if(GlobalClass.StoneClass.int_currentPage<GlobalClass.StoneClass.int_totalPage-1)
		{
			GlobalClass.StoneClass.int_currentPage++;
			
			for(int i=0;i<ButtonList.Count;i++){
				Destroy(ButtonList[i]);
			}
			ButtonList.Clear();
			
			GlobalClass.StoneClass.int_panelID = 2;
			GlobalClass.StoneClass.ischangePanel = true;
		}
		
		StoneUI.Label_Pages.text=GlobalClass.StoneClass.int_totalPage.ToString();
		StoneUI.Label_CurrentPage.text=(GlobalClass.StoneClass.int_currentPage+1).ToString();
		
		ButtonColorControl();
    }
    private void OnBtn_PageUpeClick(GameObject go)
    {
		// Steps back only from page 1 or later. On page 0 the labels stay as they are and only the
		// button states are evaluated again.
		if(GlobalClass.StoneClass.int_currentPage>0)
		{
			GlobalClass.StoneClass.int_currentPage--;
			
			for(int i=0;i<ButtonList.Count;i++){
				Destroy(ButtonList[i]);
			}
			ButtonList.Clear();
			
			GlobalClass.StoneClass.int_panelID = 2;
			GlobalClass.StoneClass.ischangePanel = true;
			
			StoneUI.Label_Pages.text=GlobalClass.StoneClass.int_totalPage.ToString();
			StoneUI.Label_CurrentPage.text=(GlobalClass.StoneClass.int_currentPage+1).ToString();
		}
		
		ButtonColorControl();
    }
    private void OnBtn_RefreshListClick(GameObject go)
    {
		// Goes back to page 0 and shows only the list panel right away. The arena-info reply then
		// triggers the rebuild through isshowArenaList.
		GlobalClass.StoneClass.int_currentPage=0;
		
		for(int i=0;i<StoneUI.Go_Arena_ChallengePanel.Length;i++)
        {
            StoneUI.Go_Arena_ChallengePanel[i].SetActive(false);
        }
		StoneUI.Go_Arena_ChallengePanel[2].SetActive(true);

		StartCoroutine("ToggleChallengeButton");
    }
    /// <summary>
    /// Sends the arena-info request with the refresh button and challenge tab disabled, then
    /// enables them again after 0.5 s. Clicks during that half second do not send another request.
    /// </summary>
    IEnumerator ToggleChallengeButton()
    {
		StoneUI.Btn_RefreshList.GetComponent<UIButton>().isEnabled=false;
		StoneUI.Toggle_Challenge.GetComponent<UIButton>().isEnabled=false;
		JsonEvent.SendJsonMsg(MsgID.STONE.CHECK_ARENAINFO);
            yield return new WaitForSeconds(0.5f);
            StoneUI.Btn_RefreshList.GetComponent<UIButton>().isEnabled=true;
			StoneUI.Toggle_Challenge.GetComponent<UIButton>().isEnabled=true;

    }
	/// <summary>
	/// Derives all four paging buttons from the page labels, which must hold integers. For example,
	/// page "1" of "3" disables previous and first and enables next and last. A single page
	/// disables all four.
	/// </summary>
	void ButtonColorControl()
	{
		if(int.Parse(StoneUI.Label_CurrentPage.text)==1)
		{
			StoneUI.Btn_PageUp.GetComponent<UIButton>().isEnabled =false;
			StoneUI.Btn_FirstPage.GetComponent<UIButton>().isEnabled =false;
		}
		else
		{
			StoneUI.Btn_PageUp.GetComponent<UIButton>().isEnabled =true;
			StoneUI.Btn_FirstPage.GetComponent<UIButton>().isEnabled =true;
		}


		if(int.Parse(StoneUI.Label_CurrentPage.text)==int.Parse(StoneUI.Label_Pages.text))
		{
			StoneUI.Btn_PageDown.GetComponent<UIButton>().isEnabled =false;
			StoneUI.Btn_EndPage.GetComponent<UIButton>().isEnabled =false;
		}
		else
		{
			StoneUI.Btn_PageDown.GetComponent<UIButton>().isEnabled =true;
			StoneUI.Btn_EndPage.GetComponent<UIButton>().isEnabled =true;
		}
	}
    private void OnBtn_Cancel_ArenaPasswordClick(GameObject go)
    {
		
		// Cancelling the password prompt goes back to a freshly requested list.
		OnToggle_ChallengeClick(this.gameObject);
    }
    private void OnBtn_Sure_ArenaPasswordClick(GameObject go)
    {

		// Sends the arena ID with the password just typed. In the 307 reply, "0" sets the
		// wrong-password flag for ShowTip and "1" opens the challenge confirmation.
		GlobalClass.StoneClass.str_loginPW=StoneUI.Input_Challenge_ArenaPassword.value;

		JsonEvent.getInstance().SendJsonMsg("LoginID","LoginPW",GlobalClass.StoneClass.str_loginID,GlobalClass.StoneClass.str_loginPW, MsgID.STONE.LOGIN_ARENA);
    }
    private void OnBtn_CancelChallengeClick(GameObject go)
    {
		// Goes back to the list without asking the server again. The rows are rebuilt from the
		// cached str_listData.
		GlobalClass.StoneClass.int_panelID = 2;
		GlobalClass.StoneClass.ischangePanel = true;
    }
    private void OnBtn_ChallengeSureClick(GameObject go)
    {
            // Sends the arena ID, the stored password and the gesture code. The 308 reply carries
            // the outcome or an error code.
            string[] _key = new string[3];
            string[] _value = new string[3];
            _key[0] = "LoginID";
            _key[1] = "LoginPW";
            _key[2] = "GestureChoice";

            _value[0] = GlobalClass.StoneClass.str_loginID;
            _value[1] = GlobalClass.StoneClass.str_loginPW;
            _value[2] = GlobalClass.StoneClass.int_GestureChoice.ToString();
            JsonEvent.getInstance().SendJsonMsg(_key, _value,MsgID.STONE.CHALLENGE_ARENA);

    }
    private void OnToggle_Challenge_PaperClick(GameObject go)
    {
		getsture_ChallengeChoice();
    }
    private void OnToggle_Challenge_ScissorClick(GameObject go)
    {
		getsture_ChallengeChoice();
    }
    private void OnToggle_Challenge_StoneClick(GameObject go)
    {
	 	getsture_ChallengeChoice();
    }
	/// <summary>
	/// Reads the challenge toggles in a fixed order, stone then scissor then paper, giving codes 0,
	/// 1 and 2. If none is on, int_GestureChoice keeps its previous value.
	/// </summary>
	void getsture_ChallengeChoice(){

        if (StoneUI.Toggle_Challenge_Stone.GetComponent<UIToggle>().value)
        {
            GlobalClass.StoneClass.int_GestureChoice = 0;
        }
        else if (StoneUI.Toggle_Challenge_Scissor.GetComponent<UIToggle>().value)
        {
            GlobalClass.StoneClass.int_GestureChoice = 1;
        }
        else if (StoneUI.Toggle_Challenge_Paper.GetComponent<UIToggle>().value)
        {
            GlobalClass.StoneClass.int_GestureChoice = 2;
        }
	}

	/// <summary>
	/// Uses the same codes and order as the challenge reader, but reads the create-panel toggles.
	/// The same static field holds both choices, which is why case 0 and case 4 of MyUpdate read
	/// their toggles again.
	/// </summary>
	void getsture_ArenaChoice(){
		
        if (StoneUI.Toggle_Arena_Stone.GetComponent<UIToggle>().value)
        {
            GlobalClass.StoneClass.int_GestureChoice = 0;
        }
        else if (StoneUI.Toggle_Arena_Scissor.GetComponent<UIToggle>().value)
        {
            GlobalClass.StoneClass.int_GestureChoice = 1;
        }
        else if (StoneUI.Toggle_Arena_Paper.GetComponent<UIToggle>().value)
        {
            GlobalClass.StoneClass.int_GestureChoice = 2;
        }
	}
	private void OnBtn_Back5Click(GameObject go)
	{
		// Puts the page label back to "1" and updates the paging buttons before the refresh. The
		// list request resets int_currentPage to 0 to match.
		StoneUI.Label_CurrentPage.text="1";
		ButtonColorControl();
	    OnToggle_ChallengeClick(this.gameObject);
	}
    private void OnBtn_Back6Click(GameObject go)
    {
		// Panel 6 is hidden here because, with panel 2 already active, MyUpdate does not hide the
		// other sub-panels when it serves this request.
		StoneUI.Go_Arena_ChallengePanel[6].SetActive(false);
		StoneUI.Go_Arena_ChallengePanel[2].SetActive(true);

		GlobalClass.StoneClass.int_panelID = 2;
		GlobalClass.StoneClass.ischangePanel = true;
    }

    // 判断密码 易中难
    public void RegexPassword(string _password)
    {
		Regex re1 = new Regex(@"(?=.*[0-9])", RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
		Regex re2 = new Regex(@"(?=.*[a-zA-Z])", RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
		// Matches where a run of one or more printable ASCII characters is followed by a character
		// that is neither a letter nor a digit. "ab!" matches. "!a" does not, because the symbol
		// has no printable character before it.
		Regex re3 = new Regex(@"(?=([\x21-\x7e]+)[^a-zA-Z0-9])", RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);


		// A digit or a letter rates the password weak (red). Both together rate it medium
		// (yellow). Both plus a symbol found by re3, as in "a1!", rate it strong (green).
		if (re1.IsMatch(_password) || re2.IsMatch(_password))
        {
            StoneUI.Label_PasswordTips.text = "密码强度：弱";
            StoneUI.Label_PasswordTips.color = new Color(1, 0, 0);
        }
		if (re1.IsMatch(_password) && re2.IsMatch(_password))
        {
            StoneUI.Label_PasswordTips.text = "密码强度：中";
            StoneUI.Label_PasswordTips.color = new Color(1, 1, 0);
        }
		if (re1.IsMatch(_password) && re2.IsMatch(_password) && re3.IsMatch(_password))
        {
            StoneUI.Label_PasswordTips.text = "密码强度：强";
            StoneUI.Label_PasswordTips.color = new Color(0, 1, 0);
        }
		if (_password == null || _password == "" || _password == string.Empty)
        {
            StoneUI.Label_PasswordTips.text = "需加密请填写密码";
            StoneUI.Label_PasswordTips.color = new Color(1, 1, 1);
        }
    }
    /// <summary>
    /// Raises the disconnect tip. ShowTip keeps the panel up, with the OK button, above other
    /// windows.
    /// </summary>
    public void TestConnection()
    {
        stoneClass.isshowTip = true;
        stoneClass.str_errorCause = "2";
        stoneClass.f_publicTime = 0;
    }
    #endregion

    #region Message
    /// <summary> 
    /// 收到服务器返回数据时调用 
    /// </summary>  
    public void OnExtensionResponse(SocketClass.MessageStruct dataObj)
    {
        // Works from text. A reply without '%' is ignored. Empty segments are dropped when
        // splitting, so the fields start at index 2 only as long as no segment is empty.
        string s = ComClass.ByteToString(dataObj.Data);
        //判断数据结构是否正确 
        if (!s.Contains("%"))
        {
            return;
        }
        string[] _Array = s.Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);
        // Dispatches on the message's main ID as a string. Each case stores data or tip codes and,
        // where needed, requests a panel. The drawing itself is left to MyUpdate and ShowTip.
        switch (dataObj.MainID.ToString())
        {
            case "302":
                PluginsSDK.FinishLevel("Stone_Phone");
                Application.LoadLevel("2_Hall");
                break;
            case "306":
                // A failure copies the server's code into str_errorCause for ShowTip. Success
                // opens the "created" panel and sets the cause to "-1" without raising a tip.
                if (_Array[2] == "0")
                {

					stoneClass.str_errorCause = _Array[3];
                    stoneClass.isshowTip = true;

                }
                else
                {
					GlobalClass.StoneClass.int_panelID = 1;
					GlobalClass.StoneClass.ischangePanel = true;
					stoneClass.str_errorCause = "-1";
                }
                break;
            case "307":
                if (_Array[2] == "0")
                {
                    stoneClass.f_publicTime=0;
					stoneClass.isLoginArenaWrong=true;
                }
                else if (_Array[2] == "1")
                {
                    print("登录擂台成功");
                    GlobalClass.StoneClass.int_panelID = 4;
                    GlobalClass.StoneClass.ischangePanel = true;
                }
                break;
            case "308":
                // Stores the result, both gestures, the bet and the fee for panel 5. Result codes
                // 4, 6, 7, 8, 9 and 10 become tip codes 7, 8, 9, 14, 15 and 12.
                GlobalClass.StoneClass.str_betResult = _Array[2];
                GlobalClass.StoneClass.str_ArenaGesture = _Array[3];
                GlobalClass.StoneClass.str_ChallengeGesture = _Array[4];
                GlobalClass.StoneClass.str_betScore = _Array[5];
				GlobalClass.StoneClass.str_Fee=_Array[6];

                switch (GlobalClass.StoneClass.str_betResult)
                {
                    case "4":
                        stoneClass.str_errorCause = "7";
                        stoneClass.f_publicTime = 0;
                        stoneClass.isshowTip = true;
                        break;
                    case "6":
                        stoneClass.str_errorCause = "8";
                        stoneClass.f_publicTime = 0;
                        stoneClass.isshowTip = true;
                        break;
                    case "7":
                        stoneClass.str_errorCause = "9";
                        stoneClass.f_publicTime = 0;
                        stoneClass.isshowTip = true;
                        break;
                    case "8":
                        stoneClass.str_errorCause = "14";
                        stoneClass.f_publicTime = 0;
                        stoneClass.isshowTip = true;
                        break;
                    case "9":
                        stoneClass.str_errorCause = "15";
                        stoneClass.f_publicTime = 0;
                        stoneClass.isshowTip = true;
                        break;
                    case "10":
                        stoneClass.str_errorCause = "12";
                        stoneClass.f_publicTime = 0;
                        stoneClass.isshowTip = true;
                        break;

                }
                // The result panel opens only if no tip is showing, so a tip raised by the switch
                // above, or one still showing from before, keeps it closed.
                if (!stoneClass.isshowTip)
                {
                    print("进入挑战结果界面 ");
					GlobalClass.StoneClass.int_panelID = 5;
					GlobalClass.StoneClass.ischangePanel = true;
                }

                break;
            case "309":
				GlobalClass.StoneClass.int_currentPage=0;
                // The two leading fields are not list rows, so the row count is _Array.Length - 2.
                // For example, 12 fields give 10 arenas. A reply with no rows still rebuilds the
                // list panel, clearing the old rows and their buttons.
                GlobalClass.StoneClass.str_listData = new string[_Array.Length-2][];
                // Each arena segment is split on ',' into the row layout that MyUpdate and
                // CreateCurrentPageButton read.
                if (GlobalClass.StoneClass.str_listData.Length != 0)
                {
                    for (int i = 0; i < GlobalClass.StoneClass.str_listData.Length; i++)
                    {
                        GlobalClass.StoneClass.str_listData[i] = _Array[i + 2].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                }
                // The rebuild is not done here. MyUpdate turns this flag into a panel-2 request on
                // its next pass.
                stoneClass.isshowArenaList = true;
                break;
            case "310":
                if (_Array.Length > 2)
                {
                    // The first data field holds the player's arenas, separated by '#'. Case 7 of
                    // MyUpdate splits each one on ','.
                    GlobalClass.StoneClass.str_MyArenaData = _Array[2].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
					GlobalClass.StoneClass.int_panelID = 7;
					GlobalClass.StoneClass.ischangePanel = true;
                }
                break;
			case "113":
				// The new score caps the create amount in ChangeInputCount and is also written to
				// the guild panel's point label. That panel's UI must already exist.
				GlobalClass.StoneClass.int_currentTotalScore=int.Parse (_Array[2]);
				ClubDolePanel.ClubDoleUI.Lb_MyPoint.text=GlobalClass.StoneClass.int_currentTotalScore.ToString();
				stoneClass.issetCurrentTotalScore=true;

				break;
            case "154":
                stoneClass.str_LoudSpeaker = _Array[3];
                // Only the text is queued. Colour, type and VIP flag overwrite single fields, and
                // the next label clone reads those fields when MyUpdate creates it.
                LoudSpeakerList_StrStone.Add(_Array[3]);
                stoneClass.str_LoudSpeaker_Color = _Array[4];
                stoneClass.str_LoudSpeaker_type = _Array[5];
				stoneClass.str_LoudSpeaker_VIPorNO = _Array[6];
                break;
            case "10002":
                // Another login was detected. The notice stays up with its OK button, which leads
                // back to the login scene.
                TipsUI.TipsPanel.SetActive(true);
                TipsUI.Label_Tips.text = "本账号已在其他地方登录，如果不是本人操作，请及时修改密码并保护账号信息。";
                TipsUI.Btn_TipsSure.SetActive(true);
                break;

        }
    }
	#endregion

    /// <summary>
    /// Checks the tip state once per frame, using the same self-restarting pattern as
    /// LoudSpeaker_Stone. While isshowTip is set, it shows the text for str_errorCause and counts
    /// f_publicTime up by the frame time. The tip hides after 2 s for the simple codes and 3 s for
    /// the level and VIP codes. For code "2" (disconnected), after 3 s only the flag is cleared, so
    /// the panel stays up until OK is pressed. Codes outside these three groups have no hide rule
    /// here.
    /// </summary>
    IEnumerator ShowTip()
    {
        yield return null;
        if (stoneClass.isshowTip)
        {
            TipsUI.TipsPanel.SetActive(true);
            TipsUI.Btn_TipsSure.SetActive(false);
            if (stoneClass.str_errorCause == "0")
            {
                TipsUI.Label_Tips.text = "擂台名不能为空";
            }
            else if (stoneClass.str_errorCause == "1")
            {
                TipsUI.Label_Tips.text = "擂 台 名 已 存 在";
            }
            else if (stoneClass.str_errorCause == "2")
            {
                // The disconnect tip is moved to the top layer of the window manager so that other
                // windows cannot cover it.
                TipsUI.TipsPanel.GetComponent<UIPanel>().depth = UIMgr.GetInstance().UpDateCurrentLayerNum();
                TipsUI.Btn_TipsSure.SetActive(true);
                TipsUI.Label_Tips.text = "您已断线，请重新登录";
            }
            else if (stoneClass.str_errorCause == "3")
            {
                TipsUI.Label_Tips.text = "擂台点数不够最低标准";
            }
            else if (stoneClass.str_errorCause == "4")
            {
                TipsUI.Label_Tips.text = "密码超过有限长度";
            }
			else if (stoneClass.str_errorCause == "20")
			{
				TipsUI.Label_Tips.text = "密码不能少于4位";
			}
			else if (stoneClass.str_errorCause == "5")
			{
				TipsUI.Label_Tips.text = " 请 选 择 手 势 ";
			}
            else if (stoneClass.str_errorCause == "6")
            {
                TipsUI.Label_Tips.text = "两次输入的密码不同";
            }
            else if (stoneClass.str_errorCause == "7")
            {
                TipsUI.Label_Tips.text = "  擂 台 已 过 期  ";
            }
            else if (stoneClass.str_errorCause == "8")
            {
                TipsUI.Label_Tips.text = "游戏点数少于[FFFF00]" + GlobalClass.HallClass.str_Hall_IntLevel[2] + "[-]擂台点数";
            }
            else if (stoneClass.str_errorCause == "9")
            {
                TipsUI.Label_Tips.text = "不能挑战自己的擂台";
            }
            else if (stoneClass.str_errorCause == "10")
            {
                TipsUI.Label_Tips.text = "擂台名含有特殊字符";
            }
            else if (stoneClass.str_errorCause == "11")
            {
				TipsUI.Label_Tips.text = "等级需达到[FFFF00]" + GlobalClass.HallClass.str_Hall_IntLevel[0] + "级[-]才能摆擂台,\n\r或者成为VIP突破等级限制!";
            }
            else if (stoneClass.str_errorCause == "12")
            {
				TipsUI.Label_Tips.text = "个人资产须保留\n\r[FFFF00]" + GlobalClass.HallClass.str_Hall_IntLevel[3] + "[-]保障点数";
            }
			else if (stoneClass.str_errorCause == "13")
			{
			    TipsUI.Label_Tips.text = "非VIP用户不能\n\r摆有密码的擂台";
			}
			else if (stoneClass.str_errorCause == "14")
			{
                TipsUI.Label_Tips.text = "等级需达到[FFFF00]" + GlobalClass.HallClass.str_Hall_IntLevel[0] + "级[-]才能挑战擂台,\n\r或者成为VIP突破等级限制!";
            }
			else if (stoneClass.str_errorCause == "15")
			{
			    TipsUI.Label_Tips.text = "非VIP用户不能\n\r挑战有密码的擂台";
			}
            else if(stoneClass.str_errorCause =="1001")
            {
                TipsUI.Label_Tips.text = "请先加入公会";
            }
            else
            {
                TipsUI.Label_Tips.text = "未知错误！";
            }
            // Several handlers reset this timer when they raise a tip, and the wrong-password
            // check below uses the same timer.
            stoneClass.f_publicTime += Time.deltaTime;
            if (stoneClass.str_errorCause == "0" || stoneClass.str_errorCause == "1" || stoneClass.str_errorCause == "3" || stoneClass.str_errorCause == "4" || stoneClass.str_errorCause == "20" || stoneClass.str_errorCause == "5" || stoneClass.str_errorCause == "6" || stoneClass.str_errorCause == "7" || stoneClass.str_errorCause == "8" || stoneClass.str_errorCause == "9" || stoneClass.str_errorCause == "10" || stoneClass.str_errorCause == "12" || stoneClass.str_errorCause == "1001")
            {
                if (stoneClass.f_publicTime > 2)
                {
                    TipsUI.TipsPanel.SetActive(false);
                    stoneClass.isshowTip = false;
                    stoneClass.f_publicTime = 0;
                }
            }
            else if (stoneClass.str_errorCause == "11" || stoneClass.str_errorCause == "13" || stoneClass.str_errorCause == "14" || stoneClass.str_errorCause == "15")
            {
                if (stoneClass.f_publicTime > 3)
                {
                    TipsUI.TipsPanel.SetActive(false);
                    stoneClass.isshowTip = false;
                    stoneClass.f_publicTime = 0;
                }
            }
            else if (stoneClass.str_errorCause == "2")
            {
                if (stoneClass.f_publicTime > 3)
                {
                    stoneClass.isshowTip = false;
                    stoneClass.f_publicTime = 0;
                    StopCoroutine("ShowTip");
                }
            }
         
        }
		// The wrong-password notice from reply 307 uses its own flag and hides after 1.5 s.
		// Because it shares f_publicTime with the other tips, a tip running at the same moment
		// also adds to its time.
		if(stoneClass.isLoginArenaWrong)
		{
			TipsUI.TipsPanel.SetActive(true);
			TipsUI.Btn_TipsSure.SetActive(false);
			TipsUI.Label_Tips.text = "密码错误！";
			stoneClass.f_publicTime+=Time.deltaTime;
			if (stoneClass.f_publicTime > 1.5)
			{
				TipsUI.TipsPanel.SetActive(false);
				stoneClass.isshowTip = false;
				stoneClass.f_publicTime = 0;
				stoneClass.isLoginArenaWrong=false;
			}
		}
        // Starts the next run, which waits one frame before it checks again.
        StartCoroutine("ShowTip");
    }
}
