/*
 * Runs the phone layout of a five-area betting game built on NGUI. Awake finds every widget in the
 * scene and wires the button handlers. From then on the panel is driven by server messages:
 * OnExtensionResponse splits each payload on '%' and queues it, and Update handles the oldest one
 * each frame, switching on its first field. The handlers write the shared GlobalClass.FiveClass
 * state, such as bet times, draw history and the drawn card, which TimeRestart/Timeinfo,
 * UpdateLotteryInfo and OpenLottery then show. Update also turns queued loudspeaker texts into
 * scrolling labels and reports payment results; overlays lower the fire and win-count render
 * queues to 3000, and their close handlers restore 3100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Client.UIScript;

public class FivePanelController_Phone : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the newest instance, so other scripts can reach the panel through the
    /// class.
    /// </summary>
    public static FivePanelController_Phone fivepanelcontroller;

    /// <summary>
    /// The widget holders are filled by FiveScene_InitUI; until Awake has run, their fields are not
    /// set.
    /// </summary>
    public UIElement_Phone.FiveElement FiveUI = new UIElement_Phone.FiveElement();
	public UIElement_Phone.TipsElement TipsUI=new UIElement_Phone.TipsElement();
    public UIElement_Phone.RanklingElement RanklingUI = new UIElement_Phone.RanklingElement();
    

    
    /// <summary>
    /// FIFO of parsed server messages. OnExtensionResponse appends to it, and Update handles and
    /// removes only the head each frame, so a burst of messages is spread over several frames.
    /// </summary>
    private List<ServerMsg> serverMsg = new List<ServerMsg>();
    /// <summary>
    /// OpenLottery writes new localPosition curves into this clip on every draw and then plays it
    /// on the Pocker_Color object.
    /// </summary>
    public AnimationClip PockerAnim;
    
    /// <summary>
    /// UpdateLotteryInfo destroys and rebuilds every entry on each call, in history order. The last
    /// entry is the newest draw, which OpenLottery reveals when its animation ends.
    /// </summary>
    private List<GameObject> LotteryRecordList = new List<GameObject>();//中奖历史显示信息（Sprite）列表
    /// <summary>
    /// Message 154 adds texts here. Update turns the head into a label in the same frame and
    /// removes it.
    /// </summary>
    private List<string> LoudSpeakerList_StrFive = new List<string>();//喇叭传送的信息

    //Ranking

    private Dictionary<int, List<GameObject>> Go_RanklingInfoList = new Dictionary<int, List<GameObject>>();
    //LoudSpeaker
    private List<GameObject> LoudSpeakerList_Five = new List<GameObject>();//喇叭传送的信息Lab实例

    public GlobalClass.GameClass gameClass=new GlobalClass.GameClass();
   
    /// <summary>
    /// Starts true and is cleared the first time board 0 is opened, so GET_TOPLIST is requested
    /// only once for each instance of this component.
    /// </summary>
    private bool bGetRankingMsg = true;


    /// <summary>
    /// FiveU_AddButtonEnvent registers handlers on the objects that FiveScene_InitUI stores, so the
    /// two calls must keep this order.
    /// </summary>
    void Awake()
    {
        fivepanelcontroller = this;
        FiveScene_InitUI();//初始化
        FiveU_AddButtonEnvent();
    }
    // Use this for initialization
    void Start()
    {

		// These two buttons stay hidden until a 203 reply with code "4" shows them;
		// OnBtn_CloseTipsPanelClick hides them again.
		TipsUI.Btn_CloseTipsPanel.SetActive(false);
		TipsUI.Btn_BecomeVIP.SetActive(false);

		// The loudspeaker background appears only through PlayFireAnim, once a broadcast arrives.
		FiveUI.Go_LoudSpeakerBg.SetActive(false);

		// The delay indicator is driven by the 175 reply to the NetDelay probe.
		FiveUI.Go_NetDelay.SetActive(false);

		// While this is true, the 202 state is laid out without hiding the newest history card and
		// without starting OpenLottery. Five_InitSet clears it at the end of that first setup.
		GlobalClass.FiveClass.isFirstInitSet = true;//第一次请求

		// The odds, chip values, timer, history and the player's points are parsed in Update's 202
		// case and applied by Five_InitSet.
		JsonEvent.SendJsonMsg(MsgID.WXHH.GET_CONFIG);//显示开奖人员信息

		// Both borders stay hidden until UpdateLotteryInfo finds a drawn color; TimeRestart hides
		// them again when betting opens.
		FiveUI.Go_Sprite_Border.SetActive(false);//投注选择框
		FiveUI.Go_Sprite_PokerBorder.SetActive(false);//当前扑克牌选择框

		FiveUI.Go_WinInfo.SetActive(false);
		FiveUI.Go_WinInfo.GetComponent<PlayAudioForEnable>().playOnAwake = true;
		// Random.Range with int bounds excludes the upper bound, so this picks a sprite from
		// Five_girl0 to Five_girl4.
		FiveUI.Sprite_LotteryResult.spriteName = "Five_girl" + UnityEngine.Random.Range(0, 5);

        // The result card has two corner number labels and two suit sprites (indexes 0 and 1).
        // They stay hidden until a drawn card is shown.
        for (int i = 0; i < 2; i++)
        {
			FiveUI.Label_LotteryNum[i].gameObject.SetActive(false);
			FiveUI.Sprite_LotteryColor[i].gameObject.SetActive(false);
		}
		//延时发一次信息，隔30S查看网络延迟
		InvokeRepeating("NetDelay", 3.0f, 30.0f);

        //根据等级屏蔽周排行
        RanklingUI.Toggle_Ranklist[2].gameObject.SetActive(false);

    }
	
    //初始化UI
    private void FiveScene_InitUI()
    {
        // GameObject.Find returns only active objects, so these panels must be active in the scene
        // when Awake runs; the next lines hide three of them.
        FiveUI.Go_FivePanel = GameObject.Find("FivePanel");
        FiveUI.Go_LoudSpeakerPanel = GameObject.Find("LoudSpeakerPanel");
        FiveUI.Go_HelpPanel = GameObject.Find("HelpPanel");
        TipsUI.TipsPanel = GameObject.Find("TipsPanel");
        RanklingUI.Go_RanklingPanel = GameObject.Find("RanklingPanel");

        FiveUI.Go_HelpPanel.SetActive(false);
        RanklingUI.Go_RanklingPanel.SetActive(false);
        TipsUI.TipsPanel.SetActive(false);

        //-FivePanel--------------------------------------

        FiveUI.Btn_bet = new GameObject[5];
        // The index j matches the numeric suffix of each child name, such as Btn_bet2 and
        // Label_BetCount2. Handlers and server fields use the same 0–4 index for a bet area.
        FiveUI.Label_BetCount = new UILabel[5];
        FiveUI.Label_AllCount = new UILabel[5];
        FiveUI.Lb_Odds = new UILabel[5];
        for (int i = FiveUI.Btn_bet.Length, j = 0; j < i; j++)
        {
            FiveUI.Btn_bet[j] = FiveUI.Go_FivePanel.transform.Find("Go_BetButton/Btn_bet" + j).gameObject;
            FiveUI.Label_BetCount[j] = FiveUI.Go_FivePanel.transform.Find("Go_BetCountLabel/Label_BetCount" + j).GetComponent<UILabel>();
            FiveUI.Label_AllCount[j] = FiveUI.Go_FivePanel.transform.Find("Go_AllCountLabel/Label_AllCount" + j).GetComponent<UILabel>();
            FiveUI.Lb_Odds[j] = FiveUI.Go_FivePanel.transform.Find("Go_Odds/Lb_Odds" + j).GetComponent<UILabel>();
        }
        // The three chip-value toggles. Index j selects the amount in str_Count_Group, and j is
        // also sent to the server as the bet ID.
        FiveUI.Toggle_Count = new UIToggle[3];
        for (int i = FiveUI.Toggle_Count.Length, j = 0; j < i; j++)
        {
            FiveUI.Toggle_Count[j] = FiveUI.Go_FivePanel.transform.Find("Go_CountToggle/Toggle_Count" + j).GetComponent<UIToggle>();
        }

        // Six history statistic labels. UpdateLabel_Inning fills them from str_Inning_Group, using
        // the same index.
        FiveUI.Label_Inning = new UILabel[6];
        for (int i = FiveUI.Label_Inning.Length, j = 0; j < i; j++)
        {
            FiveUI.Label_Inning[j] = FiveUI.Go_FivePanel.transform.Find("Go_LabelInning/Label_Inning" + j).GetComponent<UILabel>();
        }

        //充值
        FiveUI.Btn_Pay = FiveUI.Go_FivePanel.transform.Find("Btn_Pay").gameObject;
        // The shop button is visible only when the SDK flag allows a shop.
        if (GlobalClass.SDKType.bShowShop)
        {
            FiveUI.Btn_Pay.SetActive(true);
        }
        else
        {
            FiveUI.Btn_Pay.SetActive(false);
        }

        //帮助
        FiveUI.Btn_Help = FiveUI.Go_FivePanel.transform.Find("Btn_Help").gameObject;
        //退出
        FiveUI.Btn_QuitFive = FiveUI.Go_FivePanel.transform.Find("Btn_QuitFive").gameObject;
        //样式控制
        FiveUI.UIP_LnningControl = FiveUI.Go_FivePanel.transform.Find("UIP_LnningControl").GetComponent<UIPopupList>();
        //排行
        FiveUI.Btn_Ranking = FiveUI.Go_FivePanel.transform.Find("Btn_Ranking").gameObject;
        //中奖扑克记录
        FiveUI.Sprite_LotteryRecord = FiveUI.Go_FivePanel.transform.Find("Sprite_LotteryRecord").GetComponent<UISprite>();

        //投注区域选中框
        FiveUI.Go_Sprite_Border = FiveUI.Go_FivePanel.transform.Find("Sprite_Border").gameObject;
        //开奖扑克选中框
        FiveUI.Go_Sprite_PokerBorder = FiveUI.Go_FivePanel.transform.Find("Sprite_PokerBorder").gameObject;

        //中奖区域
        FiveUI.Go_LotteryInfo = FiveUI.Go_FivePanel.transform.Find("Go_LotteryInfo").gameObject;
        
		//倒计时
        FiveUI.Sprite_Time = FiveUI.Go_FivePanel.transform.Find("Go_Time/Sprite_Time").GetComponent<UISprite>();
        // Timeinfo treats this label's text as the countdown value and decrements it once a
        // second.
        FiveUI.Label_Time = FiveUI.Go_FivePanel.transform.Find("Go_Time/Label_Time").GetComponent<UILabel>();

        //信息区域
        FiveUI.Label_MyCount = FiveUI.Go_FivePanel.transform.Find("Label_MyCount").GetComponent<UILabel>();
        // Update's 206 case activates this group after a win; TimeRestart hides it when a new
        // phase begins.
        FiveUI.Go_WinInfo = FiveUI.Go_FivePanel.transform.Find("Go_WinInfo").gameObject;//中奖区域
        FiveUI.Label_WinCount = FiveUI.Go_WinInfo.transform.Find("Label_WinCount").GetComponent<UILabel>();

        //两个背景的喇叭
        FiveUI.Go_LoudSpeakerBg = FiveUI.Go_FivePanel.transform.Find("Go_LoudSpeakerBg").gameObject;
        
        //背景对象特效
        FiveUI.Go_Fire = FiveUI.Go_FivePanel.transform.Find("Go_Fire").gameObject;
        // sharedMaterial changes the material asset itself, so every renderer that uses it follows
        // the renderQueue changes made by the overlay handlers.
        FiveUI.M_Fire = FiveUI.Go_Fire.GetComponent<Renderer>().sharedMaterial;
        FiveUI.M_Fire.renderQueue = 3100;
        //开奖牌的显示内容（Sprite）
        FiveUI.Sprite_LotteryResult = FiveUI.Go_FivePanel.transform.Find("Sprite_LotteryResult").GetComponent<UISprite>();
        //开奖(扑克翻牌)
        FiveUI.Audio_LotteryResult = Resources.Load("MusicPrefabs/Restart") as AudioClip;
        // One label and one sprite for each of the two corners of the result card. Five_InitSet
        // and OpenLottery fill both in the same way.
        FiveUI.Label_LotteryNum = new UILabel[2];
        FiveUI.Sprite_LotteryColor = new UISprite[2];
        for (int i = 0; i < 2; i++)
        {
            FiveUI.Label_LotteryNum[i] = FiveUI.Sprite_LotteryResult.transform.Find("Label_LotteryNum" + i).GetComponent<UILabel>();
            FiveUI.Sprite_LotteryColor[i] = FiveUI.Sprite_LotteryResult.transform.Find("Sprite_LotteryColor" + i).GetComponent<UISprite>();
        }
        FiveUI.Go_Win_Count = FiveUI.Go_FivePanel.transform.Find("Win_Count").gameObject;
        // The legacy particle emitter starts with emission off; Emit_Play switches it on for a
        // short burst after a win.
        FiveUI.Pe_Win_Count = FiveUI.Go_Win_Count.GetComponent<ParticleEmitter>();
        FiveUI.M_Win_Count = FiveUI.Go_Win_Count.GetComponent<Renderer>().sharedMaterial;
        FiveUI.Go_AddCount = FiveUI.Go_FivePanel.transform.Find("Go_AddCount").gameObject;

        // 3100 is the value that the close handlers restore. Handlers that open an overlay set
        // 3000.
        FiveUI.M_Win_Count.renderQueue = 3100;
        FiveUI.Pe_Win_Count.emit = false;

        // The indicator belongs to a separate NetDelayPanel, not to FivePanel.
        FiveUI.Go_NetDelay = GameObject.Find("NetDelayPanel/Go_NetDelay").gameObject;

        // One suit model for each value of str_LotteryPocker_Color (0–4). OpenLottery shows only
        // the model of the drawn color and hides it again when done.
        FiveUI.Go_Poker_Color = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            FiveUI.Go_Poker_Color[i] = FiveUI.Sprite_LotteryResult.transform.Find("Pocker_Color/Poker_Color" + i).gameObject;
            FiveUI.Go_Poker_Color[i].SetActive(false);
        }


        //-LoudSpeakerPanel-------------------------------

        FiveUI.Label_LoudSpeaker = FiveUI.Go_LoudSpeakerPanel.transform.Find("Label_LoudSpeaker").GetComponent<UILabel>();

        //HelpPanel
        FiveUI.Btn_CloseHelp = FiveUI.Go_HelpPanel.transform.Find("Btn_CloseHelp").gameObject;

        //TipsPanel
        TipsUI.Label_Tips = TipsUI.TipsPanel.transform.Find("Label_Tips").GetComponent<UILabel>();
        // Several handlers hide this Sure button while a tip closes on its own, and then show it
        // again through Timer.
        TipsUI.Btn_TipsSure = TipsUI.TipsPanel.transform.Find("Btn_TipsSure").gameObject;
		TipsUI.Btn_BecomeVIP=TipsUI.TipsPanel.transform.Find("Btn_BecomeVIP").gameObject;
		TipsUI.Btn_CloseTipsPanel = TipsUI.TipsPanel.transform.Find("Btn_CloseTipsPanel").gameObject;

        //排行榜
        RanklingUI.Btn_CloseRanklist = RanklingUI.Go_RanklingPanel.transform.Find("Btn_CloseRanklist").gameObject;

        // Receive stays disabled until GetRankingMsg finds the current user in the top three of
        // board 1 with the reward not yet claimed.
        RanklingUI.Btn_Receive = RanklingUI.Go_RanklingPanel.transform.Find("Btn_Receive").gameObject;
        RanklingUI.Btn_Receive.GetComponent<UIButton>().isEnabled = false;
        
        // Three ranking boards. Every array below is indexed the same way, and board numbers from
        // the server map to these indexes after subtracting 1.
        int cout = 3;

        RanklingUI.Label_RanklistPanel = new GameObject[cout];//日总周排行Lable
        RanklingUI.Label_MyRanklistInfo = new GameObject[cout];//日总周排无信息Label
        RanklingUI.Toggle_Ranklist = new UIToggle[cout];//日总周排行切换
        RanklingUI.MyRanklistInfo = new GameObject[cout];
        RanklingUI.Gr_MyRanklistInfo = new Transform[cout];
        RanklingUI.Go_RanklistInfo = new GameObject[cout];
        // A true flag shows that board's "no entry" label. GetRankingMsg sets the flag to false
        // once an entry for the board arrives.
        RanklingUI.bMyRankingInfo = new bool[cout];
        
        // The three board toggles sit under the Toggle23 child, not directly under the ranking
        // panel.
        Transform toggle23 = RanklingUI.Go_RanklingPanel.transform.Find("Toggle23");
        for (int i = 0; i < cout; i++)
        {
            RanklingUI.Label_RanklistPanel[i] = RanklingUI.Go_RanklingPanel.transform.Find("Label_RanklistPanel" + i).gameObject;//日总周排行Lable
            RanklingUI.Label_MyRanklistInfo[i] = RanklingUI.Go_RanklingPanel.transform.Find("Label_MyRanklistInfo" + i).gameObject;//日总周排无信息Label
            RanklingUI.MyRanklistInfo[i] = RanklingUI.Go_RanklingPanel.transform.Find("RanklistPanel" + i).gameObject;
            RanklingUI.Gr_MyRanklistInfo[i] = RanklingUI.MyRanklistInfo[i].transform.Find("Grid");
            RanklingUI.Go_RanklistInfo[i] = RanklingUI.Go_RanklingPanel.transform.Find("RanklistInfo" + i).gameObject;
            RanklingUI.Toggle_Ranklist[i] = toggle23.Find("Toggle_Ranklist" + i).GetComponent<UIToggle>();//日总周排行切换
            RanklingUI.bMyRankingInfo[i] = true;
        }

        FiveUI.Btn_MyBank = FiveUI.Go_FivePanel.transform.Find("Btn_MyBank").gameObject;
        // The bank and club buttons appear only when their SDK flags are set. TimeRestart and the
        // 204/205 cases enable or disable them by round phase.
        FiveUI.Btn_MyBank.SetActive(GlobalClass.SDKType.bShowBank2);
        FiveUI.Btn_ClubDole = FiveUI.Go_FivePanel.transform.Find("Btn_ClubDole").gameObject;
        FiveUI.Btn_ClubDole.SetActive(GlobalClass.SDKType.bShowClub2);

    }
	
    //添加按钮委托
    public void FiveU_AddButtonEnvent()
    {
        // NGUI's UIEventListener.Get adds or reuses a listener on the object, and assigning
        // onClick replaces any earlier handler.
        UIEventListener.Get(FiveUI.Btn_Pay).onClick = OnBtn_PayClick;
        UIEventListener.Get(FiveUI.Btn_QuitFive).onClick = OnBtn_QuitFiveClick;
        UIEventListener.Get(FiveUI.Btn_Ranking).onClick = OnBtn_RankingClick;
        UIEventListener.Get(FiveUI.Btn_Help).onClick = OnBtn_HelpClick;
        UIEventListener.Get(FiveUI.Btn_CloseHelp).onClick = OnBtn_CloseHelpClick;
        // The bound of 3 matches the three board toggles created in FiveScene_InitUI.
        for (int i = 3, j = 0; j < i; j++)
        {
            UIEventListener.Get(RanklingUI.Toggle_Ranklist[j].gameObject).onClick = OnToggle_RanklistClick;
        }
        // Every bet button shares one handler, which tells the areas apart by the clicked object's
        // name.
        for (int i = FiveUI.Btn_bet.Length, j = 0; j < i; j++)
        {
            UIEventListener.Get(FiveUI.Btn_bet[j]).onClick = OnBtn_betClick;
        }
        for (int i = FiveUI.Toggle_Count.Length, j = 0; j < i; j++)
        {
            UIEventListener.Get(FiveUI.Toggle_Count[j].gameObject).onClick = OnToggle_CountClick;
        }
        //TipsPanel
        UIEventListener.Get(TipsUI.Btn_TipsSure).onClick = OnBtn_TipsSureClick;
		UIEventListener.Get(TipsUI.Btn_BecomeVIP).onClick = OnBtn_BecomeVIPClick;
		UIEventListener.Get(TipsUI.Btn_CloseTipsPanel).onClick = OnBtn_CloseTipsPanelClick;
        //排行榜CloseBtn
        UIEventListener.Get(RanklingUI.Btn_CloseRanklist).onClick = onCloseRanklistClick;

        UIEventListener.Get(RanklingUI.Btn_Receive).onClick = onReceiveClick;

        // Opens the bank window and jumps straight to its draw-money panel.
        UIEventListener.Get(FiveUI.Btn_MyBank).onClick = delegate(GameObject go)
        {
            Win_Bank windows = (Win_Bank)UIMgr.GetInstance().StartWindow(new Intent(typeof(Win_Bank)));
            windows.ShowDrawMoneyPanel();
        };
        UIEventListener.Get(FiveUI.Btn_ClubDole).onClick = delegate(GameObject go)
        {
            Debug.Log("Btn_ClubDole click!");

            //判断玩家是否加入公会
            if (int.Parse(GlobalClass.ClubClass.str_ClubMsgRet) <= 0)
            {
                TipsUI.Label_Tips.text = "请先加入公会";
                TipsUI.TipsPanel.SetActive(true);
                TipsUI.Btn_TipsSure.SetActive(false);
                StartCoroutine(Timer(2.0f));
                return;
            }

            // Passes the points shown on screen to the donation panel.
            ClubDolePanel.clubDolePanel.ShowClubDolePanel(FiveUI.Label_MyCount.text);
        };
    }
    //初始化
    private void Five_InitSet()
    {
        // Runs from Update's 202 case after all GlobalClass.FiveClass fields have been filled.
        // While isFirstInitSet is still true, UpdateLotteryInfo builds the history without hiding
        // the newest card or animating it.
        UpdateLotteryInfo();//更新记录信息
		FiveUI.Label_MyCount.text=GlobalClass.FiveClass.str_MyCount;//我的点数
        // The same point total is mirrored into the club and shop panels, as Update does for later
        // point changes.
        ClubDolePanel.ClubDoleUI.Lb_MyPoint.text = GlobalClass.FiveClass.str_MyCount;
        PropsPanel.PropsUI.Label_Props_TotalScore.text = GlobalClass.FiveClass.str_MyCount;//商店点数
		PropsPanel.PropsUI.Label_Props_NickName.text=GlobalClass.UserInfo.str_UserNickname;//商店昵称
        // Sets str_BetCount and str_BetID from the toggles and then marks the first chip toggle as
        // selected.
        OnToggle_CountClick(FiveUI.Toggle_Count[0].gameObject);//初始化投注点数
        FiveUI.Toggle_Count[0].value = true;

        // A first bet-time field of "0" means betting has closed (TimeRestart disables the bet
        // buttons in this case). The drawn card is then shown at once, not through the OpenLottery
        // animation.
        if (GlobalClass.FiveClass.str_BetTime_Group[0] == "0")
        {
            FiveUI.Sprite_LotteryResult.spriteName = "Five_poker_bg3";
            for (int j = 0; j < 5; j++)
            {
                // Greys the bet labels of every area except the drawn one. When the drawn color is
                // "4", no label is dimmed.
                if (j != int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color) && GlobalClass.FiveClass.str_LotteryPocker_Color != "4")
                {
                    FiveUI.Label_BetCount[j].color = new Color(0.3f, 0.3f, 0.3f);
                }
            }
            for (int i = 0; i < 2; i++)
            {
                FiveUI.Label_LotteryNum[i].text = GlobalClass.FiveClass.str_LotteryNum;
                // Color "4" picks its sprite by number: number "2" gives Five_poker_5, number "1"
                // gives Five_poker_4. Any other color uses its own value, so color "3" gives
                // Five_poker_3.
                if (GlobalClass.FiveClass.str_LotteryPocker_Color == "4" && GlobalClass.FiveClass.str_LotteryNum == "2")
                {
                    FiveUI.Sprite_LotteryColor[i].spriteName = "Five_poker_" + (int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color) + 1);
                }
                else if (GlobalClass.FiveClass.str_LotteryPocker_Color == "4" && GlobalClass.FiveClass.str_LotteryNum == "1")
                {
                    FiveUI.Sprite_LotteryColor[i].spriteName = "Five_poker_" + (int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color));
                }
                else
                {
                    FiveUI.Sprite_LotteryColor[i].spriteName = "Five_poker_" + GlobalClass.FiveClass.str_LotteryPocker_Color;
                }
                FiveUI.Label_LotteryNum[i].gameObject.SetActive(true);
                FiveUI.Sprite_LotteryColor[i].gameObject.SetActive(true);
                // Colors "0" and "2" use black numbers and "1" and "3" dark red; any other color,
                // such as "4", hides the number labels.
                if (GlobalClass.FiveClass.str_LotteryPocker_Color == "0" || GlobalClass.FiveClass.str_LotteryPocker_Color == "2")
                {
                    FiveUI.Label_LotteryNum[i].color = Color.black;
                }
                else if (GlobalClass.FiveClass.str_LotteryPocker_Color == "1" || GlobalClass.FiveClass.str_LotteryPocker_Color == "3")
                {
                    FiveUI.Label_LotteryNum[i].color = new Color(0.556f, 0.02f, 0.01f);
                }
                else
                {
                    FiveUI.Label_LotteryNum[i].gameObject.SetActive(false);
                }
            }
        }
        // From now on, a 204 draw hides the newest history card and plays OpenLottery.
        GlobalClass.FiveClass.isFirstInitSet = false;
    }

    /// <summary>
    /// Lowers both effect materials to 3000 while the ranking panel is open, then shows board 0 by
    /// running the toggle handler directly.
    /// </summary>
    private void OnBtn_RankingClick(GameObject go)
    {
        FiveUI.M_Win_Count.renderQueue = 3000;
        FiveUI.M_Fire.renderQueue = 3000;
        RanklingUI.Go_RanklingPanel.SetActive(true);
        OnToggle_RanklistClick(RanklingUI.Toggle_Ranklist[0].gameObject);//默认叫当日排行榜
    }

    /// <summary>
    /// The server's 207 reply decides the result: "1" loads the hall scene, "0" shows a failure
    /// tip.
    /// </summary>
    private void OnBtn_QuitFiveClick(GameObject go)
    {
        JsonEvent.SendJsonMsg(MsgID.WXHH.EXIT_ROOM);
    }

    //打开商城
    private void OnBtn_PayClick(GameObject _go)
    {
        PropsPanel.PropsUI.Go_PropsPanel.SetActive(true);
        FiveUI.M_Win_Count.renderQueue = 3000;
        FiveUI.M_Fire.renderQueue = 3000;
    }

    //打开帮助界面
    private void OnBtn_HelpClick(GameObject _go)
    {
        FiveUI.M_Win_Count.renderQueue = 3000;
        FiveUI.M_Fire.renderQueue = 3000;
        FiveUI.Go_HelpPanel.SetActive(true);
    }
    //关闭帮助界面
    private void OnBtn_CloseHelpClick(GameObject _go)
    {
        FiveUI.M_Win_Count.renderQueue = 3100;
        FiveUI.M_Fire.renderQueue = 3100;
        FiveUI.Go_HelpPanel.SetActive(false);
    }

    //投注点区域选择
    void OnBtn_betClick(GameObject go)
    {
        // Compares the clicked object's name with Btn_bet0–Btn_bet4 to find the area index.
        // Nothing is sent while no chip has been chosen (str_BetID is null).
        for (int i = FiveUI.Btn_bet.Length, j = 0; j < i; j++)
        {
            if (go.name == "Btn_bet" + j && GlobalClass.FiveClass.str_BetID != null)
            {
                // Spawns a floating "+amount" copy of the Go_AddCount template above the area, at
                // x = -40 + j*90 (area 2 gives 140), and destroys it after 2 seconds.
                GameObject go_AddCount = (GameObject)GameObject.Instantiate(FiveUI.Go_AddCount, FiveUI.Go_AddCount.transform.localPosition, Quaternion.identity);
                go_AddCount.transform.parent = FiveUI.Go_FivePanel.transform;
                go_AddCount.transform.localScale = Vector3.one;
                go_AddCount.transform.localPosition = new Vector3(-40 + j * 90, -150, 0);
                go_AddCount.transform.Find("Label_AddCount").GetComponent<UILabel>().text = "+" + GlobalClass.FiveClass.str_BetCount;
                GameObject.Destroy(go_AddCount, 2.0f);
                // Sends the area index and the chip ID; Update's 203 case handles the reply and
                // adds the accepted amount to that area's label.
                JsonEvent.getInstance().SendJsonMsg("PokerID", "BetID", j.ToString(), GlobalClass.FiveClass.str_BetID, MsgID.WXHH.BET_POKER);
            }
        }

    }
    //投注点数选择
    void OnToggle_CountClick(GameObject go)
    {
        // Every toggle is checked, so if more than one reports value true, the highest index wins.
        // Its amount from str_Count_Group and its index become the current chip.
        for (int i = FiveUI.Toggle_Count.Length, j = 0; j < i; j++)
        {
            if (FiveUI.Toggle_Count[j].value)
            {
                GlobalClass.FiveClass.str_BetCount = GlobalClass.FiveClass.str_Count_Group[j];
                GlobalClass.FiveClass.str_BetID = j.ToString();
            }
        }
    }

	//“确定”款按钮，用于跳转提示
	void OnBtn_TipsSureClick(GameObject go)
    {
        // Checks run in a fixed order: the iOS pay-error flag first, then the maintenance flag
        // "0", which leaves the room, and only then the tip text.
        if (GlobalPanel.isPayError)
        {
            GlobalPanel.isPayError = false;
            TipsUI.TipsPanel.SetActive(false);
            return;
        }
        if (GlobalClass.FiveClass.str_SystemMaintenance == "0")
        {
            OnBtn_QuitFiveClick(this.gameObject);
        }
        else
        {
            // These texts are the exact strings set by Update's payment branch. After a successful
            // payment, the balance and VIP state are requested again.
            if (TipsUI.Label_Tips.text == "订单支付成功！\r\n稍后到账！" || TipsUI.Label_Tips.text == "正在处理中.." || TipsUI.Label_Tips.text == "订单支付失败！" || TipsUI.Label_Tips.text == "用户中途取消！" || TipsUI.Label_Tips.text == "网络连接出错！")
            {
                TipsUI.TipsPanel.SetActive(false);
                if (TipsUI.Label_Tips.text == "订单支付成功！\r\n稍后到账！")
                {
                    JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
                    JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);
                }
            }
            else
            {
                // The purchase confirmation text. The isBuyScore or isBuyVip flag decides which
                // product ID goes to the Android payment call, and the used flag is cleared.
                if (TipsUI.Label_Tips.text == "确定购买？")
                {
                    if (GlobalClass.GameClass.isBuyScore)//确定购买点数
                    {
                        GlobalClass.GameClass.isBuyScore = false;
                        SendMsgForWebService.SendPayAndroid(GlobalClass.GameClass.str_ScoreIDindex, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, 0, null);
                    }
                    else if (GlobalClass.GameClass.isBuyVip)
                    {
                        GlobalClass.GameClass.isBuyVip = false;
                        SendMsgForWebService.SendPayAndroid(GlobalClass.TaskClass.str_VIPID, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, 0, null);
                    }
                    TipsUI.TipsPanel.SetActive(false);
                }
                else
                {
                    // Any other text, such as the duplicate-login and disconnect tips, leads back
                    // to the login scene; every window opened through UIMgr is destroyed as well.
                    GlobalClass.LoginClass.isclearEdit = true;
                    PluginsSDK.FailLevel("Five_Phone");
                    Application.LoadLevel("1_Login");
                    UIMgr.GetInstance().DestroyAllWindow();
                    Debug.Log("信息确定按钮");
                }
            }
        }
	}
	
	//“成为VIP”按钮，用于跳转提示
	void OnBtn_BecomeVIPClick(GameObject _go)
	{
		// Opens the shop on its VIP tab and then closes the tip as the close button would.
		PropsPanel.PropsUI.Go_PropsPanel.SetActive(true);
		PropsPanel.PropsUI.Toggle_GameVIP.value=true;
		PropsPanel.PropsUI.Toggle_GameScore.value=false;
		PropsPanel.OnToggle_GameVIPClick(this.gameObject);
		OnBtn_CloseTipsPanelClick(this.gameObject);
	}
	
	//“成为VIP、点击其他地方的”按钮，用于跳转提示
	void OnBtn_CloseTipsPanelClick(GameObject _go)
	{
		// Restores the effect materials to 3100 and hides the VIP and close buttons that the
		// level-limit tip showed.
		FiveUI.M_Win_Count.renderQueue = 3100;
		FiveUI.M_Fire.renderQueue = 3100;
		TipsUI.TipsPanel.SetActive(false);
		TipsUI.Btn_CloseTipsPanel.SetActive(false);
		TipsUI.Btn_BecomeVIP.SetActive(false);
	}

    /// <summary>
    /// Requests the ranking reward. Update's 209 case passes the reply to GetConvertgMsg.
    /// </summary>
    void onReceiveClick(GameObject go)
    {
        JsonEvent.getInstance().SendJsonMsg("KEY", "2", MsgID.WXHH.TOP_AWARD);
    }



    //关闭排行榜
    void onCloseRanklistClick(GameObject go)
    {
        // Restores both effect materials to 3100, as the other overlay close handlers do.
        FiveUI.M_Win_Count.renderQueue = 3100;
        FiveUI.M_Fire.renderQueue = 3100;
        RanklingUI.Go_RanklingPanel.SetActive(false);
    }

    /// <summary>
    /// Plays the Fire animation after 2 seconds and shows the loudspeaker background 1 second
    /// later. Update starts this only while that background is inactive.
    /// </summary>
    IEnumerator PlayFireAnim()
    {
        yield return new WaitForSeconds(2.0f);
        FiveUI.Go_Fire.GetComponent<Animation>().Play("Fire");
        yield return new WaitForSeconds(1.0f);
        FiveUI.Go_LoudSpeakerBg.SetActive(true);
    }
    IEnumerator PlayLoudSpeaker()
    {
        // Waits 2.6 seconds before the first scroll step. Later labels need no extra start,
        // because the running LoudSpeaker chain reaches them.
        yield return new WaitForSeconds(2.6f);
        StartCoroutine("LoudSpeaker");
    }

    //control movement of LoudSpeaker
    IEnumerator LoudSpeaker()
    {
        // One scroll step per frame. The coroutine restarts itself by name at the end instead of
        // looping, and it always moves only the head label in LoudSpeakerList_Five.
        yield return null;
        // A time of 0 marks a label that has not started, so its x resets to 340. Update and the
        // removal branch set the time to 0 for each new head.
        if (GlobalClass.FiveClass.f_LoudSpeakerTime == 0.0f)
        {
            GlobalClass.FiveClass.int_LoudSpeaker_x = 340;
            LoudSpeakerList_Five[0].transform.localPosition = new Vector3(340, 162, 0);
        }
        GlobalClass.FiveClass.f_LoudSpeakerTime += Time.deltaTime;
        // These checks read the position from before this frame's move. Trace from 340 at 6 per
        // frame: ... -68, -74; on the next frame -74 is still above -76 (→ -80) and inside [-77,
        // -71] (→ -86), so the coroutine waits 3 seconds. After that, x is below -76 and the label
        // moves 1 per frame.
        if (LoudSpeakerList_Five[0].transform.localPosition.x < -76)
        {
            GlobalClass.FiveClass.int_LoudSpeaker_x--;
        }
        else if (LoudSpeakerList_Five[0].transform.localPosition.x > -76)
        {
            GlobalClass.FiveClass.int_LoudSpeaker_x -= 6;
        }
        if (LoudSpeakerList_Five[0].transform.localPosition.x <= -71)
        {
            if (LoudSpeakerList_Five[0].transform.localPosition.x >= -77)
            {
                GlobalClass.FiveClass.int_LoudSpeaker_x -= 6;
				yield return new WaitForSeconds(3.0f);//停顿3S
            }
        }
        LoudSpeakerList_Five[0].transform.localPosition = new Vector3(GlobalClass.FiveClass.int_LoudSpeaker_x, 162, 0);
        // Once the label has moved fully past -150 minus its width, it is destroyed and removed.
        // Resetting the time lets the next label start again at 340; with no labels left, the
        // background is hidden.
        if (LoudSpeakerList_Five[0].transform.localPosition.x < -150 - LoudSpeakerList_Five[0].GetComponent<UILabel>().width)
        {
            Destroy(LoudSpeakerList_Five[0]);
            LoudSpeakerList_Five.Remove(LoudSpeakerList_Five[0]);
            if (LoudSpeakerList_Five.Count == 0)
            {
                FiveUI.Go_LoudSpeakerBg.SetActive(false);
                GlobalClass.FiveClass.f_LoudSpeakerTime = 0.0f;
            }
            else
            {
                GlobalClass.FiveClass.f_LoudSpeakerTime = 0.0f;
            }
        }
        // The chain continues only while a label remains and the head has not gone past -170 minus
        // its width. When it ends, a later broadcast starts a new chain through PlayLoudSpeaker.
        if (LoudSpeakerList_Five.Count != 0)
        {
            if (LoudSpeakerList_Five[0].transform.localPosition.x > -170 - LoudSpeakerList_Five[0].GetComponent<UILabel>().width)
            {
                StartCoroutine("LoudSpeaker");
            }
        }
    }

    /// <summary>
    /// Finds the board whose toggle is on, hides all three boards, then shows the chosen board. Its
    /// "no entry" label shows only while bMyRankingInfo is true for that board.
    /// </summary>
    void OnToggle_RanklistClick(GameObject _go)
    {
        for (int i = RanklingUI.Toggle_Ranklist.Length, j = 0; j < i; j++)
        {
            if (RanklingUI.Toggle_Ranklist[j].value)
            {
                for (int k = 0; k < 3; k++)
                {
                    RanklingUI.Label_MyRanklistInfo[k].SetActive(false);
                    RanklingUI.MyRanklistInfo[k].SetActive(false);
                    RanklingUI.Label_RanklistPanel[k].SetActive(false);
                }

                if (j == 0)
                {
                    // The first time board 0 opens, the list is requested and board 0's toggle is
                    // disabled for 0.8 seconds. Toggle_RanklistClick then re-enables all three
                    // toggles.
                    if (bGetRankingMsg)
                    {
                        bGetRankingMsg = false;
                        JsonEvent.SendJsonMsg(MsgID.WXHH.GET_TOPLIST);
                        
                        RanklingUI.Toggle_Ranklist[j].GetComponent<UIButton>().isEnabled = false;
                        Invoke("Toggle_RanklistClick", 0.8f);
                    }
                }

                RanklingUI.MyRanklistInfo[j].SetActive(true);
                RanklingUI.Label_MyRanklistInfo[j].SetActive(RanklingUI.bMyRankingInfo[j]);
                RanklingUI.Label_RanklistPanel[j].SetActive(true);

                // The Receive button is shown only on board 1; GetRankingMsg decides whether it is
                // clickable.
                RanklingUI.Btn_Receive.SetActive(false);
                if (j == 1)
                {
                    RanklingUI.Btn_Receive.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Runs through Invoke 0.8 seconds after the first list request.
    /// </summary>
    void Toggle_RanklistClick()
    {
        for (int i = 0; i < RanklingUI.Toggle_Ranklist.Length; i++)
        {
            RanklingUI.Toggle_Ranklist[i].GetComponent<UIButton>().isEnabled = true;
        }
    }

    //更新显示窗口以前开奖纪录
    void UpdateLotteryInfo()
    {
        //先销毁之前的图片
        if (LotteryRecordList != null)
        {
            // Every old record sprite is destroyed first, so each call rebuilds the full history
            // from str_LotteryRecord_Group.
            foreach (GameObject go in LotteryRecordList)
            {
                Destroy(go);
            }
            LotteryRecordList.Clear();
        }
        Vector3 newLotteryResultPos = new Vector3(-125, 105, 0);
        // Eight records per row. For 19 records, division is 2 and mod is 3: two full rows, then 3
        // records in a third row.
        int mod = GlobalClass.FiveClass.str_LotteryRecord_Group.Length % 8;
        int division = GlobalClass.FiveClass.str_LotteryRecord_Group.Length / 8;

        for (int i = 0; i < division; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                // Slot (row i, column j) sits at x = -125 + j*65, y = 105 - i*31; row 2, column 1
                // gives (-60, 43). OpenLottery uses the same 65/31 steps from a different origin
                // to aim its moving card.
                newLotteryResultPos = new Vector3(-125 + j * 65, 105 - i * 31, 0);
                GameObject go = (GameObject)Instantiate(FiveUI.Sprite_LotteryRecord.gameObject, Vector3.one, Quaternion.identity);
                LotteryRecordList.Add(go);
                go.transform.parent = FiveUI.Go_LotteryInfo.transform;
                go.GetComponent<UISprite>().spriteName = "Five_poker_" + GlobalClass.FiveClass.str_LotteryRecord_Group[i * 8 + j];
                go.transform.localPosition = newLotteryResultPos;
                go.transform.localScale = Vector3.one;
                // After a draw (betting closed, not the first setup), the newest record starts
                // hidden. When the count is a multiple of 8, that record is the last slot of the
                // last full row; OpenLottery makes it visible when its animation ends.
                if (mod == 0 && i == division - 1 && j == 7 && GlobalClass.FiveClass.str_BetTime_Group[0] == "0" && !GlobalClass.FiveClass.isFirstInitSet)
                {
                    go.SetActive(false);
                }
            }
        }
        for (int i = 0; i < mod; i++)
        {
            // The partial row goes below the full rows, at y = 105 - division*31.
            newLotteryResultPos = new Vector3(-125 + i * 65, 105 - division * 31, 0);
            GameObject go = (GameObject)Instantiate(FiveUI.Sprite_LotteryRecord.gameObject, Vector3.one, Quaternion.identity);
            LotteryRecordList.Add(go);
            go.GetComponent<UISprite>().spriteName = "Five_poker_" + GlobalClass.FiveClass.str_LotteryRecord_Group[division * 8 + i];
            go.transform.parent = FiveUI.Go_LotteryInfo.transform;
            go.transform.localPosition = newLotteryResultPos;
            go.transform.localScale = Vector3.one;
            // When the last row is partial, its final record is the newest one and is hidden under
            // the same condition.
            if (i == mod - 1 && GlobalClass.FiveClass.str_BetTime_Group[0] == "0" && !GlobalClass.FiveClass.isFirstInitSet)
            {
                go.SetActive(false);
            }
        }

        // Refreshes the statistic labels from the str_Inning_Group just received.
        UpdateLabel_Inning();

        //更新当前开奖扑克牌显示
        if (GlobalClass.FiveClass.str_LotteryPocker_Color != null && GlobalClass.FiveClass.str_LotteryPocker_Color != String.Empty)
        {

            // The draw border takes the x of the drawn area's bet label; color "4" uses area 4's
            // label.
            FiveUI.Go_Sprite_PokerBorder.SetActive(true);
            FiveUI.Go_Sprite_PokerBorder.transform.localPosition = new Vector3(FiveUI.Label_BetCount[int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color)].transform.localPosition.x, -150, 0);

            FiveUI.Go_Sprite_Border.SetActive(true);

            // On the first setup the card is already shown by Five_InitSet, so the flip animation
            // plays only for draws (204) received after it.
            if (!GlobalClass.FiveClass.isFirstInitSet)
            {
                StartCoroutine("OpenLottery");
            }
        }

        // Restarts the countdown unless the second bet-time field is "0".
        if (GlobalClass.FiveClass.str_BetTime_Group[1] != "0")
        {
            TimeRestart();
        }
    }

    //更新每局游戏输赢比率面板
    public void UpdateLabel_Inning()
    {
        // With the popup on "比率", label 0 shows the raw total and every other label shows its
        // share of it to one decimal, such as 9 of 40 → "22.5%". Otherwise all six labels show raw
        // values. A total of 0 uses float division, which does not throw.
        if (GlobalClass.FiveClass.str_Inning_Group != null)
        {
            for (int i = FiveUI.Label_Inning.Length, j = 0; j < i; j++)
            {
                if (FiveUI.UIP_LnningControl.value == "比率")
                {
                    if (j == 0)
                    {
                        FiveUI.Label_Inning[j].text = GlobalClass.FiveClass.str_Inning_Group[j];
                    }
                    else
                    {
                        FiveUI.Label_Inning[j].text = (float.Parse(GlobalClass.FiveClass.str_Inning_Group[j]) / float.Parse(GlobalClass.FiveClass.str_Inning_Group[0]) * 100).ToString("F1") + "%";
                    }
                }
                else
                {
                    FiveUI.Label_Inning[j].text = GlobalClass.FiveClass.str_Inning_Group[j];
                }
            }
        }
    }

    //重置服务器时间
    void TimeRestart()
    {
        if (FiveUI.Go_WinInfo.activeSelf)
        {
            FiveUI.Go_WinInfo.SetActive(false);
        }
        if (GlobalClass.FiveClass.str_BetTime_Group[0] == "0")
        {
            FiveUI.Label_Time.text = GlobalClass.FiveClass.str_BetTime_Group[1];
            FiveUI.Sprite_Time.spriteName = "Five_time_jssj";
            FiveUI.Btn_MyBank.GetComponent<UIButton>().isEnabled = true;
            FiveUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled = true;
            for (int i = FiveUI.Btn_bet.Length, j = 0; j < i; j++)
            {
                FiveUI.Btn_bet[j].gameObject.GetComponent<UIButton>().isEnabled = false;
                FiveUI.Btn_bet[j].gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            FiveUI.Label_Time.text = GlobalClass.FiveClass.str_BetTime_Group[0];
            FiveUI.Sprite_Time.spriteName = "Five_time_xzsj";
            FiveUI.Btn_MyBank.GetComponent<UIButton>().isEnabled = false;
            FiveUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled = false;
            for (int i = FiveUI.Btn_bet.Length, j = 0; j < i; j++)
            {
                FiveUI.Btn_bet[j].gameObject.GetComponent<UIButton>().isEnabled = true;
                FiveUI.Btn_bet[j].gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            FiveUI.Go_Sprite_Border.SetActive(false);
            FiveUI.Go_Sprite_PokerBorder.SetActive(false);
        }

        // Stopping by name before starting again keeps only one countdown chain running on this
        // component.
        StopCoroutine("Timeinfo");
        StartCoroutine("Timeinfo");
    }

    /// <summary>
    /// Each second, subtracts 1 from the label's integer text and starts the next step. When the
    /// text reaches "0", StopCoroutine by name also stops the step that was just started, so "3"
    /// shows "2", "1", "0" and then stops.
    /// </summary>
    IEnumerator Timeinfo()
    {
        yield return new WaitForSeconds(1.0f);
        FiveUI.Label_Time.text = (int.Parse(FiveUI.Label_Time.text) - 1).ToString();
        StartCoroutine("Timeinfo");
        if (FiveUI.Label_Time.text == "0")
        {
            StopCoroutine("Timeinfo");

            // When the count ends during betting, all five bet buttons and their colliders are
            // disabled; the first button's state stands for the group.
            if (FiveUI.Btn_bet[0].gameObject.GetComponent<UIButton>().isEnabled)
            {
                for (int i = FiveUI.Btn_bet.Length, j = 0; j < i; j++)
                {
                    FiveUI.Btn_bet[j].gameObject.GetComponent<UIButton>().isEnabled = false;
                    FiveUI.Btn_bet[j].gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Plays the flip animation and sound, then moves the drawn suit model onto the newest history
    /// slot. The 0.3, 1.5, 4 and 1 second waits order the steps: corners filled, Piece enabled,
    /// move clip played, model hidden and history card revealed.
    /// </summary>
    IEnumerator OpenLottery()
    {
        FiveUI.Sprite_LotteryResult.GetComponent<Animation>().Play("OpenLottery");
        NGUITools.PlaySound(Resources.Load("MusicPrefabs/Open") as AudioClip);//Sound——开奖
        AnimationClip anim = new AnimationClip();
        anim = PockerAnim;
        Vector3 ve3 = new Vector3(-165, 76, 0);
        // The two loops only keep the position of the last slot. For 19 records that is row 2,
        // column 2: x = -165 + 2*65 = -35, y = 76 - 2*31 = 14.
        int mod = LotteryRecordList.Count % 8;
        int division = LotteryRecordList.Count / 8;
        for (int i = 0; i < division; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (i == division - 1 && j == 7 && mod == 0)
                {
                    ve3 = new Vector3(-165 + j * 65, 76 - i * 31, 0);
                }
            }
        }
        for (int i = 0; i < mod; i++)
        {
            if (i == mod - 1)
            {
                ve3 = new Vector3(-165 + i * 65, 76 - division * 31, 0);
            }
        }
        // Linear curves from 0 at time 0 to the target at time 1, so the model travels to the slot
        // in one second.
        AnimationCurve PockerAnimCure_x = AnimationCurve.Linear(0.0f, 0, 1.0f, ve3.x);
        AnimationCurve PockerAnimCure_y = AnimationCurve.Linear(0.0f, 0, 1.0f, ve3.y);
        AnimationCurve PockerAnimCure_z = AnimationCurve.Linear(0.0f, 0, 1.0f, 0.0f);

        // SetCurve writes into PockerAnim itself, replacing the curves of the previous draw; the
        // clip is added under the name "anim" further down.
        anim.SetCurve("", typeof(Transform), "localPosition.x", PockerAnimCure_x);
        anim.SetCurve("", typeof(Transform), "localPosition.y", PockerAnimCure_y);
        anim.SetCurve("", typeof(Transform), "localPosition.z", PockerAnimCure_z);
        
        // str_LotteryPocker_Color doubles as the index of the suit model to show.
        FiveUI.Go_Poker_Color[int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color)].SetActive(true);
        
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 2; i++)
        {
            FiveUI.Label_LotteryNum[i].text = GlobalClass.FiveClass.str_LotteryNum;
            if (GlobalClass.FiveClass.str_LotteryPocker_Color == "4" && GlobalClass.FiveClass.str_LotteryNum == "2")
            {
                FiveUI.Sprite_LotteryColor[i].spriteName = "Five_poker_" + (int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color) + 1);
                // For color "4", model 4's material is tinted by number: "2" gets the grey colors
                // and "1" the orange ones.
                FiveUI.Go_Poker_Color[4].GetComponent<Renderer>().material.color = new Color(0.8f, 0.8f, 0.8f);
                FiveUI.Go_Poker_Color[4].GetComponent<Renderer>().material.SetColor("_ReflectColor", new Color(0.2f, 0.2f, 0.2f));
                FiveUI.Go_Poker_Color[4].GetComponent<Renderer>().material.SetColor("_SpecColor", new Color(0.9f, 0.9f, 0.9f));
            }
            else if (GlobalClass.FiveClass.str_LotteryPocker_Color == "4" && GlobalClass.FiveClass.str_LotteryNum == "1")
            {
                FiveUI.Sprite_LotteryColor[i].spriteName = "Five_poker_" + (int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color) );
                FiveUI.Go_Poker_Color[4].GetComponent<Renderer>().material.color = new Color(0.53f, 0.2f, 0f);
                FiveUI.Go_Poker_Color[4].GetComponent<Renderer>().material.SetColor("_ReflectColor", new Color(1f, 0.9f, 0f));
                FiveUI.Go_Poker_Color[4].GetComponent<Renderer>().material.SetColor("_SpecColor", new Color(1f, 0.5f, 0f));
            }
            else
            {
                FiveUI.Sprite_LotteryColor[i].spriteName = "Five_poker_" + GlobalClass.FiveClass.str_LotteryPocker_Color;
            }
            FiveUI.Label_LotteryNum[i].gameObject.SetActive(true);
            FiveUI.Sprite_LotteryColor[i].gameObject.SetActive(true);
            // Same number coloring as in Five_InitSet: black for "0" and "2", dark red for "1" and
            // "3", hidden otherwise.
            if (GlobalClass.FiveClass.str_LotteryPocker_Color == "0" || GlobalClass.FiveClass.str_LotteryPocker_Color == "2")
            {
                FiveUI.Label_LotteryNum[i].color = Color.black;
            }
            else if (GlobalClass.FiveClass.str_LotteryPocker_Color == "1" || GlobalClass.FiveClass.str_LotteryPocker_Color == "3")
            {
                FiveUI.Label_LotteryNum[i].color = new Color(0.556f, 0.02f, 0.01f);
            }
            else
            {
                FiveUI.Label_LotteryNum[i].gameObject.SetActive(false);
            }
        }
		FiveUI.Sprite_LotteryResult.spriteName="Five_poker_bg3";
        yield return new WaitForSeconds(1.5f);//改变颜色
        // Enables the Piece component on the drawn model after 1.5 seconds; the following 4-second
        // wait comes before the move clip.
        FiveUI.Go_Poker_Color[int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color)].GetComponent<Piece>().enabled = true;
        yield return new WaitForSeconds(4f);//显示数字

        FiveUI.Sprite_LotteryResult.transform.Find("Pocker_Color").GetComponent<Animation>().AddClip(anim, "anim");
        FiveUI.Sprite_LotteryResult.transform.Find("Pocker_Color").GetComponent<Animation>().Play("anim");
        yield return new WaitForSeconds(1f);

        // Hides the model and reveals the newest history card that UpdateLotteryInfo hid, so the
        // card seems to land in its slot.
        FiveUI.Go_Poker_Color[int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color)].SetActive(false);
        LotteryRecordList[LotteryRecordList.Count - 1].gameObject.SetActive(true);
    }

    /// <summary>
    /// Started by the 205 new-round case. It reverses the card, hides its corners after 1 second
    /// and picks a new random Five_girl sprite.
    /// </summary>
    IEnumerator CloseLottery()
    {
        FiveUI.Sprite_LotteryResult.GetComponent<Animation>().Play("CloseLottery");
        NGUITools.PlaySound(FiveUI.Audio_LotteryResult);
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 2; i++)
        {
            FiveUI.Label_LotteryNum[i].gameObject.SetActive(false);
            FiveUI.Sprite_LotteryColor[i].gameObject.SetActive(false);
        }
        FiveUI.Sprite_LotteryResult.spriteName = "Five_girl" + UnityEngine.Random.Range(0, 5);
    }

    /// <summary>
    /// Emits win particles for 1.2 seconds, starting after a 0.2-second delay.
    /// </summary>
    IEnumerator Emit_Play()
    {
        yield return new WaitForSeconds(0.2f);
        FiveUI.Go_Win_Count.GetComponent<ParticleEmitter>().emit = true;
        yield return new WaitForSeconds(1.2f);
        FiveUI.Go_Win_Count.GetComponent<ParticleEmitter>().emit = false;
    }

    //协程
    IEnumerator Timer(float _f_timer)
    {
        yield return new WaitForSeconds(_f_timer);
        TipsUI.Btn_TipsSure.SetActive(true);
        TipsUI.TipsPanel.SetActive(false);
        FiveUI.M_Win_Count.renderQueue = 3100;
    }

    /// <summary>
    /// Each frame handles at most one queued server message, then one loudspeaker text, the payment
    /// flags and the delay timer, in that order.
    /// </summary>
    void Update()
    {
        if (serverMsg.Count > 0 && serverMsg[0] != null)
        {
            // Field 0 is the message code. The other fields are positional, so each case reads its
            // own indexes.
            switch (serverMsg[0].str_Param[0])
            {
                // Field 2 is the new point total, shown on this panel and in the shop and club
                // panels.
                case "113":
                    GlobalClass.FiveClass.str_MyCount = serverMsg[0].str_Param[2];
                    FiveUI.Label_MyCount.text = serverMsg[0].str_Param[2];
                    PropsPanel.PropsUI.Label_Props_TotalScore.text = serverMsg[0].str_Param[2];
                    ClubDolePanel.ClubDoleUI.Lb_MyPoint.text = serverMsg[0].str_Param[2];

                    break;
                // The shop catalogue is parsed only while the shop has no buy buttons yet. Field 2
                // holds props and field 3 holds point packs; entries are separated by ';' and
                // values by ','.
                case "150":

                    if (PropsPanel.BuyButtonList.Count == 0)
                    {
                        GlobalClass.GameClass.Str_PropsGroup = serverMsg[0].str_Param[2].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);//;的分割
                        GlobalClass.GameClass.Str_ScoreGroup = serverMsg[0].str_Param[3].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);//;的分割
                        
                        GlobalClass.GameClass.str_PropsId = new string[2];//道具ID
                        GlobalClass.GameClass.str_PropsPrices = new string[GlobalClass.GameClass.Str_PropsGroup.Length];//道具价格
                        GlobalClass.GameClass.str_PropsVIPPrices = new string[GlobalClass.GameClass.Str_PropsGroup.Length];//道具VIP价格
                        GlobalClass.GameClass.str_PropsType = new string[GlobalClass.GameClass.Str_PropsGroup.Length];//道具类型
                        GlobalClass.GameClass.str_PropsName = new string[GlobalClass.GameClass.Str_PropsGroup.Length];//道具名字

                        GlobalClass.GameClass.str_listData = new string[GlobalClass.GameClass.Str_PropsGroup.Length][];//截成字符串数组的道具名称,价格,描述,图标名称值的集合

                        GlobalClass.GameClass.str_ScoreId = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];//点数ID
                        GlobalClass.GameClass.str_ScorePrices = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];//点数价格
                        GlobalClass.GameClass.str_ScoreName = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];//点数名字

                        GlobalClass.GameClass.str_listData2 = new string[GlobalClass.GameClass.Str_ScoreGroup.Length][];//截成字符串数组的点数名称,价格,描述,图标名称值的集合
                        // For a prop entry, value 1 is the price and value 4 the VIP price. For a
                        // point pack, value 0 is the ID and value 1 the price.
                        for (int i = 0; i < GlobalClass.GameClass.Str_PropsGroup.Length; i++)
                        {
                            string[] Str_Props = GlobalClass.GameClass.Str_PropsGroup[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);//‘,’的分割
                            GlobalClass.GameClass.str_PropsPrices[i] = Str_Props[1];
                            GlobalClass.GameClass.str_PropsVIPPrices[i] = Str_Props[4];
                        }
                        for (int i = 0; i < GlobalClass.GameClass.Str_ScoreGroup.Length; i++)
                        {
                            string[] Str_Score = GlobalClass.GameClass.Str_ScoreGroup[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);//‘,’的分割
                            GlobalClass.GameClass.str_ScoreId[i] = Str_Score[0];
                            GlobalClass.GameClass.str_ScorePrices[i] = Str_Score[1];
                        }
                    }
                    break;
                
                // A message with only two fields carries no props, so both amounts become "0".
                // Otherwise field 2 lists "id,amount" pairs separated by ';'.
                case "151":
                    if (serverMsg[0].str_Param.Length == 2)
                    {
                        GlobalClass.GameClass.str_PropsAmount = new string[2];
                        GlobalClass.GameClass.str_PropsAmount[0] = "0";
                        GlobalClass.GameClass.str_PropsAmount[1] = "0";
                    }
                    else
                    {
                        string[] Str_Props_Count = serverMsg[0].str_Param[2].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);//;的分割
                        GlobalClass.GameClass.str_PropsAmount = new string[Str_Props_Count.Length];
                        for (int i = 0; i < Str_Props_Count.Length; i++)
                        {
                            string[] Str_Props_Amount = Str_Props_Count[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);//‘,’的分割
                            GlobalClass.GameClass.str_PropsId[i] = Str_Props_Amount[0];
                            GlobalClass.GameClass.str_PropsAmount[i] = Str_Props_Amount[1];
                        }
                    }
                    // The first two amounts go to the loudspeaker and lucky-charm labels in the
                    // shop.
                    if (GlobalClass.GameClass.str_PropsAmount.Length > 1)
                    {
                        PropsPanel.PropsUI.Label_LoudSpeakerAmount.text = GlobalClass.GameClass.str_PropsAmount[0];//喇叭数量 
                        PropsPanel.PropsUI.Label_LuckyAmount.text = GlobalClass.GameClass.str_PropsAmount[1];//转运符数量
                    }

                    break;
                // Field 4 is the purchase result. A result of "0" reports the purchase to the SDK
                // by prop index and refreshes money and props; any other value except "1" and "2"
                // keeps the previous tip text. The tip then closes after 2 seconds.
                case "152":
                    if (serverMsg[0].str_Param[4] == "0")//购买成功
                    {
                        TipsUI.Label_Tips.text = "购买成功！";
                        if (GlobalClass.GameClass.str_PropsIDindex == "1")//喇叭
                        {
                            PluginsSDK.Buy("1", GlobalClass.GameClass.int_Accountindex, GlobalClass.GameClass.double_PropsPrices);
                        }
                        else if (GlobalClass.GameClass.str_PropsIDindex == "2")//转运符
                        {
                            PluginsSDK.Buy("2", GlobalClass.GameClass.int_Accountindex, GlobalClass.GameClass.double_PropsPrices);
                        }
                        JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
                        JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_PROPS);
                    }
                    else if (serverMsg[0].str_Param[4] == "1")//购买失败
                    {
                        TipsUI.Label_Tips.text = "购买失败！";
                    }
                    else if (serverMsg[0].str_Param[4] == "2")//余额不足
                    {
                        TipsUI.Label_Tips.text = "点数不足！";
                    }

                    TipsUI.TipsPanel.SetActive(true);
                    FiveUI.M_Win_Count.renderQueue = 3000;
                    TipsUI.Btn_TipsSure.SetActive(false);
                    StartCoroutine(Timer(2.0f));
                    break;
                // Fields 3–6 are the text, color, type and VIP flag. The color and VIP flag are
                // global, and the label built later in this same Update reads them.
                case "154":
                    GlobalClass.FiveClass.str_LoudSpeaker = serverMsg[0].str_Param[3];
                    GlobalClass.FiveClass.str_LoudSpeaker_Color = serverMsg[0].str_Param[4];
                    GlobalClass.FiveClass.str_LoudSpeaker_type = serverMsg[0].str_Param[5];
                    GlobalClass.FiveClass.str_LoudSpeaker_VIPorNO = serverMsg[0].str_Param[6];
                    LoudSpeakerList_StrFive.Add(serverMsg[0].str_Param[3]);
                    break;
                // Field 2 "1" marks VIP status and field 3 holds the remaining days.
                case "158":
                    Debug.Log("hall__158_查询玩家VIP状态");
                    if (serverMsg[0].str_Param[2] == "1")//是VIP
                    {
                        GlobalClass.TaskClass.str_VIPStatus = "1";
                        GlobalClass.TaskClass.str_VIPDays = serverMsg[0].str_Param[3];
                    }
                    else
                    {
                        GlobalClass.TaskClass.str_VIPStatus = "0";
                    }
                    break;
                // Reply to the NetDelay probe: timing stops. Above 0.4 seconds the indicator is
                // shown and another probe is scheduled in 3 seconds, besides the 30-second repeat;
                // below 0.4 it is hidden. Exactly 0.4 changes nothing.
                case "175":
                    GlobalClass.ServerInfo.isNetDelayTest = false;
                    if (GlobalClass.ServerInfo.f_NetDelayTime > 0.4f)
                    {
                        FiveUI.Go_NetDelay.SetActive(true);
                        Invoke("NetDelay", 3.0f);
                    }
                    else if (GlobalClass.ServerInfo.f_NetDelayTime < 0.4f)
                    {
                        if (FiveUI.Go_NetDelay.activeSelf)
                        {
                            FiveUI.Go_NetDelay.SetActive(false);
                        }
                    }
                    break;

                // Code 201 is accepted and ignored.
                case "201":
                    break;
                // Full room state: field 2 holds the odds, 3 the chip values, 4 the bet-time
                // group, 5 the statistics, 6 the history codes, 7 the player's points, 8 the
                // player's bets per area and 9 the ';'-separated area totals. The arrays are sized
                // here and filled below before Five_InitSet runs.
                case "202":
                    string[] str_Odds_Group = serverMsg[0].str_Param[2].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    // Exactly five odds values are expected, shown as "x" + value + "倍".
                    for (int i = 0; i < 5; i++)
                    {
                        FiveUI.Lb_Odds[i].text = "x" + str_Odds_Group[i] + "倍";
                    }

                    string[] str_Count_Group = serverMsg[0].str_Param[3].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_Count_Group = new string[str_Count_Group.Length];
                    string[] str_BetTime_Group = serverMsg[0].str_Param[4].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_BetTime_Group = new string[str_BetTime_Group.Length];
                    string[] str_Inning_Group = serverMsg[0].str_Param[5].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_Inning_Group = new string[str_Inning_Group.Length];
                    string[] str_LotteryRecord_Group = serverMsg[0].str_Param[6].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_LotteryRecord_Group = new string[str_LotteryRecord_Group.Length];
                    GlobalClass.FiveClass.str_LotteryRecordNum_Group = new string[str_LotteryRecord_Group.Length];
                    GlobalClass.FiveClass.str_MyCount = serverMsg[0].str_Param[7];
                    string[] str_BetCount_Group = serverMsg[0].str_Param[8].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_BetCount_Group = new string[str_BetCount_Group.Length];
                    string[] Str_AllCount = serverMsg[0].str_Param[9].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);//;的分割
                    // The number before the comma is the label's index; entries may come in any order.
                    for (int i = 0, j = Str_AllCount.Length; i < j; i++)
                    {
                        string[] Str_AllCount_Inde = Str_AllCount[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);       //‘,’分割
                        FiveUI.Label_AllCount[int.Parse(Str_AllCount_Inde[0])].text = Str_AllCount_Inde[1];
                    }
                    for (int i = 0; i < str_Count_Group.Length; i++)
                    {
                        GlobalClass.FiveClass.str_Count_Group[i] = str_Count_Group[i];
                    }
                    //这里是为了重连保持点数按钮数据和服务器一致
                    Invoke("GetToggleCountNum", 0.5f);//0.5秒获取（ui加载需要时间）

                    // The bet-time group holds the phase countdowns in fields 0–1 and the current
                    // drawn color and number in fields 2–3.
                    for (int i = 0; i < str_BetTime_Group.Length; i++)
                    {
                        GlobalClass.FiveClass.str_BetTime_Group[i] = str_BetTime_Group[i];
                    }
                    for (int i = 0; i < str_Inning_Group.Length; i++)
                    {
                        GlobalClass.FiveClass.str_Inning_Group[i] = str_Inning_Group[i];
                    }

                    for (int i = 0; i < str_LotteryRecord_Group.Length; i++)
                    {
                        // Each history code packs the suit above bit 4 and the number in the low 4
                        // bits, and the number is stored in binary. 66 gives suit 66>>4 = 4 and
                        // number 66&15 = 2 → "10", so it becomes suit "5"; 35 gives suit "2" and
                        // number "11".
                        GlobalClass.FiveClass.str_LotteryRecord_Group[i] = (int.Parse(str_LotteryRecord_Group[i]) >> 4).ToString();
                        GlobalClass.FiveClass.str_LotteryRecordNum_Group[i] = Convert.ToString((int.Parse(str_LotteryRecord_Group[i]) & 15), 2);

                        if (GlobalClass.FiveClass.str_LotteryRecord_Group[i] == "4" && GlobalClass.FiveClass.str_LotteryRecordNum_Group[i] == "10")
                        {
                            GlobalClass.FiveClass.str_LotteryRecord_Group[i] = "5";//大王
                        }
                    }

                    GlobalClass.FiveClass.str_LotteryPocker_Color = GlobalClass.FiveClass.str_BetTime_Group[2];
                    GlobalClass.FiveClass.str_LotteryNum = GlobalClass.FiveClass.str_BetTime_Group[3];

                    //转换数字
                    if (GlobalClass.FiveClass.str_LotteryPocker_Color != "4")//大小王不用转换数字了
                    {
                        switch (GlobalClass.FiveClass.str_LotteryNum)
                        {
                            case "10":
                                GlobalClass.FiveClass.str_LotteryNum = "0";
                                break;
                            case "11":
                                GlobalClass.FiveClass.str_LotteryNum = "J";
                                break;
                            case "12":
                                GlobalClass.FiveClass.str_LotteryNum = "Q";
                                break;
                            case "13":
                                GlobalClass.FiveClass.str_LotteryNum = "K";
                                break;
                        }
                    }
                    // The player's own bet for each area is written straight onto that area's
                    // label.
                    for (int i = 0; i < str_BetCount_Group.Length; i++)
                    {
                        GlobalClass.FiveClass.str_BetCount_Group[i] = str_BetCount_Group[i];
                        FiveUI.Label_BetCount[i].text = GlobalClass.FiveClass.str_BetCount_Group[i];
                    }
                    Five_InitSet();//根据服务器信息初始化内容
                    break;
                // Field 2 is the result code. "0" adds field 4 to the label of the area given in
                // field 5 (label "100" with 50 becomes "150") and takes field 3 as the new points,
                // but does not open the tips panel.
                case "203":
                    switch (serverMsg[0].str_Param[2])
                    {
                        case "0":
                            TipsUI.Label_Tips.text = "投注成功！";
                            break;
                        case "1":
                            TipsUI.Label_Tips.text = "投注失败！";
                            break;
                        case "2":
                            TipsUI.Label_Tips.text = "不是投注时间，不可投注！";
                            break;
                        case "3":
                            TipsUI.Label_Tips.text = "点数不足，无法投注！";
                            break;
                        case "4":
                            // The required level comes from the hall's level data, and this tip
                            // carries NGUI color markup.
                            TipsUI.Label_Tips.text = "您的等级需达到[FFFF00]" + GlobalClass.HallClass.str_Hall_IntLevel[1] + "[-]级才能投注！\n\r或者              突破等级限制！";
                            break;
                        case "5":
                            TipsUI.Label_Tips.text = "该花色已达可投注上限！";
                            break;
                        case "6":
                            TipsUI.Label_Tips.text = "投注失败！总投注额已达上限！";
                            break;
                        default:
                            TipsUI.Label_Tips.text = "未知错误：" + serverMsg[0].str_Param[2];
                            Debug.Log("Default case__" + serverMsg[0].str_Param[2]);
                            break;
                    }
                    if (serverMsg[0].str_Param[2] == "0")
                    {
                        FiveUI.Label_BetCount[int.Parse(serverMsg[0].str_Param[5])].text = (int.Parse(FiveUI.Label_BetCount[int.Parse(serverMsg[0].str_Param[5])].text) + int.Parse(serverMsg[0].str_Param[4])).ToString();
                        GlobalClass.FiveClass.str_MyCount = serverMsg[0].str_Param[3];
                        FiveUI.Label_MyCount.text = serverMsg[0].str_Param[3];
                        PropsPanel.PropsUI.Label_Props_TotalScore.text = serverMsg[0].str_Param[3];
                        ClubDolePanel.ClubDoleUI.Lb_MyPoint.text = serverMsg[0].str_Param[3];
                    }
                    else if (serverMsg[0].str_Param[2] == "4")
                    {
                        TipsUI.TipsPanel.SetActive(true);
                        TipsUI.Btn_TipsSure.SetActive(false);
                        TipsUI.Btn_BecomeVIP.SetActive(true);
                        TipsUI.Btn_CloseTipsPanel.SetActive(true);
                    }
                    else
                    {
                        // Every other failure code closes its tip after 2 seconds through Timer.
                        TipsUI.TipsPanel.SetActive(true);
                        TipsUI.Btn_TipsSure.SetActive(false);
                        StartCoroutine(Timer(2.0f));
                    }
                    break;
                // Draw result: field 2 is "color,number", field 3 the new statistics, field 4 the
                // new history codes and field 5 the bet-time group. The number conversion and
                // history decoding match the 202 case. Since isFirstInitSet is false by now,
                // UpdateLotteryInfo hides the newest card and starts OpenLottery.
                case "204":
                    FiveUI.Btn_MyBank.GetComponent<UIButton>().isEnabled = true;
                    FiveUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled = true;
                    string[] str_Lottery_Group = serverMsg[0].str_Param[2].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_LotteryPocker_Color = str_Lottery_Group[0];
                    GlobalClass.FiveClass.str_LotteryNum = str_Lottery_Group[1];

                    //转换数字
                    if (GlobalClass.FiveClass.str_LotteryPocker_Color != "4")//大小王不用转换数字了
                    {
                        switch (GlobalClass.FiveClass.str_LotteryNum)
                        {
                            case "10":
                                GlobalClass.FiveClass.str_LotteryNum = "0";
                                break;
                            case "11":
                                GlobalClass.FiveClass.str_LotteryNum = "J";
                                break;
                            case "12":
                                GlobalClass.FiveClass.str_LotteryNum = "Q";
                                break;
                            case "13":
                                GlobalClass.FiveClass.str_LotteryNum = "K";
                                break;
                        }
                    }
                    // Greys every area except the drawn color; color "4" greys none.
                    for (int i = 0; i < 5; i++)
                    {
                        if (i != int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color) && GlobalClass.FiveClass.str_LotteryPocker_Color != "4")
                        {
                            FiveUI.Label_BetCount[i].color = new Color(0.3f, 0.3f, 0.3f);
                        }
                    }

                    string[] str_NewInning_Group = serverMsg[0].str_Param[3].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_Inning_Group = new string[str_NewInning_Group.Length];
                    for (int i = 0; i < str_NewInning_Group.Length; i++)
                    {
                        GlobalClass.FiveClass.str_Inning_Group[i] = str_NewInning_Group[i];
                    }

                    string[] str_NewLotteryRecord_Group = serverMsg[0].str_Param[4].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_LotteryRecord_Group = new string[str_NewLotteryRecord_Group.Length];
                    GlobalClass.FiveClass.str_LotteryRecordNum_Group = new string[str_NewLotteryRecord_Group.Length];
                    for (int i = 0; i < str_NewLotteryRecord_Group.Length; i++)
                    {
                        GlobalClass.FiveClass.str_LotteryRecord_Group[i] = (int.Parse(str_NewLotteryRecord_Group[i]) >> 4).ToString();
                        GlobalClass.FiveClass.str_LotteryRecordNum_Group[i] = Convert.ToString((int.Parse(str_NewLotteryRecord_Group[i]) & 15), 2);

                        if (GlobalClass.FiveClass.str_LotteryRecord_Group[i] == "4" && GlobalClass.FiveClass.str_LotteryRecordNum_Group[i] == "10")
                        {
                            GlobalClass.FiveClass.str_LotteryRecord_Group[i] = "5";//大王
                        }
                    }

                    string[] str_NewBetTime_Group = serverMsg[0].str_Param[5].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.FiveClass.str_BetTime_Group = new string[str_NewBetTime_Group.Length];
                    for (int i = 0; i < str_NewBetTime_Group.Length; i++)
                    {
                        GlobalClass.FiveClass.str_BetTime_Group[i] = str_NewBetTime_Group[i];
                    }
                    UpdateLotteryInfo();
                    break;

                // New round: field 2 holds the bet-time group and field 3 the maintenance flag. A
                // flag of "0" keeps the maintenance tip open with Sure, which leaves the room; a
                // flag of "1" closes that tip only if it is still the one showing.
                case "205":
                    FiveUI.Btn_MyBank.GetComponent<UIButton>().isEnabled = false;
                    FiveUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled = false;
                    string[] Str_SystetemMaintenance = serverMsg[0].str_Param[2].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);//‘,’分割
                    GlobalClass.FiveClass.str_BetTime_Group = new string[Str_SystetemMaintenance.Length];

                    GlobalClass.FiveClass.str_SystemMaintenance = serverMsg[0].str_Param[3];
                    if (GlobalClass.FiveClass.str_SystemMaintenance == "0")
                    {
                        TipsUI.Label_Tips.text = "游戏正在维护中...\r\n不接受投注！";
                        TipsUI.TipsPanel.SetActive(true);
                        TipsUI.Btn_TipsSure.SetActive(true);
                    }
                    else if (GlobalClass.FiveClass.str_SystemMaintenance == "1")
                    {
                        if (TipsUI.Label_Tips.text == "游戏正在维护中...\r\n不接受投注！")
                        {
                            TipsUI.TipsPanel.SetActive(false);
                            TipsUI.Btn_TipsSure.SetActive(false);
                        }
                    }

                    for (int i = 0; i < Str_SystetemMaintenance.Length; i++)
                    {
                        GlobalClass.FiveClass.str_BetTime_Group[i] = Str_SystetemMaintenance[i];
                    }
                    // Resets the greying from the last draw, restarts the countdown, zeroes all
                    // ten bet and total labels and closes the result card.
                    for (int i = 0; i < 5; i++)
                    {
                        FiveUI.Label_BetCount[i].color = new Color(1f, 1f, 1f);
                    }
                    TimeRestart();

                    for (int i = 0; i < 5; i++)
                    {
                        FiveUI.Label_BetCount[i].text = "0";
                        FiveUI.Label_AllCount[i].text = "0";
                    }

                    StartCoroutine("CloseLottery");
                    break;
                // Field 2 is the win amount and field 3 the new points; a win of "0" changes
                // nothing on screen. For colors 0–3 the drawn area's label shows the win. For
                // color "4", area 4 shows the win minus the other four labels: 500 with 10, 0, 20,
                // 0 shows 470.
                case "206":
                    GlobalClass.FiveClass.str_WinCount = serverMsg[0].str_Param[2];
                    GlobalClass.FiveClass.str_MyCount = serverMsg[0].str_Param[3];
                    if (GlobalClass.FiveClass.str_WinCount != "0")
                    {
                        if (GlobalClass.FiveClass.str_LotteryPocker_Color != "4")
                        {
                            FiveUI.Label_BetCount[int.Parse(GlobalClass.FiveClass.str_LotteryPocker_Color)].text = GlobalClass.FiveClass.str_WinCount;
                        }
                        else if (GlobalClass.FiveClass.str_LotteryPocker_Color == "4")
                        {
                            FiveUI.Label_BetCount[4].text = (int.Parse(GlobalClass.FiveClass.str_WinCount) - int.Parse(FiveUI.Label_BetCount[0].text) - int.Parse(FiveUI.Label_BetCount[1].text) - int.Parse(FiveUI.Label_BetCount[2].text) - int.Parse(FiveUI.Label_BetCount[3].text)).ToString();
                        }

                        // The "#,###" format groups thousands, so 12345 is shown as "12,345".
                        FiveUI.Label_WinCount.text = int.Parse(GlobalClass.FiveClass.str_WinCount).ToString("#,###");
                        PropsPanel.PropsUI.Label_Props_TotalScore.text = GlobalClass.FiveClass.str_MyCount;
                        ClubDolePanel.ClubDoleUI.Lb_MyPoint.text = GlobalClass.FiveClass.str_MyCount;
                        FiveUI.Go_WinInfo.SetActive(true);
                        // The particle burst plays while AddMyCount counts the points label up to
                        // the new str_MyCount.
                        StartCoroutine("Emit_Play");
                        StartCoroutine("AddMyCount");
                    }
                    else
                    {
                        Debug.Log("没中奖");
                    }

                    break;
                // Field 2 "1" loads the hall scene, and "0" shows a failure tip for 2 seconds.
                case "207":
                    GlobalClass.FiveClass.str_QuitMsg = serverMsg[0].str_Param[2];
                    if (GlobalClass.FiveClass.str_QuitMsg == "0")
                    {
                        Debug.Log("退出失败");
                        TipsUI.Label_Tips.text = "退出失败！";
                        TipsUI.TipsPanel.SetActive(true);
                        TipsUI.Btn_TipsSure.SetActive(false);
                        StartCoroutine(Timer(2.0f));

                    }
                    else if (GlobalClass.FiveClass.str_QuitMsg == "1")
                    {
                        Debug.Log("退出成功");
                        Application.LoadLevel("2_Hall");
                    }
                    break;
                case "208":
                    GetRankingMsg(serverMsg[0]);
                    break;
                case "209":
                    GetConvertgMsg(serverMsg[0]);
                    break;
                case "210":
                    GetAllBetCountMsg(serverMsg[0]);
                    break;
                // The duplicate-login tip stays open with Sure, which OnBtn_TipsSureClick sends to
                // the login scene.
                case "10002":
                    TipsUI.TipsPanel.SetActive(true);
                    TipsUI.Label_Tips.text = "本账号已在其他地方登录，如果不是本人操作，请及时修改密码并保护账号信息。";
                    TipsUI.Btn_TipsSure.SetActive(true);
                    break;
                default:
                    Debug.Log("Default case__" + serverMsg[0].str_Param[0]);
                    break;
            }
            // Remove drops the first matching reference, which is the head just handled.
            serverMsg.Remove(serverMsg[0]);
        }
        if (LoudSpeakerList_StrFive.Count > 0)
        {
            // Newlines and spaces in the text are replaced with the '\b' character before display.
            LoudSpeakerList_StrFive[0] = LoudSpeakerList_StrFive[0].Replace('\n', '\x0008').Replace(' ', '\x0008');
            // The color is wrapped as NGUI markup, "[color]text[-]". The template label's text is
            // set first so the clone carries it.
            FiveUI.Label_LoudSpeaker.text = "[" + GlobalClass.FiveClass.str_LoudSpeaker_Color + "]" + LoudSpeakerList_StrFive[0] + "[-]";
            GameObject go = (GameObject)Instantiate(FiveUI.Label_LoudSpeaker.gameObject, FiveUI.Label_LoudSpeaker.transform.localPosition, Quaternion.identity);
            if (GlobalClass.FiveClass.str_LoudSpeaker_VIPorNO == "1")
            {
                go.transform.Find("Sprite").gameObject.SetActive(true);
            }
            // The copy is placed under the loudspeaker panel and joins the scroll queue; its VIP
            // sprite child is shown when the VIP flag is "1".
            go.transform.parent = FiveUI.Go_LoudSpeakerPanel.transform;
            go.transform.localScale = Vector3.one;
            LoudSpeakerList_Five.Add(go);
            LoudSpeakerList_StrFive.Remove(LoudSpeakerList_StrFive[0]);
            if (!FiveUI.Go_LoudSpeakerBg.activeSelf)
            {
                StartCoroutine("PlayFireAnim");
            }
            // Scrolling starts only for the first label. When labels are already queued, the
            // running LoudSpeaker chain picks the new one up after the current head is removed.
            if (LoudSpeakerList_Five.Count == 1)
            {
                GlobalClass.FiveClass.f_LoudSpeakerTime = 0;
                StartCoroutine("PlayLoudSpeaker");
            }
        }
        // An iOS payment error opens a tip and sets isPayError, so the next Sure click only closes
        // it.
        if (GlobalPanel.isPayiOS)
        {
            GlobalPanel.isPayiOS = false;
            TipsUI.TipsPanel.SetActive(true);
            TipsUI.Label_Tips.text = GlobalPanel.str_PayiOSError;
            TipsUI.Btn_TipsSure.SetActive(true);
            GlobalPanel.isPayError = true;
        }
        //支付测试
        if (GlobalPanel.isShowPayTip)
        {
            debug.Log("Five__isShowPayTip:" + GlobalClass.PayInfo.str_Pay_errorCause);
            if (GlobalClass.PayInfo.str_Pay_errorCause == "9000" || GlobalClass.PayInfo.str_Pay_errorCause == "1001")
            {
                PluginsSDK.Pay(GlobalClass.PayInfo.double_PayMoney, GlobalClass.PayInfo.double_PayScore);
                TipsUI.Label_Tips.text = "订单支付成功！\r\n稍后到账！";
            }
            else if (GlobalClass.PayInfo.str_Pay_errorCause == "8000" || GlobalClass.PayInfo.str_Pay_errorCause == "1004")
            {
                TipsUI.Label_Tips.text = "正在处理中..";
            }
            else if (GlobalClass.PayInfo.str_Pay_errorCause == "4000" || GlobalClass.PayInfo.str_Pay_errorCause == "1002")
            {
                TipsUI.Label_Tips.text = "订单支付失败！";
            }
            else if (GlobalClass.PayInfo.str_Pay_errorCause == "6001" || GlobalClass.PayInfo.str_Pay_errorCause == "1003")
            {
                TipsUI.Label_Tips.text = "用户中途取消！";
            }
            else if (GlobalClass.PayInfo.str_Pay_errorCause == "6002")
            {
                TipsUI.Label_Tips.text = "网络连接出错！";
            }
            else
            {
                TipsUI.Label_Tips.text = "订单支付失败！";
            }
            GlobalPanel.isShowPayTip = false;
            TipsUI.TipsPanel.SetActive(true);
            TipsUI.Btn_TipsSure.SetActive(true);
        }
        // Adds frame time from the NetDelay probe until the 175 reply stops the timing.
        if (GlobalClass.ServerInfo.isNetDelayTest)
        {
            GlobalClass.ServerInfo.f_NetDelayTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Field 2 lists entries separated by '#', each "board,rank,nickname,count,claimed" with a
    /// 1-based board number. Each entry clones that board's row template into its grid. The Receive
    /// button is disabled first and re-enabled only for a matching, unclaimed top-three entry on
    /// board 1.
    /// </summary>
    void GetRankingMsg(ServerMsg p)
    {
        string str = p.str_Param[2];
        debug.Log(str);
        if (str == null)
        {
            return;
        }

        // StringSplitOptions.None keeps empty fields, so positional indexes stay fixed.
        string[] paraGroup = str.Split(new string[] { "#" }, StringSplitOptions.None);
        int length = paraGroup.Length;
        string[][] para = new string[length][];
        for (int i = 0; i < length; i++)
        {
            para[i] = paraGroup[i].Split(new string[] { "," }, StringSplitOptions.None);
        }
        length = para.Length;
        // A lone field with no ',' (such as "0" or an empty string) is no data and leaves the
        // boards unchanged.
        if (para[0].Length <= 1)
        {
            return;
        }
        else
        {
            GameObject temp;
            Transform tempTransform;
            Transform rankingTransform;
            int index = 0;
            int rankNum = 0;
            List<GameObject> rankInfoList = new List<GameObject>();
            UIButton btn_Receive = RanklingUI.Btn_Receive.GetComponent<UIButton>();
            btn_Receive.isEnabled = false;
            for (int i = 0; i < length; i++)
            {
                // The 1-based board number becomes the array index, so "2" selects board 1.
                index = int.Parse(para[i][0]) - 1;

                //关闭显示当前条目
                RanklingUI.bMyRankingInfo[index] = false;
                RanklingUI.Label_MyRanklistInfo[index].SetActive(false);

                temp = (GameObject)Instantiate(RanklingUI.Go_RanklistInfo[index]);

                tempTransform = temp.transform;
                // Each row is named after its rank, and the ranking sprite follows it: rank 3 uses
                // "jz_3".
                temp.name = para[i][1];
                tempTransform.parent = RanklingUI.Gr_MyRanklistInfo[index];
                tempTransform.localPosition = Vector3.zero;
                tempTransform.localScale = Vector3.one;

                rankNum = int.Parse(para[i][1]);

                rankingTransform = tempTransform.Find("Label_Rank");
                rankingTransform.GetComponent<UILabel>().text = rankNum.ToString();
                rankingTransform = tempTransform.Find("sp_jp");
                rankingTransform.GetComponent<UISprite>().spriteName = "jz_" + rankNum;
                rankingTransform = tempTransform.Find("Label_NickName");
                rankingTransform.GetComponent<UILabel>().text = para[i][2].ToString();
                // Rows with odd ranks get the alternate background sprite.
                if (int.Parse(para[i][1]) % 2 != 0)
                {
                    rankingTransform = tempTransform.Find("Texture");
                    rankingTransform.GetComponent<UISprite>().spriteName = "UI——bg_2";
                }
                // Only row templates that contain a Label_Count child show the count field.
                rankingTransform = tempTransform.Find("Label_Count");
                if (rankingTransform!=null)
                {
                    rankingTransform.GetComponent<UILabel>().text = para[i][3].ToString();
                }

                // Enabling the UIGrid makes NGUI lay out the newly added row.
                tempTransform.parent.GetComponent<UIGrid>().enabled = true;
                
                // The user is found by nickname, and only on board 1. Ranks 1–3 can claim: a
                // claimed flag of "1" relabels the button, any other value enables it.
                if (index == 1 && GlobalClass.UserInfo.str_UserNickname == para[i][2].ToString())
                {
                    if (rankNum < 4)
                    {
                        if (para[i][4] == "1")
                        {
                            btn_Receive.transform.Find("Label").GetComponent<UILabel>().text = "已领取";
                        }
                        else
                        {
                            btn_Receive.isEnabled = true;
                        }
                    }
                    Debug.Log("此用户可获取奖励");
                }
            }
        }
    }

    /// <summary>
    /// Field 2 is the claim result. "0" with a positive amount in field 3 adds that amount to
    /// str_MyCount, animates the points label and marks Receive as claimed. Every result shows a
    /// tip that closes after 2 seconds.
    /// </summary>
    void GetConvertgMsg(ServerMsg p)
    {
        TipsUI.Btn_TipsSure.SetActive(false);
        switch (p.str_Param[2])
        {
            case "0":
                int count = int.Parse(p.str_Param[3]);
                if (count > 0)
                {
                    TipsUI.Label_Tips.text = "奖励领取成功，\r\n您已获得" + count + "点数";
                    GlobalClass.FiveClass.str_MyCount = (int.Parse(GlobalClass.FiveClass.str_MyCount) + count).ToString();

                    StartCoroutine("AddMyCount");

                    RanklingUI.Btn_Receive.GetComponent<UIButton>().isEnabled = false;
                    RanklingUI.Btn_Receive.transform.Find("Label").GetComponent<UILabel>().text = "已领取";
                }
                else
                {
                    TipsUI.Label_Tips.text = "奖励领取有误";
                }
                break;
            case "1":
                TipsUI.Label_Tips.text = "奖励领取失败，\r\n您无法领取此奖励";
                break;
            case "2":
                TipsUI.Label_Tips.text = "奖励领取失败，\r\n您已领取过奖励";
                break;
            default:
                TipsUI.Label_Tips.text = "未知错误" + p.str_Param[2];
                break;
        }
        TipsUI.TipsPanel.SetActive(true);
        FiveUI.M_Win_Count.renderQueue = 3000;
        StartCoroutine(Timer(2.0f));
    }

    /// <summary>
    /// Entries without a value after the comma are skipped, and the rest set the area total labels
    /// by index.
    /// </summary>
    void GetAllBetCountMsg(ServerMsg p)
    {
        string[] containNumber = p.str_Param[2].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);//  1,#  ;2,0;3,0;4,5;0,3
        for (int i = 0, j = containNumber.Length; i < j; i++)
        {
            string[] containNumberId = containNumber[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (containNumberId.Length > 1)
            {
                FiveUI.Label_AllCount[int.Parse(containNumberId[0])].text = containNumberId[1];
            }
        }
    }

    /// <summary>
    /// Copies the three chip values onto the toggle labels. It runs through Invoke 0.5 seconds
    /// after a 202 state and tries again every 0.5 seconds while fewer than three toggles are
    /// present.
    /// </summary>
    void GetToggleCountNum()
    {
        if (FiveUI.Toggle_Count.Length >= 3)
        {
            for (int i = 0; i < 3; i++)
            {
                FiveUI.Toggle_Count[i].transform.Find("Label").GetComponent<UILabel>().text = GlobalClass.FiveClass.str_Count_Group[i];
            }
        }
        else
        {
            Invoke("GetToggleCountNum", 0.5f);
        }
    }

    /// <summary>
    /// Every 0.1 seconds, moves the shown points half of the remaining gap toward str_MyCount and
    /// snaps to it once a step is below 10 or overshoots. From 1000 to 1500: +250, +125, +62, +31,
    /// +16, then a step of 8 snaps to 1500. A falling total snaps on the first step.
    /// </summary>
    IEnumerator AddMyCount()
    {
        yield return new WaitForSeconds(0.1f);
        if (FiveUI.Label_MyCount.text != GlobalClass.FiveClass.str_MyCount)
        {
            GlobalClass.FiveClass.int_AddMyCount = (int.Parse(GlobalClass.FiveClass.str_MyCount) - int.Parse(FiveUI.Label_MyCount.text)) / 2;
            FiveUI.Label_MyCount.text = (int.Parse(FiveUI.Label_MyCount.text) + GlobalClass.FiveClass.int_AddMyCount).ToString();
            if (int.Parse(FiveUI.Label_MyCount.text) > int.Parse(GlobalClass.FiveClass.str_MyCount) || GlobalClass.FiveClass.int_AddMyCount < 10)
            {
                FiveUI.Label_MyCount.text = GlobalClass.FiveClass.str_MyCount;
            }
        }
        if (FiveUI.Label_MyCount.text != GlobalClass.FiveClass.str_MyCount)
        {
            StartCoroutine("AddMyCount");
        }
    }

    /// <summary>
    /// Shows a payment error without the Sure button and hides it after 3 seconds. A second call
    /// restarts the 3-second wait.
    /// </summary>
    public void ShowPayError(string str)
    {
        TipsUI.TipsPanel.SetActive(true);
        TipsUI.Btn_TipsSure.SetActive(false);
        TipsUI.Label_Tips.text = str;
        StopCoroutine("CloseTips");
        StartCoroutine("CloseTips");
    }

    IEnumerator CloseTips()
    {
        yield return new WaitForSeconds(3.0f);
        TipsUI.TipsPanel.SetActive(false);
    }

    public void TestConnection()
    {
        // Moves the tips panel to the top UI layer through UIMgr before showing the disconnect
        // tip, whose Sure button leads back to login.
        TipsUI.TipsPanel.GetComponent<UIPanel>().depth = UIMgr.GetInstance().UpDateCurrentLayerNum();
        TipsUI.TipsPanel.SetActive(true);
        TipsUI.Btn_TipsSure.SetActive(true);
        TipsUI.Label_Tips.text = "您已断线，请重新登录！";
    }

    /// <summary>
    /// Sends a delay probe and starts timing. Update adds frame time until the 175 reply arrives,
    /// then compares the total with 0.4 seconds.
    /// </summary>
    void NetDelay()
    {
        JsonEvent.SendJsonMsg(MsgID.WXHH.NET_DELAY);
        GlobalClass.ServerInfo.f_NetDelayTime = 0;
        GlobalClass.ServerInfo.isNetDelayTest = true;
    }

    public void OnExtensionResponse(SocketClass.MessageStruct dataObj)
    {
        // The raw text is also kept in GlobalClass.FiveClass. A payload without '%' is not queued.
        GlobalClass.FiveClass.str_dataObj = ComClass.ByteToString(dataObj.Data);
        if (GlobalClass.FiveClass.str_dataObj.Contains("%"))
        {
            // RemoveEmptyEntries drops empty fields, so "a%%b" yields two fields and every later
            // field index moves down by one.
            string[] str_GetData_Group = GlobalClass.FiveClass.str_dataObj.Split(new Char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);
            ServerMsg sv = new ServerMsg();
            sv.str_Param = new string[str_GetData_Group.Length];
            for (int i = 0; i < str_GetData_Group.Length; i++)
            {
                sv.str_Param[i] = str_GetData_Group[i];
            }
            serverMsg.Add(sv);
        }
    }

    /// <summary>
    /// One queued server message: str_Param[0] is the code Update switches on, and the other fields
    /// follow in the order the server sent them.
    /// </summary>
    private class ServerMsg
    {
        public string[] str_Param;
    }
}
