/*
 * Groups references to a screen's scene objects and widgets into one public struct per panel, so
 * each panel's buttons, labels, inputs, toggles, sliders and containers can be handled as a single
 * value. Nothing here assigns a field or runs logic. Every reference field, including every array,
 * holds null until other code assigns it. Each grouping is a struct, so copying one copies its
 * references: setting a field on a copy leaves the original unchanged, while the objects and
 * arrays being referenced stay shared between copies.
 */
using UnityEngine;

/// <summary>
/// Declares no fields or methods of its own, so an instance carries no state; the nested structs
/// are reached through the class name, as in UIElement_Phone.HallElement.
/// </summary>
public class UIElement_Phone
{
    /// <summary>
    /// Pairs one text label with six independent button references; any of them may stay null while
    /// the others are set, and reading an unassigned one gives null rather than an error until a
    /// member of it is used.
    /// </summary>
    public struct TipsElement
    {
        /// <summary>
        /// Any GameObject field here and below compares equal to null with == both when never
        /// assigned and after its object has been destroyed, because UnityEngine.Object overloads
        /// that operator; the ?. and ?? operators skip the overload and see only a true null
        /// reference.
        /// </summary>
        public GameObject TipsPanel;
        public UILabel Label_Tips;
        public GameObject Btn_TipsSure;
        public GameObject Btn_TipsCancel;
        public GameObject Btn_Yes;
        public GameObject Btn_BecomeVIP;
        public GameObject Btn_CloseTipsPanel;
    }

    /// <summary>
    /// Btn_Binding and Go_Sprite_Binding are unrelated references, so activating or deactivating
    /// one does not change the other unless one is a child of the other in the scene hierarchy.
    /// </summary>
    public struct HallElement
    {
        public GameObject Go_HallPanel;
        public GameObject Btn_Start;
        public GameObject Btn_Convert;
        public GameObject Btn_ExitHall;
        public GameObject Btn_Setting;
        public GameObject Btn_FeedBackHall;
        public GameObject Btn_Club;
        public GameObject Btn_Stone;
        public GameObject Btn_Signin;
        public GameObject Btn_Binding;
        public GameObject Go_Sprite_Binding;
        public GameObject Btn_VIPHall;
        public GameObject Btn_Five;
        public GameObject Btn_Dice;
        public GameObject Btn_Activity_Bulletin;
        public GameObject Btn_Mall;
        public UILabel Label_UserAccount;
        public UILabel Label_UserScore;
        public UILabel Label_UserLevel;
        public UILabel Label_UserID;
        public UIProgressBar Pro_LevelExp;
        public GameObject Go_ArenaCount;
    }

    /// <summary>
    /// Input_PhoneNum and Input_SecurityCode are plain references; nothing in this struct checks or
    /// limits what they hold, so any length or format rule applies only where their values are
    /// read.
    /// </summary>
    public struct BindingPanelElement
    {
        public GameObject Go_BindingPanel;
        public GameObject Btn_GetCode;
        public UILabel Label_GetCode;
        public GameObject Btn_Close;
        public GameObject Btn_Sure;
        public UIInput Input_PhoneNum;
        public UIInput Input_SecurityCode;
        /// <summary>
        /// A different field from TipsElement.Label_Tips, so text written through one appears
        /// through the other only if both were assigned the same label.
        /// </summary>
        public UILabel Label_Tips; 
    }

    /// <summary>
    /// Input_Account and Input_Password here are separate fields from the same-named inputs in
    /// RegisterElement and AnonymousElement, so clearing or reading one has no effect on the
    /// others.
    /// </summary>
    public struct LoginElement
    {
        public GameObject Go_LoginPanel;
        public GameObject Btn_Login;
        public GameObject Btn_CloseLoginPanel;
        public GameObject Btn_Register;
        public UIToggle Toggle_Account;
        public UIInput Input_Account;
        public UIInput Input_Password;
        public GameObject Go_AnonymousTipsPanel;//特殊说明
        public GameObject Btn_AnonymousCancel;
        public GameObject Btn_AnonymousSure;
        //for IOS审核
        public GameObject Go_iOSLoginPanel;
        public GameObject Btn_AnonymousLogin;
        public GameObject Btn_AccountLogin;
        public GameObject Btn_QQLogin;
        public GameObject Btn_WeChatLogin;
        public GameObject Btn_LoginByAnySDK;
        public GameObject Go_iOS_jewel;
    }

