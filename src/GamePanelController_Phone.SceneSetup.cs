/*
 * Caches references to the scene's game UI in static fields on the ExitUI, GameUI, HelpUI,
 * SettingUI, TipsUI, ClearingUI, TaskUI, RanklistUI, UpLoadingUI and ExitSureUI holders, then
 * loads the jewel, digger, effect and sound assets into gameClass and GlobalClass.MusicInfo.
 * GameUI_InitScene first finds the top-level panels by name with GameObject.Find, then walks down
 * from them with Transform.FindChild to pick up buttons, labels, sprites, toggles, sliders and
 * progress bars. The overlay panels go into PanelList and are hidden together only after every
 * lookup is done, because GameObject.Find cannot see inactive objects. If a child is renamed or
 * missing, the method stops with a NullReferenceException and later fields stay unset.
 */
using UnityEngine;
using LitJson;
public partial class GamePanelController_Phone : MonoBehaviour
{
    #region GameUI

    /// <summary>
    /// Must run while every named panel is still active in the scene. Later code reads these static
    /// fields, so this method has to run before any of that code touches them.
    /// </summary>
    void GameUI_InitScene()
    {
        // GameObject.Find searches the whole scene and returns null for inactive or missing
        // objects. A null here only fails later, when FindChild is called on it. Names must match
        // the scene hierarchy exactly.
        ExitUI.Go_ExitPanel = GameObject.Find("ExitPanel");
        GameUI.Go_GamePanel = GameObject.Find("GamePanel");
        HelpUI.Go_HelpPanel = GameObject.Find("HelpPanel");
        SettingUI.Go_SettingPanel = GameObject.Find("SettingPanel");
        TipsUI.TipsPanel = GameObject.Find("TipsPanel");
        ClearingUI.Go_ClearingPanel = GameObject.Find("ClearingPanel");
        GameUI.Go_InfoPanel = GameObject.Find("InfoPanel");
        GameUI.Go_LoudSpeakerPanel = GameObject.Find("LoudSpeakerPanel");
        GameUI.Go_SlotHelpPanel = GameObject.Find("SlotHelpPanel");
        TaskUI.Go_TaskPanel = GameObject.Find("TaskPanel");
        RanklistUI.Go_RanklistPanel = GameObject.Find("RanklistPanel");
        UpLoadingUI.Go_UpLoadingPanel = GameObject.Find("UpLoadingPanel");
        ExitSureUI.Go_ExitSurePanel = GameObject.Find("ExitSurePanel");
        // FindChild looks only at direct children unless the name holds a slash path. Unlike
        // GameObject.Find, it also works on children that are inactive.
        GameUI.Go_Sprite_enterLevel = GameUI.Go_InfoPanel.transform.FindChild("Bg_Sprite_enterLevel").gameObject;
        GameUI.Go_Bg_Trusteeship = GameUI.Go_InfoPanel.transform.FindChild("Bg_Trusteeship").gameObject;
        GameUI.Btn_CloseTrusteeship = GameUI.Go_Bg_Trusteeship.transform.FindChild("Btn_CloseTrusteeship").gameObject;
        GameUI.Btn_CloseSlotHelp = GameUI.Go_SlotHelpPanel.transform.FindChild("Btn_CloseSlotHelp").gameObject;

        // These two entries are children of InfoPanel, not whole panels. Putting them in PanelList
        // hides just these pieces while InfoPanel itself stays visible.
        PanelList.Add(GameUI.Go_Sprite_enterLevel);
        PanelList.Add(GameUI.Go_Bg_Trusteeship);


        // GamePanel, InfoPanel and LoudSpeakerPanel are left out of PanelList, so they stay active
        // after the hiding loop at the end.
        PanelList.Add(TaskUI.Go_TaskPanel);
        PanelList.Add(ClearingUI.Go_ClearingPanel);
        PanelList.Add(TipsUI.TipsPanel);
        PanelList.Add(ExitUI.Go_ExitPanel);
        PanelList.Add(HelpUI.Go_HelpPanel);
        PanelList.Add(SettingUI.Go_SettingPanel);
        PanelList.Add(RanklistUI.Go_RanklistPanel);
        PanelList.Add(UpLoadingUI.Go_UpLoadingPanel);
        PanelList.Add(ExitSureUI.Go_ExitSurePanel);
        PanelList.Add(GameUI.Go_SlotHelpPanel);

        // GetComponent returns null, and does not throw, when the child exists but has no such
        // component; a null like that only shows up later, where the field is used.
        GameUI.Bg_Gauanqia = GameUI.Go_InfoPanel.transform.FindChild("Bg_Gauanqia").GetComponent<UISprite>();
        GameUI.Bg_GameLevel = GameUI.Go_InfoPanel.transform.FindChild("Bg_GameLevel").GetComponent<UISprite>();
        // The level badge starts hidden; only its reference is kept here for later use.
        GameUI.Bg_GameLevel.gameObject.SetActive(false);
        GameUI.Label_LoudSpeaker = GameUI.Go_LoudSpeakerPanel.transform.FindChild("Label_LoudSpeaker").GetComponent<UILabel>();
        GameUI.Go_Sprite_LoudSpeakerBg = GameUI.Go_InfoPanel.transform.FindChild("Sprite_LoudSpeakerBg").gameObject;
        GameUI.Go_Slot = GameUI.Go_InfoPanel.transform.FindChild("Go_Slot").gameObject;
        GameUI.Label_Go_Slot = GameUI.Go_Slot.transform.FindChild("Label_Go_Slot").GetComponent<UILabel>();
        GameUI.Label_WinningScore = GameUI.Go_InfoPanel.transform.FindChild("Label_WinningScore").GetComponent<UILabel>();
      

        // The exit panel's buttons and score labels are looked up here even though the panel is
        // hidden at the end; FindChild still reaches them.
        ExitUI.Btn_CloseExit = ExitUI.Go_ExitPanel.transform.FindChild("Btn_CloseExit").gameObject;
        ExitUI.Btn_GiveUpExit = ExitUI.Go_ExitPanel.transform.FindChild("Btn_GiveUpExit").gameObject;
        ExitUI.Btn_KeepExit = ExitUI.Go_ExitPanel.transform.FindChild("Btn_KeepExit").gameObject;
        ExitUI.Label_TodayScore = ExitUI.Go_ExitPanel.transform.FindChild("Label_TodayScore").GetComponent<UILabel>();
        ExitUI.Label_TotalScore = ExitUI.Go_ExitPanel.transform.FindChild("Label_TotalScore").GetComponent<UILabel>();


        // Every bet, line, bank and menu button below is a direct child of GamePanel.
        GameUI.Btn_Addcount = GameUI.Go_GamePanel.transform.FindChild("Btn_Addcount").gameObject;
        GameUI.Btn_Addline = GameUI.Go_GamePanel.transform.FindChild("Btn_Addline").gameObject;
        GameUI.Btn_ExitGame = GameUI.Go_GamePanel.transform.FindChild("Btn_ExitGame").gameObject;
        GameUI.Btn_HelpGame = GameUI.Go_GamePanel.transform.FindChild("Btn_HelpGame").gameObject;
        GameUI.Btn_MyBank = GameUI.Go_GamePanel.transform.FindChild("Btn_MyBank").gameObject;
        GameUI.Btn_ClubDole = GameUI.Go_GamePanel.transform.FindChild("Btn_ClubDole").gameObject;
        GameUI.Btn_MakeSure = GameUI.Go_GamePanel.transform.FindChild("Btn_MakeSure").gameObject;
        GameUI.Btn_Minusline = GameUI.Go_GamePanel.transform.FindChild("Btn_Minusline").gameObject;
        GameUI.Btn_Minuscount = GameUI.Go_GamePanel.transform.FindChild("Btn_Minuscount").gameObject;
        GameUI.Btn_PropsGame = GameUI.Go_GamePanel.transform.FindChild("Btn_PropsGame").gameObject;

        // The shop button is shown or hidden from GlobalClass.SDKType.bShowShop. The same flag
        // controls RanklistUI.Btn_Pay further down.
        GameUI.Btn_PropsGame.SetActive(GlobalClass.SDKType.bShowShop);

        GameUI.Btn_TaskGame = GameUI.Go_GamePanel.transform.FindChild("Btn_TaskGame").gameObject;
        GameUI.Btn_VedioGame = GameUI.Go_GamePanel.transform.FindChild("Btn_VedioGame").gameObject;
        GameUI.Btn_Ranklist = GameUI.Go_GamePanel.transform.FindChild("Btn_Ranklist").gameObject;
        // The video tip is a child of the video button, so it is looked up from Btn_VedioGame and
        // then hidden.
        GameUI.Go_VedioTip1 = GameUI.Btn_VedioGame.transform.FindChild("Go_VedioTip1").gameObject;
        GameUI.Go_VedioTip1.SetActive(false);
        GameUI.Btn_SuperBet = GameUI.Go_GamePanel.transform.FindChild("Btn_SuperBet").gameObject;
        GameUI.Btn_SuperBetSprite = GameUI.Btn_SuperBet.transform.FindChild("Btn_SuperBetSprite").gameObject;
        // This object and the toggles and sprite below are all children of Btn_SuperBet, not of
        // GamePanel.
        GameUI.Go_SuperBetBoxClider = GameUI.Btn_SuperBet.transform.FindChild("Go_SuperBetBoxClider").gameObject;
        // The array length sets how many toggles are looked up. With length 4, the loop finds
        // Toggle_Count0 through Toggle_Count3, and the scene must hold exactly those names.
        GameUI.Toggle_Count = new UIToggle[4];
        for (int i = 0; i < GameUI.Toggle_Count.Length; i++)
        {
            GameUI.Toggle_Count[i] = GameUI.Btn_SuperBet.transform.FindChild("Toggle_Count" + i).GetComponent<UIToggle>();
        }
        GameUI.Sprite_50W = GameUI.Btn_SuperBet.transform.FindChild("Sprite_50W").gameObject;
        GameUI.Btn_Setting = GameUI.Go_GamePanel.transform.FindChild("Btn_Setting").gameObject;

        GameUI.Btn_SoltHelp = GameUI.Go_GamePanel.transform.FindChild("Btn_SoltHelp").gameObject;

        GameUI.Btn_Trusteeship = GameUI.Go_GamePanel.transform.FindChild("Btn_Trusteeship").gameObject;


        GameUI.Btn_TrusteeshipCancel = GameUI.Go_GamePanel.transform.FindChild("Btn_TrusteeshipCancel").gameObject;
       
        // Three progress bars are cached, and then each bar's Foreground child is cached
        // separately as a clickable object.
        GameUI.Pro_WallLeft = GameUI.Go_GamePanel.transform.FindChild("Pro_WallLeft").GetComponent<UIProgressBar>();
        GameUI.Pro_WallRight = GameUI.Go_GamePanel.transform.FindChild("Pro_WallRight").GetComponent<UIProgressBar>();
        GameUI.Pro_WallButton = GameUI.Go_GamePanel.transform.FindChild("Pro_WallButton").GetComponent<UIProgressBar>();
        GameUI.Btn_Pro_WallLeft = GameUI.Pro_WallLeft.transform.FindChild("Foreground").gameObject;
        GameUI.Btn_Pro_WallRight = GameUI.Pro_WallRight.transform.FindChild("Foreground").gameObject;
        GameUI.Btn_Pro_WallButton = GameUI.Pro_WallButton.transform.FindChild("Foreground").gameObject;
        GameUI.Go_WallTips = GameUI.Go_GamePanel.transform.FindChild("Go_WallTips").gameObject;
        // The close button is found inside Go_WallTips, not directly under GamePanel.
        GameUI.Btn_CloseWallTips = GameUI.Go_WallTips.transform.FindChild("Btn_CloseWallTips").gameObject;
       
        GameUI.Slider_Count = GameUI.Go_GamePanel.transform.FindChild("Slider_Count").GetComponent<UISlider>();

        GameUI.Label_Line = GameUI.Go_GamePanel.transform.FindChild("Label_Line").GetComponent<UILabel>();
        GameUI.Label_Count = GameUI.Go_GamePanel.transform.FindChild("Label_Count/Label_Count").GetComponent<UILabel>();
        GameUI.Label_SlotScore = GameUI.Go_GamePanel.transform.FindChild("Label_SlotScore").GetComponent<UILabel>();
        GameUI.Label_TodayScore = GameUI.Go_GamePanel.transform.FindChild("Label_TodayScore").GetComponent<UILabel>();
        GameUI.Label_TotalScore = GameUI.Go_GamePanel.transform.FindChild("Label_TotalScore").GetComponent<UILabel>();
        // Go_groupBallance is found scene-wide rather than under GamePanel, so it must be active
        // at this point.
        GameUI.Go_groupBallance = GameObject.Find("Go_groupBallance");
        GameUI.Label_groupAmount = GameUI.Go_groupBallance.transform.FindChild("Label_groupAmount").GetComponent<UILabel>();
        GameUI.Label_groupScore = GameUI.Go_groupBallance.transform.FindChild("Label_groupScore").GetComponent<UILabel>();
        GameUI.Sprite_jewel = GameUI.Go_groupBallance.transform.FindChild("Sprite_jewel").GetComponent<UISprite>();

        GameUI.Btn_LoudSpeaker = GameUI.Go_GamePanel.transform.FindChild("Btn_LoudSpeaker").gameObject;
        GameUI.Btn_Lucky = GameUI.Go_GamePanel.transform.FindChild("Btn_Lucky").gameObject;
        GameUI.Go_Slot_Sprite = GameUI.Go_GamePanel.transform.FindChild("Go_Slot_Sprite").gameObject;
        // The slot sprite starts hidden.
        GameUI.Go_Slot_Sprite.SetActive(false);
        GameUI.Go_Label_Line = new GameObject[5];
        for (int i = 0; i < GameUI.Go_Label_Line.Length; i++)
        {
            GameUI.Go_Label_Line[i] = GameUI.Go_GamePanel.transform.FindChild("Label_Count/Label_Count" + i).gameObject;
        }

        // Same pattern as above, giving Sprite_Line/Sprite_Line0 through Sprite_Line/Sprite_Line4.
        GameUI.Go_Sprite_Line = new GameObject[5];
        for (int i = 0; i < GameUI.Go_Sprite_Line.Length; i++)
        {
            GameUI.Go_Sprite_Line[i] = GameUI.Go_GamePanel.transform.FindChild("Sprite_Line/Sprite_Line" + i).gameObject;
        }
        GameUI.Label_LoudSpeakerAmount = GameUI.Go_GamePanel.transform.FindChild("Label_LoudSpeakerAmount").GetComponent<UILabel>();
        GameUI.Label_LuckyAmount = GameUI.Go_GamePanel.transform.FindChild("Label_LuckyAmount").GetComponent<UILabel>();
        GameUI.Go_Props_LoudSpeaker = GameUI.Go_InfoPanel.transform.FindChild("Props_LoudSpeaker").gameObject;
        // The slash path reaches the label inside the Sprite child of InfoPanel; it is stored as
        // Label_QQMsg.
        GameUI.Label_QQMsg = GameUI.Go_InfoPanel.transform.FindChild("Sprite/Label").GetComponent<UILabel>();

        GameUI.Go_Props_Lucky = GameUI.Go_InfoPanel.transform.FindChild("Props_Lucky").gameObject;
        GameUI.Btn_LoudSpeakerCancel = GameUI.Go_Props_LoudSpeaker.transform.FindChild("Btn_LoudSpeakerCancel").gameObject;
        GameUI.Btn_LoudSpeakerSure = GameUI.Go_Props_LoudSpeaker.transform.FindChild("Btn_LoudSpeakerSure").gameObject;
        GameUI.Btn_LuckyCancel = GameUI.Go_Props_Lucky.transform.FindChild("Btn_LuckyCancel").gameObject;
        GameUI.Btn_LuckySure = GameUI.Go_Props_Lucky.transform.FindChild("Btn_LuckySure").gameObject;
        GameUI.Input_LoudSpeaker = GameUI.Go_Props_LoudSpeaker.transform.FindChild("Input_LoudSpeaker").GetComponent<UIInput>();

        GameUI.Go_Props_LoudSpeaker.SetActive(false);
        GameUI.Go_Props_Lucky.SetActive(false);

        // A scene-wide Find, so Go_NewBie must be active. The tutorial pieces below are split
        // between Bg_NewBie and Go_NewBie itself.
        GameUI.Go_NewBie = GameObject.Find("Go_NewBie").gameObject;
        GameUI.Bg_NewBie = GameUI.Go_NewBie.transform.FindChild("Bg_NewBie").gameObject;
        GameUI.Go_Add_NewBie = GameUI.Bg_NewBie.transform.FindChild("Go_Add_NewBie").gameObject;
        GameUI.Go_Minus_NewBie = GameUI.Bg_NewBie.transform.FindChild("Go_Minus_NewBie").gameObject;
        GameUI.Label_NewBie = GameUI.Bg_NewBie.transform.FindChild("Label_NewBie").GetComponent<UILabel>();
        GameUI.Go_Bricks_NewBie = GameUI.Bg_NewBie.transform.FindChild("Go_Bricks_NewBie").gameObject;
        GameUI.Go_Drill_NewBie = GameUI.Bg_NewBie.transform.FindChild("Go_Drill_NewBie").gameObject;
        GameUI.Go_Jewel_NewBie = GameUI.Bg_NewBie.transform.FindChild("Go_Jewel_NewBie").gameObject;
        GameUI.Btn_NewBieSkip = GameUI.Go_NewBie.transform.FindChild("Btn_NewBieSkip").gameObject;
        GameUI.Btn_NewBieBinding = GameUI.Go_NewBie.transform.FindChild("Btn_NewBieBinding").gameObject;
        GameUI.Btn_NoBinding = GameUI.Go_NewBie.transform.FindChild("Btn_NoBinding").gameObject;
        GameUI.Go_Hand_NewBie = GameUI.Go_NewBie.transform.FindChild("Go_Hand_NewBie").gameObject;
        GameUI.Go_Tips_NewBie = GameUI.Go_NewBie.transform.FindChild("Go_Tips_NewBie").gameObject;
        GameUI.Go_Arrow_NewBie = GameUI.Go_NewBie.transform.FindChild("Go_Arrow_NewBie").gameObject;

        // The two tutorial sprites are cached and then hidden right away.
        GameUI.Go_Sp_NewBie1 = GameUI.Go_NewBie.transform.FindChild("Go_Sp_NewBie1").gameObject;
        GameUI.Go_Sp_NewBie2 = GameUI.Go_NewBie.transform.FindChild("Go_Sp_NewBie2").gameObject;
        GameUI.Go_Sp_NewBie1.SetActive(false);
        GameUI.Go_Sp_NewBie2.SetActive(false);

        RanklistUI.Btn_CloseRanklist = RanklistUI.Go_RanklistPanel.transform.FindChild("Btn_CloseRanklist").gameObject;
        // The panel and info arrays have 5 slots while the label and toggle arrays have 4. The
        // scene needs RanklistPanel0 to 4, RanklistInfo0 to 4, Label_RanklistPanel0 to 3 and
        // Toggle_Ranklist0 to 3.
        RanklistUI.Go_Panel_Ranklist = new GameObject[5];
        RanklistUI.Go_RanklistInfo = new GameObject[5];
        RanklistUI.Label_RanklistPanel = new UILabel[4];
        // One loop fills both five-slot arrays, because they share a length.
        for (int i = 0; i < RanklistUI.Go_Panel_Ranklist.Length; i++)
        {
            RanklistUI.Go_Panel_Ranklist[i] = RanklistUI.Go_RanklistPanel.transform.FindChild("RanklistPanel" + i).gameObject;
            RanklistUI.Go_RanklistInfo[i] = RanklistUI.Go_RanklistPanel.transform.FindChild("RanklistInfo" + i).gameObject;
        }
        for (int i = 0; i < RanklistUI.Label_RanklistPanel.Length; i++)
        {
            RanklistUI.Label_RanklistPanel[i] = RanklistUI.Go_RanklistPanel.transform.FindChild("Label_RanklistPanel" + i).GetComponent<UILabel>();
        }
        RanklistUI.Toggle_Ranklist = new UIToggle[4];
        for (int i = 0; i < RanklistUI.Toggle_Ranklist.Length; i++)
        {
            RanklistUI.Toggle_Ranklist[i] = RanklistUI.Go_RanklistPanel.transform.FindChild("Toggle_Ranklist" + i).gameObject.GetComponent<UIToggle>();
        }
        RanklistUI.Label_MyRanklistInfo_CFPH = RanklistUI.Go_RanklistPanel.transform.FindChild("Label_MyRanklistInfo_CFPH").GetComponent<UILabel>();
        RanklistUI.Label_MyRanklistInfo_JRXYX_Tips = RanklistUI.Go_RanklistPanel.transform.FindChild("Label_MyRanklistInfo_JRXYX_Tips").GetComponent<UILabel>();
        RanklistUI.Label_MyRanklistInfo_JRXYX = RanklistUI.Go_RanklistPanel.transform.FindChild("Label_MyRanklistInfo_JRXYX").GetComponent<UILabel>();
        RanklistUI.Label_MyRanklistInfo_ZRXYX = RanklistUI.Go_RanklistPanel.transform.FindChild("Label_MyRanklistInfo_ZRXYX").GetComponent<UILabel>();
        RanklistUI.Btn_Pay = RanklistUI.Go_RanklistPanel.transform.FindChild("Btn_Pay").gameObject;
        RanklistUI.Btn_Pay.SetActive(GlobalClass.SDKType.bShowShop);
        RanklistUI.Btn_Receive = RanklistUI.Go_RanklistPanel.transform.FindChild("Btn_Receive").gameObject;
        // The like and unlike buttons come from the second info object, RanklistInfo1, so the loop
        // at 171 must have filled Go_RanklistInfo first.
        RanklistUI.Btn_Like = RanklistUI.Go_RanklistInfo[1].transform.FindChild("Btn_Like").gameObject;
        RanklistUI.Btn_UnLike = RanklistUI.Go_RanklistInfo[1].transform.FindChild("Btn_UnLike").gameObject;
        RanklistUI.Toggle_JackPot = RanklistUI.Go_RanklistPanel.transform.FindChild("Toggle_JackPot").gameObject.GetComponent<UIToggle>();
        RanklistUI.Toggle_AwardFixed = RanklistUI.Go_RanklistPanel.transform.FindChild("Toggle_AwardFixed").GetComponent<UIToggle>();

        UpLoadingUI.Btn_CloseUpLoading = UpLoadingUI.Go_UpLoadingPanel.transform.FindChild("Btn_CloseUpLoading").gameObject;
        UpLoadingUI.Btn_Up = UpLoadingUI.Go_UpLoadingPanel.transform.FindChild("Btn_Up").gameObject;
        UpLoadingUI.Input_VedioTitle = UpLoadingUI.Go_UpLoadingPanel.transform.FindChild("Input_VedioTitle").GetComponent<UIInput>();

        // Five help pages, Bg_Help0 to Bg_Help4, are cached for later use.
        HelpUI.Go_Bg_Help = new GameObject[5];
        for (int i = 0; i < HelpUI.Go_Bg_Help.Length; i++)
        {
            HelpUI.Go_Bg_Help[i] = HelpUI.Go_HelpPanel.transform.FindChild("Bg_Help" + i).gameObject;
        }
        HelpUI.Btn_CloseHelp = HelpUI.Go_HelpPanel.transform.FindChild("Btn_CloseHelp").gameObject;
        HelpUI.Btn_PageDown = HelpUI.Go_HelpPanel.transform.FindChild("Btn_PageDown").gameObject;
        HelpUI.Btn_PageUp = HelpUI.Go_HelpPanel.transform.FindChild("Btn_PageUp").gameObject;
        HelpUI.Label_Pages = HelpUI.Go_HelpPanel.transform.FindChild("Label_Pages").GetComponent<UILabel>();
        HelpUI.Label_CurrentPage = HelpUI.Go_HelpPanel.transform.FindChild("Label_CurrentPage").GetComponent<UILabel>();
        HelpUI.Toggle_Explain = HelpUI.Go_HelpPanel.transform.FindChild("Toggle_Explain").GetComponent<UIToggle>();
        // The child name is spelled Toogle_Introduce and must match the scene exactly.
        HelpUI.Toogle_Introduce = HelpUI.Go_HelpPanel.transform.FindChild("Toogle_Introduce").GetComponent<UIToggle>();

        TaskUI.Btn_CloseTask = TaskUI.Go_TaskPanel.transform.FindChild("Btn_CloseTask").gameObject;
        TaskUI.Btn_ReceiveGame = TaskUI.Go_TaskPanel.transform.FindChild("Btn_ReceiveGame").gameObject;
        TaskUI.Label_ReceiveScore = TaskUI.Go_TaskPanel.transform.FindChild("Label_ReceiveScore").GetComponent<UILabel>();
        TaskUI.Label_ReceiveConditions = TaskUI.Go_TaskPanel.transform.FindChild("Label_ReceiveConditions").GetComponent<UILabel>();
        TaskUI.Label_ReceiveTimes = TaskUI.Go_TaskPanel.transform.FindChild("Label_ReceiveTimes").GetComponent<UILabel>();

        // The music and sound toggles sit under a shared Toggle child, which is why the path has a
        // slash.
        SettingUI.Toggle_Music = SettingUI.Go_SettingPanel.transform.FindChild("Toggle/Toggle_Music").GetComponent<UIToggle>();
        SettingUI.Toggle_Sound = SettingUI.Go_SettingPanel.transform.FindChild("Toggle/Toggle_Sound").GetComponent<UIToggle>();
        SettingUI.Btn_CloseSetting = SettingUI.Go_SettingPanel.transform.FindChild("Btn_CloseSetting").gameObject;

        TipsUI.Label_Tips = TipsUI.TipsPanel.transform.FindChild("Label_Tips").GetComponent<UILabel>();
        TipsUI.Btn_TipsSure = TipsUI.TipsPanel.transform.FindChild("Btn_TipsSure").gameObject;

        ClearingUI.Btn_BackHall = ClearingUI.Go_ClearingPanel.transform.FindChild("Btn_BackHall").gameObject;
        ClearingUI.Label_TodayScore = ClearingUI.Go_ClearingPanel.transform.FindChild("Label_TodayScore").GetComponent<UILabel>();
        ClearingUI.Label_TotalScore = ClearingUI.Go_ClearingPanel.transform.FindChild("Label_TotalScore").GetComponent<UILabel>();

        ExitSureUI.Slider_Exit = ExitSureUI.Go_ExitSurePanel.transform.FindChild("Slider_Exit").GetComponent<UISlider>();
        ExitSureUI.Btn_ExitCancel = ExitSureUI.Go_ExitSurePanel.transform.FindChild("Btn_ExitCancel").gameObject;
        ExitSureUI.Thumb_Sure = ExitSureUI.Slider_Exit.transform.FindChild("Thumb_Sure").gameObject;

        // This runs only after every reference has been cached, because GameObject.Find skips
        // inactive objects. Any later Find of one of these panels, or of anything beneath them,
        // would return null.
        for (int i = 0; i < PanelList.Count; i++)
        {
            PanelList[i].SetActive(false);
        }

        // Each jewel prefab is loaded from Resources and cloned into the scene with Instantiate;
        // gameClass keeps the clone. If a path is wrong, Resources.Load returns null and
        // Instantiate throws.
        gameClass.Go_jewel1_White = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel1_White"));
        gameClass.Go_jewel1_Green = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel1_Green"));
        gameClass.Go_jewel1_Black = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel1_Black"));
        gameClass.Go_jewel1_Agate = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel1_Agate"));
        gameClass.Go_jewel1_Amber = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel1_Amber"));
        gameClass.Go_jewel2_emerald = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel2_emerald"));
        gameClass.Go_jewel2_CatEye = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel2_CatEye"));
        gameClass.Go_jewel2_Amethyst = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel2_Amethyst"));
        gameClass.Go_jewel2_Jade = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel2_Jade"));
        gameClass.Go_jewel2_Pearl = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel2_Pearl"));
        gameClass.Go_jewel3_Ruby = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel3_Ruby"));
        gameClass.Go_jewel3_Green = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel3_Green"));
        gameClass.Go_jewel3_Topaz = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel3_Topaz"));
        gameClass.Go_jewel3_Sapphire = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel3_Sapphire"));
        gameClass.Go_jewel3_Diamond = (GameObject)Instantiate(Resources.Load("JewelPrefabs/jewel3_Diamond"));

        // The digger is also cloned into the scene.
        gameClass.Go_digger = (GameObject)Instantiate(Resources.Load("JewelPrefabs/digger"));
        // The blow effect is kept as the loaded asset itself, not a scene clone, unlike the
        // entries above.
        gameClass.Go_ani_obj = (GameObject)Resources.Load("JewelPrefabs/effect_blow");

        // isRotate is cleared on the scene clone's Piece component, not on the prefab asset. This
        // applies only to the green jewel1 object.
        gameClass.Go_jewel1_Green.GetComponent<Piece>().isRotate = false;

        // Audio clips are loaded as assets without cloning. A missing asset leaves null in the
        // field, and an asset of another type makes the cast throw.
        GlobalClass.MusicInfo.Go_Radio_Down = (AudioClip)Resources.Load("MusicPrefabs/down");
        GlobalClass.MusicInfo.Go_Radio_Bomb = (AudioClip)Resources.Load("MusicPrefabs/Bomb");
        GlobalClass.MusicInfo.Go_Radio_GemSpreadOut = (AudioClip)Resources.Load("MusicPrefabs/GemSpreadOut");
    }

    #endregion
}
