/*
 * Holds the client's shared session and game state as static fields, grouped into nested types by
 * area: build configuration, user account and scores, server connection, hall, the block game,
 * dice, club, bank, the five-card round, panels, login, audio, payment, rankings, treasure search,
 * the stone challenge and tasks. A static field exists once per process, so a value written by one
 * part of the program is seen by every later reader without passing objects around. Several nested
 * structs also declare instance fields; these live only in whatever struct value a caller holds,
 * and because structs copy by value, changing a copy leaves the original untouched. No methods
 * exist, so nothing here validates, resets or synchronizes the data.
 */
using UnityEngine;


/// <summary>
/// Never instantiated here; members are reached through the type name, for example
/// GlobalClass.UserInfo.str_UserID, and every nested type is public.
/// </summary>
public class GlobalClass
{
	/// <summary>
	/// Every field is static, so the struct works only as a named group; an instance of it would
	/// carry no data.
	/// </summary>
	public struct GameInfoForConfig
	{
		/// <summary>
		/// Flags in this struct are kept as text rather than bool. bool.Parse accepts "false" and
		/// "False" alike, but an ordinal string comparison would not, and IsRelease and IsDebug
		/// differ in case.
		/// </summary>
		public static string IsRelease = "false";
		
		/// <summary>
		/// UpdateType, LoginWay, ButtonType, PayWay and SDKType start at 1, while LoginMode,
		/// ShowWay, QuitGameType and LogOutType take the int default 0, so a test against 0 is true
		/// for the latter until something assigns them.
		/// </summary>
		public static int UpdateType = 1;
		/// <summary>
		/// These start as the four-letter text "null", not a null reference, so a null check or
		/// string.IsNullOrEmpty reports them as set; callers must compare against the text to
		/// detect the unset state.
		/// </summary>
		public static string UpdateContent = "null";
		public static string UpdateURL = "null";
		public static string IsDebug = "False";
		/// <summary>
		/// No initializer, so this stays a null reference until assigned; the same holds for QQ
		/// below.
		/// </summary>
		public static string UniqueSerial;
		public static int LoginWay = 1;
		public static int LoginMode;
		public static int ButtonType = 1;
		public static int ShowWay;

		public static int QuitGameType;
		public static int LogOutType;

		public static int PayWay = 1;
		/// <summary>
		/// This int is a separate member from the nested class GlobalClass.SDKType further down;
		/// the two only share a name, in different scopes.
		/// </summary>
		public static int SDKType  = 1;
		public static string QQ;
	}

	/// <summary>
	/// Account, sign-in and score data. Every field is static, and numeric values such as level and
	/// experience are held as strings, so readers must parse them and handle null before the first
	/// assignment.
	/// </summary>
	public struct UserInfo
	{
		public static string str_360_access_token;
		public static string str_360AccountID;
		public static string str_360AccountName;
		public static string str_360OnLineTime_Server;
		public static string str_360OnLineTime_Client;
		public static string str_360OnLineLevel_Client;
		/// <summary>
		/// A static reference keeps the variable alive, but it does not stop Unity from destroying
		/// the object on a scene change; a destroyed object then compares equal to null through
		/// Unity's overloaded equality.
		/// </summary>
		public static GameObject Go_WebAddictionBy360Clone;

		public static string str_UserAccount;		
		public static string str_UserNickname;
		public static string str_UserID;
		public static string str_UserPassword;
		public static string str_lastUserAccount       ;
		public static string str_UserLevel             ;
		public static string str_MyUserExp             ;
		public static string str_NextLevelExp          ;
		public static string str_LastLevelExp          ;

		/// <summary>
		/// This is the only score here given a start value; int.Parse of "0" gives 0 before any
		/// data arrives, while the other score strings are null and int.Parse would throw on them.
		/// </summary>
		public static string str_Hall_totalScore = "0"   ; //从102和100上获得总分。	
		public static bool isNewbie       ;
		public static bool isAnonymous    ;