    /// <summary>
    /// Toggle_PrivacyPolicy, Btn_PrivacyPolicy and Go_PrivacyPolicyPanel are three unrelated
    /// references; nothing here links the toggle's state to the button or the panel.
    /// </summary>
    public struct RegisterElement
    {
        public GameObject Go_RegisterPanel;
        public GameObject Btn_RegisterComplete;
        public GameObject Btn_CloseRegister;
        public GameObject Btn_Reset;
        public UIInput Input_Account;
        public UIInput Input_Nickname;
        public UIInput Input_LoginPassword;
        /// <summary>
        /// Input_LoginPassword and Input_ConfirmPassword are not compared by this struct, so the
        /// two entries match only if the code reading them checks it.
        /// </summary>
        public UIInput Input_ConfirmPassword;
        public UIToggle Toggle_PrivacyPolicy;
        public GameObject Btn_PrivacyPolicy;
        public GameObject Go_PrivacyPolicyPanel;
        public GameObject Btn_ClosePrivacyPolicy;
    }

    public struct QuitElement
    {
        public GameObject Go_QuitPanel;
        public GameObject Btn_ChangeAccount;
        public GameObject Btn_CloseQuit;
        public GameObject Btn_Quit;
        public GameObject Btn_Back;
    }

    /// <summary>
    /// Gathers every club sub-panel into one struct, laid out as blank-line separated groups for
    /// choice, create, search, info, member lists, tips, upgrade, task and sign-out, permissions,
    /// dole, receive and position settings. Copying it copies every one of these references at
    /// once, and a copy does not see later reassignments of the original's fields.
    /// </summary>
    public struct ClubElement
    {
        public GameObject ClubPanel;
        public GameObject ClubChoicePanel;
        public GameObject Btn_CloseClubChoice;

        public GameObject Btn_CreatClub;
        public GameObject Btn_SearchClub;

        public GameObject CreatClubPanel;
        public GameObject Btn_CloseCreatClub;
        /// <summary>
        /// Btn_CloseCreatClub and Btn_CloseCreatClub2 are separate fields; assigning one leaves the
        /// other null, and the same holds for the two search, task and sign-out close buttons
        /// below.
        /// </summary>
        public GameObject Btn_CloseCreatClub2;
        public GameObject Btn_CreatMyClub;
        public UILabel Lb_CreatClubCost;
        public UILabel Lb_CreatClubLevel;
        public UIInput Input_ClubName;

        public GameObject SearchClubPanel;
        public GameObject Btn_CloseSearchClub;
        public GameObject Btn_CloseSearchClub2;
        public GameObject Btn_JoinClub;
        public GameObject Btn_Search;
        public UILabel Lb_ClubName;
        public UIInput Input_ClubID;

        public GameObject ClubInfoPanel;
        public GameObject Btn_Upgrade;
        public GameObject Btn_CloseClubInfo;
        public GameObject Btn_ClubDole;
        public GameObject Btn_ClubTask;
        public GameObject Btn_Jurisdiction;
        public GameObject Btn_ApplicantionInfo;
        public UILabel Lb_ApplicantionInfo;
        public GameObject Go_ApplyNum;
        public GameObject Btn_ClubSignOut;

        public UILabel Lb_MyClubName;
        public UILabel Lb_MyClubID;
        public UILabel Lb_MyClubMemberCount;
        public UILabel Lb_MyClubLevel;

        public GameObject MyClubPanel;
        public GameObject ClubMemberInfo;
        public GameObject Go_ClubListInfo;//俱乐部列表
        public GameObject Go_ClubJoinMsg;
        public GameObject ClubJoinPanel;
        public GameObject ClubJoinInfo; 
        public GameObject Go_MyClubMemberInfo;

        public GameObject ClubTipsPanel;
        public GameObject Btn_CloseClubTips;
        public UILabel Lb_ClubTips;

        public GameObject ClubUpgradePanel;
        public GameObject Btn_CloseClubUpgrade;
        public GameObject Btn_UpgradeClub;
        public UILabel Lb_NextLevel;
        public UILabel Lb_ClubNum;
        public UILabel Lb_UpgradeCost;
        public UILabel Lb_MyScore;
        public GameObject Go_UpgradeInfoList;//升级所需vip显示
        public GameObject Go_UpgradeInfo;//升级所需vip显示

        public GameObject ClubTaskPanel;
        public GameObject Btn_CloseClubTask;
        public GameObject Btn_CloseClubTask2;
        public GameObject SignOutClubPanel;
        public GameObject Btn_CloseSignOut;
        public GameObject Btn_CloseSignOut2;
        public GameObject Btn_SignOutClub;

