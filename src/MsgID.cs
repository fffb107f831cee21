/*
 * Defines the integer message ids exchanged with the game server, grouped into nested structs by
 * feature area, with each struct holding only constants. ServerMsg.OnExtensionResponse switches on
 * a message's MainID against these values, and outgoing requests pass them to
 * JsonEvent.SendJsonMsg, so each value here must match the one the server uses. The numbers within
 * one struct are not a single range: WXHH mixes 175 with 2xx values and USER mixes 90s with
 * 10000s, so an id's struct cannot be told from its size.
 */
using UnityEngine;

/// <summary>
/// The nested structs act only as namespaces, and their const fields are reached as
/// MsgID.USER.LOGIN and so on.
/// </summary>
public class MsgID
{
	public struct WXHH{//开心五子棋
		public const int BEGIN_WXHH = 201;	//开心五子进入游戏
		public const int NET_DELAY = 175;	//获取大厅网络延迟
		public const int GET_CONFIG = 202;	//获取比分，胜负，游戏编号
		public const int BET_POKER = 203;	//下注
		public const int EXIT_ROOM = 207;	//离开房间
		public const int GET_TOPLIST = 208;	//获取游戏排行榜
		public const int TOP_AWARD = 209;	//领取充值排行榜奖励
	}
	public struct STONE{	//擂堂石头
		public const int BEGIN_STONE = 301;		//进入擂台赛
		public const int EXIT_ARENA = 302;		//退出擂台赛
		public const int APPLY_ARENA = 306; 	//申请上擂台
		public const int LOGIN_ARENA = 307; 	//进入我的擂台
		public const int CHALLENGE_ARENA = 308; //挑战擂主
		public const int CHECK_ARENAINFO = 309; //查看擂台
		public const int CHECK_MYARENA = 310;   //查看我的擂台
	}
	public struct BSFB{//百胜飞必
		public const int BEGIN_BSFB = 100; //进入百胜飞必
		public const int BET = 102;  //下注
		public const int SEARCH_BEGIN = 103; //房间是否有效
		public const int SAVEGAME_EXIT = 104; //结算后退出
		public const int EXIT_BSFB = 108;  //离开房间
		public const int GIVE_UP_EXIT = 114;  //放弃加倍退出
		public const int GIVE_UP_EXIT_BYUSER = 116;  //不足100倍退出
		public const int RECEIVE_MONEY = 127;	//领取低保
		public const int TOP_MSG = 170; //播送排行图标
		public const int LIKE_UNLIKE = 171; //赞/踩
		public const int AWARD_LUCKYSTAR = 172; //领取幸运明星奖励
		public const int CHECK_LIKE_UNLIKEINFO = 173; //查询赞/踩信息
		public const int NEWBIE_SKIP = 180; //跳过新手模式
		public const int VEDIO_ITEMS = 182; //新手视频加载
		public const int GET_VEDIOCODE = 183; //新手视频分享获取验证码
		public const int UPLOAD_VEDIOCODE = 184; //新手视频分享验证码提交验证
		public const int UPLOAD_VEDIOCOMMENTS = 185; //新手视频分享提交评论
		public const int PUBLICVEDIOCOMMENTS = 187;//公共视频分享
		public const int NEWBIE_102MSG = 188; //新手模式102全押
		public const int PAYSUCCESS_189MSG = 189; //充值成功提示
	}
	public struct Bank{	//银行
		public const int EnterBank = 2001; //进入银行
		public const int ModifyPassWord = 2002; //修改银行密码
		public const int Deposit = 2003; //查询更新银行存款
		public const int DrawMoney = 2004; //银行取钱
	}
	public struct CLUB{
		public const int CLUBMSG = 1001; //判断是否已经加入俱乐部
		public const int CREAT_CLUB = 1002; //创建俱乐部
		public const int SEARCH_CLUB = 1003; //搜索俱乐部
		public const int JOIN_CLUB = 1004; //加入俱乐部
		public const int UPGRADE_INFO_CLUB = 1005; //升级俱乐部详情
		public const int UPGRADE_SURE_CLUB = 1006; //升级俱乐部
		public const int CLUBTASKLIST_INOF = 1007; //查询俱乐部任务列表
		public const int SIGNOUT_CLUB = 1008; //退出俱乐部
		public const int APPLICANTION_CLUB = 1009; //俱乐部申请
		public const int VERIFYTYPE_CLUB = 1010;  //设置俱乐部认证方式
		public const int CONTRIBUTION_DOLE = 1011;  //俱乐部贡献
		public const int RECEIVE_DOLE = 1012;  //俱乐部领取低保
		public const int POSITIONSETTING_CLUB = 1013; //俱乐部职位设置
		public const int SIGNOUT_CLUB_MEMBER = 1014; //退出俱乐部成员
		public const int MEMBER_APPLY_CLUB = 1015; //俱乐部成员申请
	}
	public struct HALL{	//游戏大厅
		public const int SIGNIN_RECEIVE = 122; //领取签到奖励
		public const int GET_VIPINFO = 160;		//获取VIP信息
		public const int LEVEL_LIMITS = 174;		//等级封号
		public const int GET_ACTIVITY_LIST = 176;		//获取活动列表
		public const int ACTIVITY_AWARD = 177;		//领取活动奖励
		public const int GET_BULLETIN_LIST = 178;		//获取公告列表
		public const int BULLETIN_DETAL = 179;		//公告详情
		public const int REQUEST_MALLPROPS_LIST = 150;		//请求道具列表
		public const int SEND_BINDING_PHONENUMBER = 191;		//发送绑定手机号码
		public const int SEND_BINDING_CODE = 192;		//发送绑定手机验证码
		public const int SEND_UNBINDING__PHONENUMBER = 193;		//手机解绑定
		public const int SEND_UNBINDING_CODE = 194;		//手机解绑定验证码
	}
	/// <summary>
	/// ServerMsg routes LOGIN, GET_INITDATA, GET_ROOL_NAME, SEND_NAME, ANOTHER_LOCATION_LOGIN and
	/// SERVER_LOGINSUCCESS to its handlers. Any value used in that switch must differ from every
	/// other case label there, or the switch will not compile.
	/// </summary>
	public struct USER{	//个人中心系统
		public const int LOGIN = 90; //用户登录
		public const int GET_INITDATA = 91; //获取初始化数据
		public const int GET_ROOL_NAME = 92; //获取推荐昵称
		public const int SEND_NAME = 93; //发送昵称
		public const int UPDATE_MONEY = 113; //更新用户积分
		public const int GET_SIGN_CONFIG = 125; //获取签到数据
		public const int GET_USERSIGN_INFO = 126; //获取用户签到信息
		public const int UPDATE_USERLEVEL = 128; //获取经验信息
		public const int UPDATE_PROPS = 151; //更新状态
		public const int BUY_PROPS = 152; //购买道具
		public const int USE_PROPS = 153; //使用道具
		public const int BUY_PAY = 156; //充值服务器下发物品
		public const int CHECK_USER_VIP = 158; //检查是否更新VIP
		public const int VIPLOGIN_LOUDSPEAKER = 161; //VIP登录发送广播
		public const int USER_STATUS_BY360 = 162; //360充值状态
		public const int VISITOR_TO_PLAYER = 181; //游客转正
		public const int LOGINERROR_RETURN = 10000;  //登陆错误返回
		public const int QUIT = 10001; //退出
		public const int ANOTHER_LOCATION_LOGIN = 10002; //账号异地登录
		/// <summary>
		/// SERVER_LOGINSUCCESS starts the login sequence: its handler replies with GET_INITDATA,
		/// and the 91 reply carries the client configuration.
		/// </summary>
		public const int SERVER_LOGINSUCCESS = 10009; //服务器推送10009通知
	}
	/// <summary>
	/// Ids from 401 to 449 are named as sends and those from 450 up as responses, yet BEGIN_SEND is
	/// both sent and received. Login_90 sends it on reconnect, and ServerMsg routes an incoming 401
	/// to RelinkDiceGame.
	/// </summary>
	public struct DiceGame{
		public const int BEGIN_SEND = 401;
		public const int EXIT_SEND = 402;
		public const int CREATEROOM_SEND = 403;
		public const int MODIFYROOMSCORE_SEND = 404;
		public const int JOINPRIVATEROOM_SEND = 405;
		public const int READY_SEND = 406;
		public const int CALLDICE_SEND = 407;
		public const int OPENDICE_SEND = 408;
		public const int DEPOSIT_SEND = 409;
		/// <summary>
		/// RelinkDiceGame compares RELINK_SEND against the "code" field inside a 401 JSON body
		/// rather than against a MainID.
		/// </summary>
		public const int RELINK_SEND = 410;
		public const int GOTOHALL_SEND = 412;
		/// <summary>
		/// SYSTEMMAINTENANCE_SEND arrives as an incoming MainID, and its handler only logs the
		/// payload.
		/// </summary>
		public const int SYSTEMMAINTENANCE_SEND = 449;
		
		/// <summary>
		/// Responses pair with the sends above by name, not by a fixed offset: READY_SEND is 406
		/// while READY_RESPONSE is 451.
		/// </summary>
		public const int MODIFYROOMSCORE_RESPONSE = 450;
		public const int READY_RESPONSE = 451;
		public const int CALLDICE_RESPONSE = 452;
		public const int EXIT_RESPONSE = 453;
		public const int DEPOSIT_RESPONSE = 454;
		public const int RELINK_RESPONSE = 455;
		public const int OPENDICE_RESPONSE = 456;
		public const int JOINPRIVATEROOM_RESPONSE = 457;
		public const int DICEPOINTS_RESPONSE = 459;
		public const int ROOMCLOSE_RESPONSE = 460;
		public const int OPPONENTOFFLINE_RESPONSE = 461;
		public const int UPDATAPOINTS = 462;
	}
}