		public static string str_Hall_isSignIn;
		public static string str_Hall_SignInDays;
		/// <summary>
		/// The four sign-in arrays are independent fields, each null until assigned; nothing ties
		/// their lengths together, so code reading index i from all four should check each array's
		/// length.
		/// </summary>
		public static string [] str_Hall_SignIn_Group;
		public static string [] str_Hall_SignIn_PrizeType;
		public static string [] str_Hall_SignIn_PrizePrices;
		public static string [] str_Hall_SignIn_PrizeAmount;
		public static string str_Game_slotScore;

		/// <summary>
		/// Scores come in last/current pairs for today, total and slot. The fields are plain, so
		/// the order in which callers write the pair decides what a later comparison sees.
		/// </summary>
		public static string str_Game_lastTotalScore        ;
		public static string str_Game_currentTotalScore     ;
		public static string str_Game_lastTodayScore        ;
		public static string str_Game_currentTodayScore     ;
		public static string str_Game_lastSlotScore;
		public static string str_Game_currentSlotScore;

		public static string str_Search_lastTotalScore        ;
		public static string str_Search_currentTotalScore     ;
		public static string str_Search_lastTodayScore        ;
		public static string str_Search_currentTodayScore     ;
		public static string str_Search_lastSlotScore		  ;
		public static string str_Search_currentSlotScore	  ;

		public static string str_GameLoginMsg				  ;

		public static string Product_Id ;
		public static string Product_Name ;
		public static string Product_Price ;

		public static string str_AnySDKChannelID ;
    }
	
	
	/// <summary>
	/// These three sit directly on GlobalClass rather than in a nested struct;
	/// bLoginErrorSendServer starts false and iLoginNum starts at 0.
	/// </summary>
	public static string HeGameLoginHash;
	public static int iLoginNum;
	public static bool bLoginErrorSendServer = false;
	/// <summary>
	/// Connection and server state, all static.
	/// </summary>
	public struct ServerInfo
	{
		/// <summary>
		/// Starts as an empty string, not null, so string methods are safe to call on it before a
		/// platform ID is assigned.
		/// </summary>
		public static string str_platformID = string.Empty;
		public static string[] str_PortList;
		public static int int_RoomID ;			//房间ID(5-15)
		public static int int_counter;		//当前可选用的服务器数

		/// <summary>
		/// Starts true, unlike the other bools in this struct, which default to false.
		/// </summary>
		public static bool bCanSend = true;

		public static string str_Domain;
		public static string str_configLevel;
		public static string str_serverName;
		public static string str_serverPort;

		public static bool isMaintain; //服务器是否正在维护
		public static bool bDisConnected = false;
		public static string str_path;
		public static string str_text;

		public static bool isOpen360Web_Addiction = false;
		public static string str_AnonymousLoginURL;

		public static float f_NetDelayTime;
		public static bool isNetDelayTest = false;
		/// <summary>
		/// A System.Timers.Timer raises Elapsed on a thread-pool thread, not Unity's main thread,
		/// where most Unity API calls must run; the timer is also IDisposable and keeps running
		/// until stopped or disposed.
		/// </summary>
		public static System.Timers.Timer Invoke;
	}

	/// <summary>
	/// Mixes static fields, which are shared, with instance fields, which exist only in a HallClass
	/// value some caller keeps; in a new HallClass() the instance bools are false, the float is 0
	/// and the strings are null.
	/// </summary>
	public struct HallClass{
		public static string[] str_Hall_IntLevel ;
		public bool issetCurrentTotalScore;
		public bool isloadStone;
		public bool isloadFive ;
		public bool isshowTip;
		public static string str_ArenaCount ;
		public  static string str_isOpenSlot ;
		public bool isShowTipPanel;	
		public float f_publicTime ;
		public string str_errorCause;
		public string str_adminMessage;
		public int int_planeID;
		public bool ischange;
		public static string str_ChallengeRate ;
		public static string str_ChallengeRateVIP ;
		public bool isShowVIPLogo;