        // 权限管理
        public GameObject JurisdictionPanel;
        public GameObject Btn_CloseJurisdictionPanel;
        public GameObject Btn_Setting;
        public GameObject JurisdictionInfo;
        public GameObject JurisdictionInfoPanel;//职位选择面板
        /// <summary>
        /// The popup list and the JurisdictionInfo and JurisdictionInfoPanel objects are not tied
        /// together here, so a selection in the list shows in the panels only if code copies it
        /// there.
        /// </summary>
        public UIPopupList UIP_JurisdictionControl;

        public GameObject ClubDolePanel;
        public GameObject Btn_CloseClubDole;
        public GameObject Btn_Receive;
        public GameObject Btn_Contribution;
        public GameObject Btn_ReceiveAll;

        public UILabel Lb_ClubDole;
        public UILabel Lb_Contribution;
        public UILabel Lb_ReceiveDole;
        public UILabel Lb_ReceiveDoleTimes;
        public UILabel Lb_MyPoint;

        public GameObject Receive_ContributionClubPanel;
        public GameObject Btn_CloseReceive_Contribution;
        public GameObject Btn_Receive_Contribution;
        public UILabel Lb_Receive_Contribution;

        public GameObject PostionSettingPanel;
        public GameObject Btn_ClosePostionSetting;
        public GameObject Btn_PostionSetting;
        public GameObject Btn_MemberSignOut;
        public GameObject PostionSettingInfo;
        public GameObject PostionPanel;//用于调整高度，遮挡内容
    }

    /// <summary>
    /// Go_Bg_Help starts null, and its length alone sets the valid indexes: with three elements the
    /// indexes run 0 to 2 and index 3 throws IndexOutOfRangeException. Label_Pages and
    /// Label_CurrentPage have no link to that length.
    /// </summary>
    public struct HelpElement
    {
        public GameObject Go_HelpPanel;
        public GameObject[] Go_Bg_Help;
        public GameObject Btn_CloseHelp;
        public GameObject Btn_PageDown;
        public GameObject Btn_PageUp;
        public UILabel Label_Pages;
        public UILabel Label_CurrentPage;
        public UIToggle Toggle_Explain;
        public UIToggle Toogle_Introduce;
    }

    public struct SettingElement
    {
        public GameObject Go_SettingPanel;
        public UIToggle Toggle_Music;
        public UIToggle Toggle_Sound;
        public GameObject Btn_CloseSetting;
        public GameObject Btn_LogOut;
    }

    /// <summary>
    /// Go_Props is an array whose length is whatever was assigned; nothing ties it to the four
    /// toggles, so code indexing it must keep within its Length.
    /// </summary>
    public struct PropsElement
    {
        public GameObject Go_PropsPanel;
        public GameObject[] Go_Props;

        public GameObject Go_BuyPropsInfo;
        public GameObject Go_BuyScoreInfo;
        public GameObject Go_BuyVIPInfo;

        public UILabel Label_Props_NickName;
        public UILabel Label_Props_TotalScore;
        public UIToggle Toggle_MyProps;
        public UIToggle Toggle_GameProps;
        public UIToggle Toggle_GameScore;
        public UIToggle Toggle_GameVIP;
        public GameObject Btn_CloseProps;
        public GameObject Btn_Pay;
        public GameObject Btn_AddPropsAccount;
        public GameObject Btn_MinusPropsAccount;
        public GameObject Btn_BuyProps_Score;
        /// <summary>
        /// Separate from GameElement.Label_LoudSpeakerAmount and GameElement.Label_LuckyAmount, so
        /// an amount shown on both screens has to be written to each label.
        /// </summary>
        public UILabel Label_LoudSpeakerAmount;
        public UILabel Label_LuckyAmount;
    }

    /// <summary>
    /// Btn_PayClick is an array of buttons; if code finds a clicked button with Array.IndexOf, a
    /// button missing from the array yields -1 rather than a valid index.
    /// </summary>
    public struct PayChoiceElement
    {
        public GameObject PayChoicePanel;
        public GameObject Btn_ClosePayChoicePanel;
        public GameObject[] Btn_PayClick;
    }

    public struct PayElement
    {
        public GameObject Go_PayPanel;
        public GameObject Btn_CompletePayment;
        public GameObject Btn_KeepPaying;
    }

    /// <summary>
    /// Btn_bet, Label_BetCount, Label_AllCount and Lb_Odds are separate arrays with no shared
    /// length. A loop bounded by one array's Length that also indexes another throws if the second
    /// is shorter: a loop to 8 over Btn_bet with a 6-element Lb_Odds fails at index 6.
    /// </summary>
    public struct FiveElement
    {
		public UIPopupList UIP_LnningControl;
        public GameObject Go_FivePanel;
        public GameObject Btn_Pay;
        public GameObject Btn_QuitFive;
        public GameObject Btn_Help;
        public GameObject[] Btn_bet;
        public UILabel[] Label_BetCount;
        public UILabel[] Label_AllCount;
        public UILabel[] Lb_Odds;
        public GameObject Go_AddCount;
		/// <summary>
		/// Toggle_Count is separate from GameElement.Toggle_Count; the two arrays can differ in
		/// length and content.
		/// </summary>
		public UIToggle[] Toggle_Count;
        public UILabel[] Label_Inning;

        public GameObject Go_LotteryInfo;
        public UISprite Sprite_LotteryRecord;
        public UISprite Sprite_LotteryResult;
        /// <summary>
        /// An AudioClip produces no sound itself; it is heard only when an AudioSource plays it.
        /// </summary>
        public AudioClip Audio_LotteryResult;
        public UILabel[] Label_LotteryNum;
        public UISprite[] Sprite_LotteryColor;
        public GameObject Go_Sprite_Border;
        public GameObject Go_Sprite_PokerBorder;
        public GameObject Go_Sprite_LotteryResult;
        public UILabel Label_Time;
        public UISprite Sprite_Time;

        public UILabel Label_MyCount;

        public GameObject Go_WinInfo;
        public UILabel Label_WinCount;
        public GameObject[] Go_Poker_Color;
        public GameObject Go_Win_Count;

        public GameObject Go_LoudSpeakerBg;
        public GameObject Go_LoudSpeakerPanel;
        public UILabel Label_LoudSpeaker;

        public GameObject Go_HelpPanel;
        public GameObject Btn_CloseHelp;

        public GameObject Go_Fire;

        public GameObject Go_NetDelay;
        public GameObject Btn_Ranking;

        /// <summary>
        /// M_Fire and M_Win_Count hold Material references, and changing a property on a material
        /// shared by several renderers changes all of them.
        /// </summary>
        public Material M_Fire;
        public ParticleEmitter Pe_Win_Count;
        public Material M_Win_Count;

        public GameObject Btn_MyBank;
        public GameObject Btn_ClubDole;
    }

    /// <summary>
    /// The comments give Label_RanklistPanel, Toggle_Ranklist, MyRanklistInfo and Gr_MyRanklistInfo
    /// the same four-position order, so index i in one matches index i in the others, and each
    /// array needs at least four elements for index 3 to be valid. Label_MyRanklistInfo follows its
    /// own three-position order.
    /// </summary>
    public struct RanklingElement
    {
        public GameObject Go_RanklingPanel;
        public GameObject Btn_CloseRanklist;
        public GameObject Btn_Receive;
        public GameObject[] Label_RanklistPanel;  //0:角色 1:人性 2:智慧 3:奖池

        public GameObject[] Label_MyRanklistInfo;  //0:达到上限难 1:今日收集数 2:排名
        public UIToggle[] Toggle_Ranklist;  //0:角色 1:人性 2:智慧 3:奖池
        
        public GameObject[] MyRanklistInfo;    //0:角色 1:人性 2:智慧 3:奖池
        /// <summary>
        /// Holds Transforms rather than GameObjects for the same positions as MyRanklistInfo; a
        /// Transform reaches its GameObject through .gameObject, and a GameObject reaches its
        /// Transform through .transform.
        /// </summary>
        public Transform[] Gr_MyRanklistInfo;    //0:角色 1:人性 2:智慧 3:奖池
        public GameObject[] Go_RanklistInfo;
        /// <summary>
        /// Like the other arrays it starts null; once created with new bool[n], every element is
        /// false until set.
        /// </summary>
        public bool[] bMyRankingInfo;//只取最新一局的计分信息
    }

    /// <summary>
    /// Shares no fields with RanklingElement, so data written through one struct is not visible
    /// through the other. Go_Panel_Ranklist needs at least three elements for the positions its
    /// comment lists.
    /// </summary>
    public struct RanklistElement
    {
        public GameObject Go_RanklistPanel;
        public GameObject Btn_CloseRanklist;
        public GameObject[] Go_Panel_Ranklist;//0：财富排行版（2项）1:幸运星一（40项）2：幸运星二（20项）

        public UIToggle[] Toggle_Ranklist;
        public UILabel Label_MyRanklistInfo_CFPH; //财富排行 0:排名1:头像2:等级3:帐号4:总财富量
        public UILabel Label_MyRanklistInfo_JRXYX; //今日幸运 0:玩家1:总中奖分数2:XX
        public UILabel Label_MyRanklistInfo_JRXYX_Tips; //今日幸运 0:玩家1:总中奖分数2:XX
        public UILabel Label_MyRanklistInfo_ZRXYX; //昨日幸运 0:玩家1:总中奖分数2:排名
        public UILabel[] Label_RanklistPanel;