		public static bool isOpenSignInPanel = false;

		public static string str_BindingPhone;
		public static string str_BindingPrice;
		public static string str_UnBindingPrice;
		public static string str_UnBindingTips;
		public static string str_SuperBetCount;
		public static string [] str_BetCount;
		public static int int_OpenBinding;
		public bool isUpdate_SystemSignInInfo;
		public bool isUpdate_MySignInInfo;
		public bool isUpdate_MyLevelExp;
	}


	/// <summary>
	/// The block-game state, the largest group. Per-round counters, flags and scene objects are
	/// instance fields, held in whatever GameClass value the game keeps, while level, grid size,
	/// shop tables and replay data are static and outlive it.
	/// </summary>
	public struct GameClass
	{
		public bool isLoudSpeaker;
		public string str_LoudSpeaker;
		public int int_LoudSpeakerTime;
		public int int_LoudSpeaker_x;
		public string str_LoudSpeaker_Color;
		public string str_LoudSpeaker_type;
		public string str_LoudSpeaker_VIPorNO;
		public string str_LoudSpeaker_userName;
		public bool isOpenWinLoudSpeaker;
		
		
		/// <summary>
		/// A jagged three-level array: each level is allocated separately, so the outer array and
		/// every inner array are null until each is created.
		/// </summary>
		public PStruct [][][] turnDesData;
		/// <summary>
		/// KeyCode fields default to KeyCode.None, whose value is 0, until assigned.
		/// </summary>
		public KeyCode gameInput;
		public KeyCode configInput;

		public bool isnewRound;
		public bool isnewGroup;
		public bool isjudgeStop;
		public bool isFirstRound;
		public bool isupdateScore;
		public bool isshowTip;
		public bool isSlot;
		public bool isSaved;
		public bool isAutoPay;
		public bool isremoveBallanceObj;
		public bool isenterDragon;
		public bool isMakeSure;
		/// <summary>
		/// Five separate bools, one per numbered input, rather than an array, so code handling them
		/// by index needs its own mapping.
		/// </summary>
		public bool isInput0;
		public bool isInput1;
		public bool isInput2;
		public bool isInput3;
		public bool isInput4;
		public bool isConfigListen;
		public bool isenoughfunds;
		public bool isPlayVedio ;

		public static string str_Game_DataBy102Value ;
		public static string str_Game_DataBy102Key ;
		public float [] f_brickBeforeVedio;
		public static string str_Game_VedioKey ;
		public static string str_Game_VedioID ;
		public static string str_Game_UpDataBy102 ;

		public static bool isShowPlay;
		public static string [] str_VedioInfo_Group;
		public static string [] str_VedioID_Group;
		public static string [] str_VedioNickName_Group;
		public static string [] str_VedioTitle_Group;
		public static string [] str_VedioPlayTimes_Group;

		public static string str_PublicVedioDataBy102 ;
		public static bool isPlayPublicVedio ;
		public static string str_VedioComment;
		public static string str_VedioReturn;
		public static int int_VIPVedioIndex;

		/// <summary>
		/// Fifteen jewel GameObject references, with a second set of fifteen ending in 2 below; all
		/// are instance fields, null in a new GameClass.
		/// </summary>
		public GameObject Go_jewel1_White;
		public GameObject Go_jewel1_Green;
		public GameObject Go_jewel1_Black;
		public GameObject Go_jewel1_Agate;
		public GameObject Go_jewel1_Amber;
		public GameObject Go_jewel2_emerald;
		public GameObject Go_jewel2_CatEye;
		public GameObject Go_jewel2_Amethyst;
		public GameObject Go_jewel2_Jade;
		public GameObject Go_jewel2_Pearl;
		public GameObject Go_jewel3_Ruby;
		public GameObject Go_jewel3_Green;
		public GameObject Go_jewel3_Topaz;
		public GameObject Go_jewel3_Sapphire;
		public GameObject Go_jewel3_Diamond;
		