        public GameObject[] Go_RanklistInfo;
        public GameObject Btn_Pay;//充值
        public GameObject Btn_Receive;//领取
        public GameObject Btn_Like;//点赞
        public GameObject Btn_UnLike;//取消点赞

        /// <summary>
        /// Toggle_AwardFixed and Toggle_JackPot are independent references; whether turning one on
        /// turns the other off depends on how the toggles are set up in the scene, not on this
        /// struct.
        /// </summary>
        public UIToggle Toggle_AwardFixed;//固定奖金池排名
        public UIToggle Toggle_JackPot;//累计彩金池排名
    }

    /// <summary>
    /// Label_TodayScore and Label_TotalScore here are separate from the same-named fields in
    /// ClearingElement, ExitElement and SearchElement, so a score shown on several screens has to
    /// be written to each struct's labels.
    /// </summary>
    public struct GameElement
    {
        public GameObject Go_InfoPanel;//人物信息
        public GameObject Go_LoudSpeakerPanel;

        public GameObject Go_SlotHelpPanel;
        public GameObject Btn_CloseSlotHelp;
        public GameObject Go_Bg_Instruction;

        public GameObject Go_GamePanel;
        public UISprite Bg_Gauanqia;
        public UISprite Bg_GameLevel;
        public GameObject Btn_Addcount;
        public GameObject Btn_Addline;
        public GameObject Btn_Minuscount;
        public GameObject Btn_Minusline;
        public GameObject Btn_ExitGame;
        public GameObject Btn_HelpGame;
        public GameObject Btn_MyBank;
        public GameObject Btn_ClubDole;
        public GameObject Btn_MakeSure;
        public GameObject Btn_PayGame;
        public GameObject Btn_PropsGame;
        public GameObject Btn_TaskGame;
        public GameObject Btn_VedioGame;
        public GameObject Btn_Ranklist;
        public GameObject Go_VedioTip1;//视频录制提示
	public GameObject Btn_SuperBet;
		
		public GameObject Btn_SuperBetSprite; 
		
		public GameObject Go_SuperBetBoxClider;
		
        /// <summary>
        /// Toggle_Count and Slider_Count are not linked here; a count shown by one changes in the
        /// other only if code sets both.
        /// </summary>
        public UIToggle[] Toggle_Count;
        public GameObject Btn_Setting;
        public GameObject Btn_SoltHelp;
        public GameObject Btn_Trusteeship;
        public GameObject Btn_TrusteeshipCancel;
        /// <summary>
        /// Each of the three progress bars has a separate button field below, and only their names
        /// pair them; a bar's value does not change its button.
        /// </summary>
        public UIProgressBar Pro_WallButton;
        public UIProgressBar Pro_WallRight;
        public UIProgressBar Pro_WallLeft;
        public GameObject Btn_Pro_WallLeft;
        public GameObject Btn_Pro_WallRight;
        public GameObject Btn_Pro_WallButton;
        public GameObject Go_WallTips;
        public GameObject Btn_CloseWallTips;
        public UISlider Slider_Count;
        public UILabel Label_Line;
        public UILabel Label_Count;
        /// <summary>
        /// Go_Label_Line and Go_Sprite_Line are independent arrays, so code indexing both with one
        /// line number needs both to be at least that long.
        /// </summary>
        public GameObject[] Go_Label_Line;
        public GameObject[] Go_Sprite_Line;
        public GameObject Go_Sprite_enterLevel;
        public GameObject Go_Bg_Trusteeship;
        public GameObject Btn_CloseTrusteeship;
        public UILabel Label_SlotScore;
        public UILabel Label_TodayScore;
        public UILabel Label_TotalScore;
        public UILabel Label_WinningScore;

        public GameObject Go_groupBallance;
        public UILabel Label_groupAmount;

        public UILabel Label_groupScore;




        public UISprite Sprite_jewel;
        public GameObject Go_Slot;
        public UILabel Label_Go_Slot;
        public GameObject Sprite_50W;
        public GameObject Go_Slot_Sprite;

        public GameObject Go_Sp_NewBie1;//新手场介绍
        public GameObject Go_Sp_NewBie2;//免费体验场介绍

        public GameObject Btn_LoudSpeaker;
        public GameObject Btn_Lucky;
        public UILabel Label_LoudSpeakerAmount;
        public UILabel Label_LuckyAmount;
        public UILabel Label_QQMsg;
        public GameObject Go_Props_Lucky;

        public GameObject Btn_LoudSpeakerCancel;
        public GameObject Btn_LoudSpeakerSure;
        public GameObject Btn_LuckyCancel;
        public GameObject Btn_LuckySure;
        public UIInput Input_LoudSpeaker;
        public UILabel Label_LoudSpeaker;
        public GameObject Go_Sprite_LoudSpeakerBg;
        public GameObject Go_Props_LoudSpeaker;