		public GameObject Go_jewel1_White2;
		public GameObject Go_jewel1_Green2;
		public GameObject Go_jewel1_Black2;
		public GameObject Go_jewel1_Agate2;
		public GameObject Go_jewel1_Amber2;
		public GameObject Go_jewel2_emerald2;
		public GameObject Go_jewel2_CatEye2;
		public GameObject Go_jewel2_Amethyst2;
		public GameObject Go_jewel2_Jade2;
		public GameObject Go_jewel2_Pearl2;
		public GameObject Go_jewel3_Ruby2;
		public GameObject Go_jewel3_Green2;
		public GameObject Go_jewel3_Topaz2;
		public GameObject Go_jewel3_Sapphire2;
		public GameObject Go_jewel3_Diamond2;

		/// <summary>
		/// Static, unlike f_brickBeforeVedio above, which is an instance field; the two arrays are
		/// unrelated fields and both are null until assigned.
		/// </summary>
		public static float [] f_brickArray  ; // 存放方块数组的浮动值
		
		public float f_publicTime ;
		public float f_upFallDelayTime ;		//升级前剩余方块的下落延时
		public GameObject Go_digger ;
		public GameObject Go_digger_obj;
		public GameObject Go_ani_obj;

		public static float f_SuperBetLocalPosition_x;
		public string str_errorCause;
		public string str_adminMessage;
		public static string str_roundData;
		public string configS1 ;
		public string configS2;
		public string configS3;
		public string configS4;
		public string configS5;
		public string str_compareX;
		public string str_compareY;				
		
		public static string str_init;
		public static string str_suppliment;
		public static string str_groupBallanceData;
		public static string str_turnDesData;
 
		public int int_currentTurn;
		public int int_currentGroup;
		public int int_turnsThisRound;
		public int int_groupInRound;
		public int int_brickAmount ;
		/// <summary>
		/// int_level and int_grid are static, while the turn, group and brick counters around them
		/// are instance fields, so they survive when a GameClass value is replaced.
		/// </summary>
		public static int int_level ;
		public static int int_grid ;
		public int int_helpPage ;
		public int int_AddTodayScore ;
		public int int_AddTotalScore ;
		/// <summary>
		/// The props and score tables are separate parallel arrays, split by attribute (ID, price,
		/// VIP price, type, name, amount). Nothing enforces equal lengths, so a lookup by one index
		/// must stay within every array it reads.
		/// </summary>
		public static string [] Str_PropsGroup ;		//道具种类描述集
		public static string [] Str_ScoreGroup ;
		public static string [] str_PropsId	;		//		道具ID
		public static string [] str_PropsPrices ;		//		道具价格
		public static string [] str_PropsVIPPrices ;		//		道具VIP价格
		public static string [] str_PropsType	;		//		道具类型
		public static string [] str_PropsName	;		//		道具名称
		public static string [] str_PropsAmount;		//		道具数量
		public static string [] str_ScoreId	;			//		计分项ID
		public static string [] str_ScorePrices ;		//		计分项价格
		public static string [] str_ScoreName	;		//		计分项名称
		public static string [] str_ScoreType	;		//		计分项类型
		public bool isUpdatePropsAmount;
		public bool isShowPropsTips;
		public float f_LoudSpeakerTime;

		public static int int_listindex;
		public static int int_Accountindex;
		public static double double_PropsPrices;
		public static string str_PropsIDindex;		//		道具ID index
		public static string str_ScoreIDindex;		//		积分项ID	index
		public static string str_ScoreIDType;		//		积分项类型	index
		public static string str_ScoreIDprices;		//		积分项价格	index
		public static string str_RealMoney;
		/// <summary>
		/// Jagged string arrays; StoneClass declares its own fields with the same names, which are
		/// different storage.
		/// </summary>
		public static string [][] str_listData;
		public static string [][] str_listData2;
		public static bool isBuyScore;
		public static bool isBuyVip;	
		public static bool isOpenExitSurePanel;
		public string str_substring;
		
		public bool isShowPayTip;	
		/// <summary>
		/// An instance field, distinct from the static PayInfo.str_Pay_errorCause, so writing one
		/// leaves the other unchanged.
		/// </summary>
		public string str_Pay_errorCause;  //支付返回信息
		public static float f_screenScale;
		public bool isSendStartLevel1;
		public bool isSendStartLevel2;
		public bool isSendStartLevel3;
		public static bool isSendVIPLoginMessage;
	    public bool isShowRecieveRanklistCount;
		/// <summary>
		/// Explicitly false; the other static bools in this struct default to false without an
		/// initializer.
		/// </summary>
		public static bool isquitAtOnce = false;
		public static bool isPlayMyVedio;
		public static string str_MyVedioData ;
		public static string [] str_Newbie_102Data ;
	}

	/// <summary>
	/// Declared as a class, unlike its sibling groups; its static show flags start true and stay so
	/// until code turns them off, and strShowDiamond holds display text.
	/// </summary>
	public class SDKType
	{
		public static bool bShowStone = true;
		public static bool bShowFive = true;
		public static bool bShowDice = true;
		public static string strShowDiamond = "元";
		public static bool bShowVedio = true;
		public static bool bShowBank = true;
		public static bool bShowClub = true;
		public static bool bShowShop = true;
		public static bool bShowBank2 = true;
		public static bool bShowClub2 = true;
	}
	
	/// <summary>
	/// Dice-room state for two seats; the owner and opponent fields mirror each other field for
	/// field, and all are static, so only one room's state is held at a time.
	/// </summary>
	public struct DiceGameClass
	{
		public static string RoomNum;
		public static long RoomScore;
		public static bool isRoomOwner;
		public static bool isCopyRoomNum;
		public static bool isWinner;

		public static string Prize;// 我的比赛结果
		
		public static int waitTime;
		public static int autoTime;
		/// <summary>
		/// The only initialized number in this struct; as a static field, any reassignment persists
		/// for the rest of the process.
		/// </summary>
		public static int GuaranteePoint = 50000;
		
		public static bool offLine;
		public static bool isRunning;

		public static bool openDiceIsOwner; // 是否往房主开骰子

		public static int ownerPlayerCallDiceCount;  // 开骰子的玩家叫骰子数目
		public static int ownerPlayerCallDiceNumber; // 开骰子的玩家叫骰子的大小
		/// <summary>
		/// Null until a dice array is assigned; opponentPlayerDice below behaves the same way.
		/// </summary>
		public static int[] ownerPlayerDice; // 开骰子的玩家的骰子
		public static string ownerPlayerName; // 开骰子的玩家的名字
		public static string ownerIsReady; // 是否是准备

		public static string ownerPlayerDeposit; // 开骰子的玩家的记分牌
		public static int ownerLeftTime; // 剩余时间
		public static bool ownerCanBid; // 是否可以叫骰子
		/// <summary>
		/// Bets and room score use long, so values beyond the int range fit.
		/// </summary>
		public static long ownerPoint; // 玩家赌注

		public static int opponentPlayerCallDiceCount;  // 对方叫骰子的数目
		public static int opponentPlayerCallDiceNumber; // 对方叫骰子的大小
		public static int[] opponentPlayerDice; // 对方的骰子
		public static string opponentPlayerName; // 对方玩家的名字
		public static string opponentIsReady; // 是否是准备
		public static bool opponentIsJoin; // 是否是准备

		public static string opponentPlayerDeposit; // 对方玩家的积分
		public static int opponentLeftTime;
		public static bool opponentCanBid; // 是否可以叫骰子
		public static long opponentPoint; // 对方玩家赌注

		public static bool allIn; // 所有的玩家点击AllIn
		public static bool firstHandTag; // 先手标志
	}