        /// <summary>
        /// Go_Add_NewBie and Go_Minus_NewBie are separate from Btn_Addcount and Btn_Minuscount, so
        /// showing or hiding a guide object does not enable or disable the real buttons.
        /// </summary>
        public GameObject Go_NewBie;
        public GameObject Bg_NewBie;
        public GameObject Btn_NewBieSkip;
        public UILabel Label_NewBie;
        public GameObject Btn_NewBieBinding;
        public GameObject Btn_NoBinding;
        public GameObject Go_Arrow_NewBie;
        public GameObject Go_Add_NewBie;
        public GameObject Go_Minus_NewBie;
        public GameObject Go_Drill_NewBie;
        public GameObject Go_Bricks_NewBie;
        public GameObject Go_Jewel_NewBie;
        public GameObject Go_Hand_NewBie;
        public GameObject Go_Tips_NewBie;
    }

    public struct ClearingElement
    {
        public GameObject Go_ClearingPanel;
        public GameObject Btn_BackHall;
        public UILabel Label_TodayScore;
        public UILabel Label_TotalScore;
    }

    /// <summary>
    /// Bundles four blank-line separated groups: sign-in, task, VIP, and activity with bulletin.
    /// Sprite_Prize, Sprite_SignIn_Bg, Label_PrizeAccount and Go_Tick have independent lengths, so
    /// with seven entries in one and six in another, index 6 works in the first and throws in the
    /// second.
    /// </summary>
    public struct TaskElement
    {
        public GameObject Go_SignInPanel;
        public GameObject Btn_CloseSignIn;
        public GameObject Btn_ReceiveHall;
        public UILabel Label_SignInInfo;
        public UISprite[] Sprite_Prize;
        public UISprite[] Sprite_SignIn_Bg;
        public UILabel[] Label_PrizeAccount;
        public GameObject[] Go_Tick;

        public GameObject Go_TaskPanel;
        public GameObject Btn_CloseTask;
        public GameObject Btn_ReceiveGame;
        public UILabel Label_ReceiveScore;
        public UILabel Label_ReceiveConditions;
        public UILabel Label_ReceiveTimes;

        public GameObject Go_VIPPanel;
        public GameObject Btn_CloseVIP;
        /// <summary>
        /// A different field from TipsElement.Btn_BecomeVIP, so each needs its own assignment and
        /// handler.
        /// </summary>
        public GameObject Btn_BecomeVIP;
        public GameObject Btn_NotToBeVIP;
        public GameObject Btn_RenewVIP;
        public UILabel Label_VIPTimes;
        /// <summary>
        /// The three VIP buttons and the three VIP labels are matched only by name; nothing here
        /// links a button to its label.
        /// </summary>
        public GameObject Btn_VIPMonth;
        public GameObject Btn_VIPQuarter;
        public GameObject Btn_VIPYear;
        public UILabel Label_VIPMonth;
        public UILabel Label_VIPQuarter;
        public UILabel Label_VIPYear;
        public UIToggle Toggle_VIPInfo;
        public UIToggle Toggle_VIPPrivilege;
        public UILabel Label_VIPPrivilege;

        public GameObject Go_Activity_Bulletin_Panel;
        public GameObject Btn_CloseActivityPanel;
        public GameObject Go_Hongbao;
        public GameObject Go_ActivityPanel;
		public GameObject Go_Activity_Info;
        public GameObject Go_BulletinPanel;
        public GameObject Go_Bulletin_Info;
        public UILabel Label_Go_BulletinInfo;
    }

    /// <summary>
    /// Go_Arena_ChallengePanel needs at least three elements for the positions its comment gives.
    /// The fields suffixed 5 and 6 form two result sets of identical shape but separate references,
    /// so filling one set leaves the other unchanged.
    /// </summary>
    public struct StoneElement
    {
        public GameObject Go_LoudSpeakerPanel;
        public GameObject Go_StonePanel;
        public GameObject Btn_CloseStone;
        public UIToggle Toggle_Arena;//竞技场
        public UIToggle Toggle_Challenge;//挑战
        public UIToggle Toggle_MyArena;//我的竞技场
        public GameObject Go_Panel_Arena;
        public GameObject Go_Panel_Challenge;
        //竞技场_挑战_"我的竞技场"
        public GameObject[] Go_Arena_ChallengePanel;//竞技场——0；挑战——1； 我的竞技场——2；

        public UILabel Label_LoudSpeaker;
        public GameObject Go_Sprite_LoudSpeakerBg;
        public GameObject Btn_AddCount;
        public GameObject Btn_MinusCount;
        public GameObject Btn_MaxCount;
        public GameObject Btn_MinCount;
        public GameObject Btn_ArenaSure;//竞技场_确定
        public GameObject[] Btn_Count;//竞技场_锁定
        public GameObject Btn_CancelArena;//竞技场_取消
        public UIInput Input_ArenaName;//竞技场_房间名称
        public UIInput Input_Arena_ArenaPassword;


        public UILabel Label_PasswordTips;

        /// <summary>
        /// Input_Count and Slider_Count are not bound to each other here; if both show the same
        /// count, code has to copy the value between them in each direction.
        /// </summary>
        public UIInput Input_Count;//竞技场_信物？
        public UISlider Slider_Count;//竞技场 拖动信物的滑动条

        /// <summary>
        /// These three are typed GameObject, unlike the UIToggle fields Toggle_Challenge_Paper,
        /// Toggle_Challenge_Scissor and Toggle_Challenge_Stone, so reading a toggle state from them
        /// needs a GetComponent lookup first.
        /// </summary>
        public GameObject Toggle_Arena_Paper;
        public GameObject Toggle_Arena_Scissor;
        public GameObject Toggle_Arena_Stone;
        public GameObject Btn_MyArena;//竞技场_我的竞技场

        //挑战
        public GameObject Btn_EndPage;
        public GameObject Btn_FirstPage;
        public GameObject Btn_RefreshList;
        public GameObject Btn_PageDown;
        public GameObject Btn_PageUp;
        public UILabel Label_CurrentPage;//当前页数
        public UILabel Label_Pages;//总页数

        public GameObject Btn_ViewResults;//查看结果（对手未出招）
        public GameObject Btn_Challenge;//挑战
        public UILabel Label_ArenaName2;//竞技场名称
        public UILabel Label_ArenaUser2;//竞技场 发起人
        public UILabel Label_ArenaCount2;//竞技场 信物
        public UISprite Sprite_IsHavePassword;  //竞技场是否加密
        public UILabel Label_ArenaTime2;//竞技场   发起时间
        public GameObject Go_ArenaInfoItem;



        public UIInput Input_Challenge_ArenaPassword;  //竞技场   密码
        public GameObject Btn_Sure_ArenaPassword;//竞技场_确定
        public GameObject Btn_Cancel_ArenaPassword;//竞技场_取消
        public GameObject Btn_CancelChallenge;//取消挑战
        public GameObject Btn_ChallengeSure;//挑战_确定
        public UILabel Label_ArenaName4;
        public UILabel Label_ArenaUser4;
        public UILabel Label_ArenaCount4;
        public UILabel Label_ArenaTime4;
        public UIToggle Toggle_Challenge_Paper;
        public UIToggle Toggle_Challenge_Scissor;
        public UIToggle Toggle_Challenge_Stone;


        //结果
        public GameObject Btn_Back5;
        public UILabel Label_ArenaName5;//竞技场名称
        public UILabel Label_ArenaCount5;//竞技场 信物
        public UILabel Label_ArenaTime5;//竞技场   发起时间
        public UILabel Label_ArenaUser5;//竞技场 发起人
        public UILabel Label_ChallengeUser5;//挑战者
        public UILabel Label_ChallengeResult5;//挑战结果
        public UILabel Label_Fee5;
        public UISprite Sprite_ArenaGesture5;
        public UISprite Sprite_ChallengeGesture5;
        /// <summary>
        /// Nothing here keeps only one of the four result objects active, so code showing one
        /// result must hide the other three; the same holds for the set suffixed 6.
        /// </summary>
        public GameObject Go_ChallengeResult5_Lost;
        public GameObject Go_ChallengeResult5_Win;
        public GameObject Go_ChallengeResult5_Draw;
        public GameObject Go_ChallengeResult5_Timeout;



        public GameObject Btn_Back6;//返回到我的竞技场页面
        public UILabel Label_ArenaName6;//竞技场名称
        public UILabel Label_ArenaCount6;//竞技场 信物
        public UILabel Label_ArenaTime6;//竞技场   发起时间
        public UILabel Label_ArenaUser6;//竞技场 发起人
        public UILabel Label_ChallengeUser6;//挑战者
        public UILabel Label_ChallengeResult6;//挑战结果
        public UILabel Label_Fee6;
        public UISprite Sprite_ArenaGesture6;
        public UISprite Sprite_ChallengeGesture6;
        public GameObject Go_ChallengeResult6_Lost;
        public GameObject Go_ChallengeResult6_Win;
        public GameObject Go_ChallengeResult6_Draw;
        public GameObject Go_ChallengeResult6_Timeout;