	/// <summary>
	/// Club state; the two LitJson JsonData fields hold parsed JSON trees and are null until
	/// assigned.
	/// </summary>
	public struct ClubClass
	{
		public static string str_ClubMsgRet ;		//返回的信息
		/// <summary>
		/// Starts true, so the first club request can be told apart from later ones until code
		/// clears it.
		/// </summary>
		public static bool isFirstSendClubMsg = true;		//是第一次发请求俱乐部信息
		public static string CreatClubCost ;		// 创建俱乐部消耗积分
		public static string CreatClubLevel ;		// 创建俱乐部玩家等级
		public static string MyPosition ;		// 玩家的身份
		public static string ClubID ;		// 俱乐部ID
		public static string ClubDole ;		// 俱乐部分给玩家的分数
		public static string DolelLimit ;		// 发分范围
		public static  LitJson.JsonData  Json_PositionDefine ;		// 职称定义
		public static  LitJson.JsonData  Json_PositionInfo ;		// 全部的俱乐部职位信息
		public static int int_VerifyType ;		// 玩家捐分俱乐部审核方式
		public static int int_VerifyTypeBackup ;		// 玩家捐分俱乐部审核方式备份
		public static int int_ReceiveType ;		// 领取俱乐部积分方式
		public static string str_ReceiveTimes ;		// 领取俱乐部积分次数
		public static int int_applyNum ;		// 申请领取俱乐部分数的申请
		public static string str_MemberSettingID ;		// 成员设置ID
		public static string str_PositionSettingID ;		// 职称设置ID
		public static string str_PositionID ;		// 职称ID
	}

	/// <summary>
	/// Bank and wallet balances are 64-bit longs; bLock defaults to false.
	/// </summary>
	public struct Bank
	{
		public static long BankPoints;
		public static long WalletPoints;
		public static bool bLock;
		public static string BankCode;
	}

	/// <summary>
	/// Mostly static state for the five-card round, but Go_Time, Label_Time and Sprite_Time are
	/// instance fields, present only in a held FiveClass value.
	/// </summary>
	public struct FiveClass
	{
		public static string [] str_Count_Group	;
		public static string str_BetCount ;		
		public static string str_BetID ;		//初始化注数的注号
		
		public static int int_PokerID ;
		public static string [] str_LotteryRecord_Group ;		//开奖记录
		public static string [] str_LotteryRecordNum_Group ;
		public static string [] str_BetTime_Group ;
		public static string [] str_Inning_Group ;
		public static string [] str_BetCount_Group;
		public static string str_MyCount ;		//我的注数
		public static int int_AddMyCount ;		//我的总活力积分(注数)
		public GameObject Go_Time ;		// 下注读条
		public UILabel Label_Time ;		
		public UISprite Sprite_Time ;		
		public static string str_LotteryNum ;		//5F开奖数字
		public static string str_LotteryPocker_Color ;		//5F开奖扑克牌花色码
		public static bool isFirstInitSet	;		//用以判断是不是第一次设置获奖记录
		public static string str_WinCount;		//用以判断是否可以领取奖励
		public static string str_QuitMsg;		//用以判断是否退出5F
		public static string str_SystemMaintenance;		//用以判断5F是否关闭
		public static string str_dataObj ;		//json数据
		public static string str_LoudSpeaker;		//跑马灯
		public static string str_LoudSpeaker_Color ;		//跑马灯颜色
		public static string str_LoudSpeaker_type ;		//跑马灯类型
		public static string str_LoudSpeaker_VIPorNO;		//VIP标识
		public static int int_LoudSpeaker_x ;		//消息位置
		public static float f_LoudSpeakerTime ;		//跑马灯时间
	}

	/// <summary>
	/// Each panel GameObject is paired with an isCreat flag. The two are separate fields, so a
	/// panel Unity has destroyed compares equal to null while its flag can still read true unless
	/// code clears it.
	/// </summary>
	public struct GlobalPanel
	{
		public static GameObject Go_GlobalPanel;		//显示个人信息以及积分操作框
		public static bool isCreatGlobalPanel;
		public static GameObject Go_PropsPanel;		//显示购买道具
		public static bool isCreatPropsPanel;
		public static GameObject Go_PayChoicePanel;		//支付方式选择
		public static bool isCreatPayChoicePanel;
		public static GameObject Go_QuitPanel;		//退出游戏确认框
		public static bool isCreatQuitPanel;
		public static GameObject Go_AnonymousPanel;		//匿名登录提示框
		public static bool isCreatAnonymousPanel;
		public static GameObject Go_BuyTipsPanel;		//防误触确认框
		public static bool isCreatBuyTipsPanel;
		public static GameObject Go_MyAnySDK;		//AnySDK
		public static bool isCreatMyAnySDK;		
	}

	/// <summary>
	/// Instance fields for one login screen's state plus two static input options that persist
	/// across screens.
	/// </summary>
	public struct LoginClass
	{
		public bool isshowTip;
		public bool isfirstLogin;
		public float f_publicTime;
		public string str_errorCause;
		public string str_register_ReturnMessage;
		public static bool isclearEdit;	//是否清空输入框
		public static bool isrememberAccount;	//是否记忆账号
	}

	/// <summary>
	/// Sound clips shared across scenes; each is null until assigned.
	/// </summary>
	public struct MusicInfo
	{
		public static AudioClip Go_Radio_Down		; 
		public static AudioClip Go_Radio_Bomb		;
		public static AudioClip Go_Radio_GemSpreadOut; 
		public static AudioClip Go_Radio_DragonBallTo; 
	}

	/// <summary>
	/// Payment amounts as doubles, plus the last payment message.
	/// </summary>
	public struct PayInfo
	{
		public static double double_PayMoney;
		public static double double_PayScore;
		public static string str_Pay_errorCause;  //支付返回信息
	}

	/// <summary>
	/// Ranking state. The per-player arrays (rank, user ID, nickname, count, value) are independent
	/// fields, so nothing here keeps their lengths equal; index-based reads should check each one.
	/// </summary>
	public struct Ranklist
	{
		public static string [] str_CFPH_Info_Group		;
		public static string [] str_JRXYX_Info_Group	;
		public static string [] str_ZRXYX_Info_Group	;
		public static string [] str_DJXYX_Info_Group	;
		public static string [] str_RanklistInfo_Group	;
		public static string [][] str_RanklistData;
		public static string str_Ranklist_Type;
		public static string [] str_MyRanklistInfo;
		public static string str_Ranklist_MyRanklist	;	//我的名次
		public static string str_Ranklist_MyLessCount	;	//我与下名玩家的差距
		public static string str_Ranklist_MyCP		;		//我的争霸值
		public static bool isCreatRanklistInfo;	//是否显示了排行榜详细信息
		public static bool isReceive;	//是否可以领取奖励
		public static string str_ReceiveType;	//排行榜类型
		public static string [] str_Ranklist;
		public static string [] str_UserID;
		public static string [] str_NickName;
		public static string [] str_UserCount;
		public static string [] str_UserCP;
		public static string [] str_LikeOrUnLike_Group;
		public static string [] str_MyLikeOrUnLikeID;
		public static int int_MyLikeOrUnLikeTime;
	}

	/// <summary>
	/// Mostly instance fields for one treasure search, including a jagged three-level string array
	/// whose levels must each be allocated before use; str_dragonOption and str_colliderName are
	/// static.
	/// </summary>
	public struct SearchClass
	{
		public GameObject Go_fireBall	;
		public GameObject Go_Cube0		;
		public GameObject Go_Cube1		;
		public GameObject Go_Cube2		;
		public GameObject Go_Cube3		;
		public GameObject Go_Cube4		;
		public GameObject Go_longzhu	;
		public GameObject Go_Jewel_Objs	;
		public static string [] str_dragonOption;		//藏宝图绘制路径素材
		public static string str_colliderName;
		public string [][][] str_available;
		public string [] str_path;
		public string str_errorCause;
		public bool isshowTip;
		public bool issearchBegin;
		public bool isbeginListen;
		public int int_targetPos;
		public int int_counter;
		public float f_publicTime ;
	}