        //我的竞技场
        public GameObject Go_MyArenaInfoItem;



        public GameObject Btn_MyBank;
        public GameObject Btn_ClubDole;
    }

    /// <summary>
    /// Mixes Transform fields for list containers and items with GameObject fields for buttons.
    /// Btn_LoadMorePublicVedio is a Transform while Btn_LoadMoreComment is a GameObject, so the
    /// first reaches its object through .gameObject and the second reaches its Transform through
    /// .transform.
    /// </summary>
    public struct VedioPanelElement
    {
        public GameObject Go_VedioPanel;	//录像视频面板
        
        public Transform PublicVedio; //其他人分享的录像 详细面- 主节点
        public Transform PublicVedioPanel; //其他人分享的录像 列表面板
        public Transform Tg_PublicVedioInfo; //其他人分享的录像 列表面板的单个item
        
        public Transform MyVedio;//自己的录像 详细面板
        public Transform MyVedioPanel; //自己的录像 列表
        public Transform Tg_MyVedioInfo; //自己的录像 列表的单个item
        
        public Transform Btn_LoadMorePublicVedio;//加载更多
        public UIInput Input_Comment; // 评论输入框
        public Transform CommentPanel;  //显示评论的列表面板
        public UILabel Lb_CommentLabel; // 所有评论， 包含姓名， 评论，时间
        public GameObject Tg_MyVedio;// 切换到自己的录像 的按钮
        public GameObject Tg_PublicVedio;// 切换到录像商店 的按钮
        
        public GameObject Btn_CloseVedio;// 关闭
        public GameObject Btn_Send;//发送
        public GameObject Btn_LoadMoreComment;//加载更多评论
        public UILabel Label_ShareVedioByPeople;//共XXXX人观看该视频
        public UILabel Label_VedioCommentTips;//评论框的提示
    }

    public struct UpLoadingElement
    {
        public GameObject Go_UpLoadingPanel;
        public GameObject Btn_CloseUpLoading;
        public GameObject Btn_Up;
        /// <summary>
        /// Input_VedioTitle has no length or content limit in this struct; any such rule applies
        /// only where its value is read.
        /// </summary>
        public UIInput Input_VedioTitle;
    }

    public struct ExitElement
    {
        public GameObject Go_ExitPanel;
        public GameObject Btn_CloseExit;
        public GameObject Btn_GiveUpExit;
        public GameObject Btn_KeepExit;
        public UILabel Label_TodayScore;
        public UILabel Label_TotalScore;        
    }

    /// <summary>
    /// Thumb_Sure and Slider_Exit are two separate references, and this struct records no tie
    /// between the thumb object and the slider's value.
    /// </summary>
    public struct ExitSurePanelElement
    {
        public GameObject Go_ExitSurePanel;
        public GameObject Btn_ExitCancel;
        public GameObject Thumb_Sure;
        public UISlider Slider_Exit;
    }

    public struct UpdateElement
    {
        public GameObject Go_UpdatePanel;
        /// <summary>
        /// Btn_Update and Btn_Update2, like Btn_Close and Btn_Close2, are separate fields, so each
        /// one needs its own assignment.
        /// </summary>
        public GameObject Btn_Update;
        public GameObject Btn_Update2;
        public UILabel Label_Update;
        public GameObject Btn_Close;
        public GameObject Btn_Close2;
    }

    public struct SearchElement
    {
        public GameObject Go_SearchPanel;
        public GameObject Btn_BeginSearch;
        public UILabel Label_TodayScore;
        public UILabel Label_TotalScore;
        public UILabel Label_QQ;
        public UILabel Label_Slot;
        /// <summary>
        /// The five win labels are separate fields rather than an array, so code cannot loop over
        /// them by index without first gathering them into one.
        /// </summary>
        public UILabel Label_winSlot0;
        public UILabel Label_winSlot1;
        public UILabel Label_winSlot2;
        public UILabel Label_winSlot3;
        public UILabel Label_winSlot4;
        public GameObject Go_Sprite_win;
    }

    /// <summary>
    /// Holds the same input field names as RegisterElement but is a different struct type, so a
    /// value of one cannot be assigned to a variable of the other.
    /// </summary>
    public struct AnonymousElement
    {
        public GameObject AnonymousPanel;
        public GameObject Btn_AnonymousComplete;
        public GameObject Btn_CloseAnonymous;
        public GameObject Btn_Reset;
        public UIInput Input_Account;
        public UIInput Input_Nickname;
        public UIInput Input_LoginPassword;
        public UIInput Input_ConfirmPassword;
    }
}