	/// <summary>
	/// Challenge and arena state; the loudspeaker fields repeat GameClass's as separate instance
	/// storage.
	/// </summary>
	public  struct StoneClass
	{
		public bool isLoudSpeaker;
		public string str_LoudSpeaker;
		public int int_LoudSpeakerTime;
		public int int_LoudSpeaker_x;
		public float f_LoudSpeakerTime;
		public string str_LoudSpeaker_Color;
		public string str_LoudSpeaker_type;
		public string str_LoudSpeaker_VIPorNO;
		public bool isshowTip;
		public bool issetCurrentTotalScore;
		public bool isshowArenaList;	//是否加载完整的排位列表
		/// <summary>
		/// Held as an int, while the score fields in UserInfo are strings, so moving a value
		/// between them needs a conversion.
		/// </summary>
		public static int int_currentTotalScore;
		public static string str_betResult;//英雄挑战结果文本
		public float f_publicTime ;
		public string str_errorCause;
		public static string str_ArenaGesture;		//英雄挑战的猜拳结果
		public static string str_ChallengeGesture;		//玩家的猜拳结果
		public static string str_betScore;		//一次英雄挑战的分数
		public static string str_Fee;		//一次英雄挑战的手续费
		public static int int_GestureChoice;		//英雄挑战猜拳的选择
		public static bool ischangePanel ;		//转换到另一面板，则不turnToRest。GameScene面板
		public static int int_panelID ;		//当前显示的面板标志
		public static int int_currentPage;		//当前显示的页号
		public static int int_listindex ;		//1V1的玩家列表数组第一个下标
		public static int int_totalPage;		//拥有的宝石的裂痕数所对应的队伍总页数
		public static string str_loginID;		//用户名输入框的密码
		public static string str_loginPW;		//用户密码输入框的密码
		public bool isLoginArenaWrong;			//是否显示不能参加1v1的面板
		public static string [][] str_listData;
		public static string [][] str_listData2;
		public static string [] str_MyArenaData;
	}

	/// <summary>
	/// Task, VIP, activity and bulletin data, all static. The activity and bulletin fields are
	/// parallel arrays with no enforced common length.
	/// </summary>
	public struct TaskClass
	{
		public static bool isUpdateTaskInfo	;
		public static string str_TaskType;
		public static string str_TaskMssage;
		public static string str_ReceiveTimes	;
		public static string str_ReceiveConditions;
		public static string str_ReceiveScore;
		public static string [] str_VIPInfo_Group;
		public static string [] str_VIPPrice;
		public static string [] str_VIPType;
		public static string str_VIP_Price;
		public static string str_VIPID;
		public static string [] str_VIPID_Group;
		public static string [] str_VIPName_Group;
		public static string str_VIPStatus;		//VIP的状态
		public static string str_VIPDays;		//VIP的天数
		public static string str_VIPLevel;		//VIP的等级
		public static string [] str_ActivityInfo_Group;
		public static string [] str_Activity_ID;
		public static string [] str_Activity_Title;
		public static string [] str_Activity_StartTime;
		public static string [] str_Activity_EndTime;
		public static string [] str_Activity_Info;
		public static string [] str_Activity_isTop;
		public static string [] str_Activity_isReceive;
		public static string [] str_Activity_HasReceive;
		public static string [] str_Activity_Progress; 
		public static string [] str_Activity_IconID	;
		public static bool isCreatActivity;
		public static string [] str_BulletinInfo_Group;
		public static string [] str_Bulletin_ID;
		public static string [] str_Bulletin_Title;
		public static bool isShowBulletinInfo	;
		public static string str_InputBulletinID;
	}
}
