/*
 * Forwards game events to a native Android plugin. Most public helpers build a string payload and
 * pass it, prefixed with a numeric event ID and '#', to executePulginsEvent on the current Unity
 * activity. Payloads are either '#'-joined fields (level, item, amount, price, cash, coin, pay
 * source, account data) or a LitJson object. Pay reads the global pay-type string to choose a
 * PaySource code, QIHOO_360Web_Addiction reads user fields from GlobalClass, and QUIT_3ND forwards
 * only when the configured quit type is 1.
 */
using System;
using UnityEngine;
using LitJson;
using System.Runtime.InteropServices;

public class PluginsSDK
{
    /// <summary>
    /// 定义插件事件枚举
    /// </summary>
    public enum PluginsEvent
    {
        ///<summary>
        /// 支付宝支付
        /// </summary>
        PAY_ALIPAY = 1001,
        ///<summary>
        /// 百度支付
        /// </summary>
        PAY_BAIDUPAY = 1002,
        ///<summary>
        /// 360支付
        /// </summary>
        PAY_360PAY = 1003,
        ///<summary>
        /// 和游戏支付
        /// </summary>
        PAY_HEPAY = 1005,

        /// <summary>
        /// 友盟初始化
        /// </summary>
        UM_INITUMMSG = 2000,
        /// <summary>
        /// 友盟开始关卡
        /// </summary>
        UM_START_LEVEL = 2001,
        /// <summary>
        /// 友盟失败关卡
        /// </summary>
        UM_FAIL_LEVEL = 2002,
        /// <summary>
        /// 友盟完成关卡
        /// </summary>
        UM_FINISH_LEVEL = 2003,
        /// <summary>
        /// 友盟充值
        /// </summary>
        UM_PAY = 2004,
        /// <summary>
        /// 友盟购买道具
        /// </summary>
        UM_BUY = 2005,
        /// <summary>
        /// 友盟使用道具
        /// </summary>
        UM_USE = 2006,
        /// <summary>
        /// 友盟获得金币
        /// </summary>
        UM_BONUS = 2007,
        /// <summary>
        /// 友盟玩家信息
        /// </summary>
        UM_PLAYER_INFO = 2008,
        /// <summary>
        /// 友盟玩家等级
        /// </summary>
        UM_PLAYER_LEVEL = 2009,
        /// <summary>
        /// 友盟意见反馈
        /// </summary>
        UM_FEEDBACK = 2010,

        ///<summary>
        /// 初始化
        /// </summary>
        Init = 3000,

        ///<summary>
        /// 登录分发0
        /// </summary>
        PLATFORM_3001LOGIN = 3001,

        ///<summary>
        /// 登录分发1
        /// </summary>
        PLATFORM_3002LOGIN = 3002,

        ///<summary>
        /// 登录分发2
        /// </summary>
        PLATFORM_3003LOGIN = 3003,

        ///<summary>
        /// 360退出接口
        /// </summary>
        QIHOO_360QUIT = 4001,

        ///<summary>
        /// 360实时状态
        /// </summary>
        QIHOO_360STATUS = 4004,

        ///<summary>
        /// 查询手机网络连接
        /// </summary>
        CONNECTIONSTATUS_Android = 5001,

        ///<summary>
        /// 用户验证
        /// </summary>
        REGISTER_WEBSERVICE = 6001,

        ///<summary>
        /// 退出
        /// </summary>
        GAME_LOGOUT = 4000,

        ///<summary>
        /// 通用退出接口
        /// </summary>
        GAME_QUIT = 4002,

        ///<summary>
        /// 和游戏-更多好玩游戏接口
        /// </summary>
        HEGAME_MOREGAME = 4003,

        ///<summary>
        /// 和游戏-分享游戏接口
        /// </summary>
        HEGAME_SHAREGAME = 4004,

        ///<summary>
        /// anySDK的枚举值
        /// </summary>
        kInitSuccess = 6000,
        kInitFail = 6001,
        kLoginSuccess = 6002,
        kLoginNetworkError = 6003,
        kLoginNoNeed = 6004,
        kLoginFail = 6005,
        kLoginCancel = 6006,
        kLogoutSuccess = 6007,
        kLogoutFail = 6008,

        // 特殊行为的回调枚举
        // 进入平台中心界面
        kPlatformEnter = 6009,
        // 退出平台中心界面
        kPlatformBack = 6010,
        // 暂停进入游戏暂停界面
        kPausePage = 6011,
        // 退出游戏退出界面
        kExitPage = 6012,
        // 防沉迷查询回调
        kAntiAddictionQuery = 6013,
        // 实名注册回调
        kRealNameRegister = 6014,
        // 账号切换回调
        kAccountSwitchSuccess = 6015,
        kAccountSwitchFail = 6016,
        // 打开Shop界面调用
        kOpenShop = 6017,


        ///<summary>
        /// 复制内容到android系统剪切板。
        /// </summary>
        COPYTEXT = 8001,

        ///<summary>
        /// 获取android系统剪切板内容。
        /// </summary>
        GETTEXT = 8002

    }

    /// <summary>
    /// Numeric codes sent as the third field of the UM_PAY payload; 未知渠道 (113) is the fallback when
    /// Pay finds no matching pay type.
    /// </summary>
    public enum PaySource
    {
        AppStore = 1,
        支付宝 = 2,
        网银 = 3,
        财付通 = 4,
        移动 = 5,
        联通 = 6,
        电信 = 7,
        Paypal = 8,
        百度 = 9,
        奇虎360 = 10,
        和游戏 = 11,
        爱游戏 = 12,
        手心360 = 13,
        爱贝 = 14,
        米大师 = 15,
        未知渠道 = 113,
        AnySDK = 200
    }

    [DllImport("__Internal")]
    private extern static void Pay(string _str_order);

    [DllImport("__Internal")]
    extern static private void executePulginsEvent(string parameters);

    /// <summary>
    /// 执行平台的方法
    /// </summary>
    /// <param name="eventID">调用的事件ID</param>
    /// <param name="param">json格式参数，按照js脚本进行解析</param>
    public static void ExecutePluginsEvent(PluginsEvent eventID, string param)
    {
        Debug.Log("### Unity param:" + ((int)eventID).ToString() + "#" + param);
        // Each call looks up UnityPlayer.currentActivity afresh through JNI, so this path works
        // only where that Android class exists.
        AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
        if (((int)eventID).ToString() == ((int)PluginsEvent.PAY_ALIPAY).ToString())
        {
            param = param.Replace("%40", "@");
        }
        // The string sent is '<id>#<param>', e.g. UM_START_LEVEL with '5' sends '2001#5'; param
        // may itself hold further '#' separators.
        obj.Call("executePulginsEvent", ((int)eventID).ToString() + "#" + param);
    }
    /// <summary>
    /// Int overload lets callers send IDs that have no PluginsEvent member, such as the 7000-based
    /// codes from MyAnySDK_UserActionResultCode; unlike the public overload it skips the Alipay
    /// '%40' rewrite.
    /// </summary>
    private static void ExecutePluginsEvent(int eventID, string param)
    {
        AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("### Unity param:" + eventID.ToString() + "#" + param);
        obj.Call("executePulginsEvent", eventID.ToString() + "#" + param);
    }

    //支付数据上报
    public static void SendPayInfo(PluginsEvent pluginsEvent, string _str_PayInfo)
    {
        Debug.Log("SendPayInfo");
        // Null or empty pay info is dropped, so nothing reaches the native side in that case.
        if (!string.IsNullOrEmpty(_str_PayInfo))
        {
            ExecutePluginsEvent(pluginsEvent, _str_PayInfo);
        }
    }


    /// <summary>
    /// 友盟初始化
    /// </summary>
    /// <param name="Appkey"></param>
    /// <param name="Channel"></param>
    public static void UmengInitInfo(string Appkey, string Channel)
    {
        // Builds a LitJson object with Appkey and Channel keys and sends its ToString text under
        // UM_INITUMMSG (2000).
        JsonData jsonData = new JsonData();
        jsonData["Appkey"] = Appkey;
        jsonData["Channel"] = Channel;
        ExecutePluginsEvent(PluginsEvent.UM_INITUMMSG, jsonData.ToString());
    }


    public static void UmengAppKeyAndChannelId(string _ID, string _platformName)
    {
    }


    /// <summary>
    /// 进入一关卡
    /// </summary>
    /// <param name="_level"></param>
    public static void StartLevel(string _level)
    {
        // The level string is forwarded as-is; StartLevel, FinishLevel and FailLevel differ only
        // in their event IDs (2001, 2003, 2002).
        ExecutePluginsEvent(PluginsEvent.UM_START_LEVEL, _level);
    }

    /// <summary>
    /// 完成一关卡
    /// </summary>
    /// <param name="_level"></param>
    public static void FinishLevel(string _level)
    {
        ExecutePluginsEvent(PluginsEvent.UM_FINISH_LEVEL, _level);
    }

    /// <summary>
    /// 失败一关卡
    /// </summary>
    /// <param name="_level"></param>
    public static void FailLevel(string _level)
    {
        ExecutePluginsEvent(PluginsEvent.UM_FAIL_LEVEL, _level);
    }


    /// <summary>
    /// 友盟玩家使用道具事件上报
    /// </summary>
    /// <param name="_item"></param>
    /// <param name="_amount"></param>
    /// <param name="_price"></param>
    public static void Use(string _item, int _amount, double _price)
    {
        // Fields are joined with '#' using default ToString, so Use("potion", 3, 1.5) sends
        // '2006#potion#3#1.5'; the double's text follows the current culture, and an item name
        // containing '#' adds an extra field.
        string transferParameter = _item + "#" + _amount + "#" + _price;
        ExecutePluginsEvent(PluginsEvent.UM_USE, transferParameter);
    }


    /// <summary>
    /// 玩家充值接口
    /// </summary>
    /// <param name="_cash"></param>
    /// <param name="_coin"></param>
    public static void Pay(double _cash, double _coin)
    {
        // Starts at 113 so a pay type with no case below, such as '5', '6', '8' or null, still
        // sends a source code.
        PaySource source = PaySource.未知渠道;

        // The global pay-type codes differ from PaySource codes: '2' maps to 百度 (9), '4' to
        // AppStore (1), '200' to AnySDK (200).
        switch (GlobalClass.GameClass.str_ScoreIDType)
        {
            case "1":
                source = PaySource.支付宝;
                break;

            case "2":
                source = PaySource.百度;
                break;

            case "3":
                source = PaySource.奇虎360;
                break;

            case "4":
                source = PaySource.AppStore;
                break;

            case "7":  //和游戏
                source = PaySource.和游戏;
                break;

            case "9":  //爱游戏
                source = PaySource.爱游戏;
                break;

            case "10":   //联通
                source = PaySource.联通;
                break;

            case "11":  //爱贝
                source = PaySource.爱贝;
                break;

            case "12":
                source = PaySource.手心360;
                break;

            case "13":  //米大师
                source = PaySource.米大师;
                break;

            case "200":  //anysdk
                source = PaySource.AnySDK;
                break;
        }

        // Example: Pay(10, 100) with pay type '1' sends '2004#10#100#2', the source cast to its
        // int value.
        string transferPrarameter = _cash + "#" + _coin + "#" + (int)source;

        ExecutePluginsEvent(PluginsEvent.UM_PAY, transferPrarameter);
    }


    /// <summary>
    /// 玩家购买道具接口
    /// </summary>
    /// <param name="_item"></param>
    /// <param name="_amount"></param>
    /// <param name="_price"></param>
    public static void Buy(string _item, int _amount, double _price)
    {
        // Same '#'-joined item#amount#price layout as Use, sent under UM_BUY (2005).
        string transferParameter = _item + "#" + _amount + "#" + _price;
        ExecutePluginsEvent(PluginsEvent.UM_BUY, transferParameter);
    }




    public static void SendMsgGetiOSUUID()
    {
        // Bypasses the plugin bridge: Unity's device identifier is passed straight to
        // GetiOSUUIDCallback through SendMessage on the tips panel object.
        AnonymousTipsPanel.AnonymousUI.AnonymousTipsPanel.SendMessage("GetiOSUUIDCallback", SystemInfo.deviceUniqueIdentifier);
    }

    /// <summary>
    /// 友盟开发人员意见反馈
    /// </summary>
    public static void Feedback()
    {
        Debug.Log("### UM_Feedback...");
        // The payload is the fixed text 'Feedback', sent under 2010.
        ExecutePluginsEvent(PluginsEvent.UM_FEEDBACK, "Feedback");
    }

    /// <summary>
    /// 登录扩展功能
    /// </summary>
    /// <param name="loginEvent"></param>
    public static void PlatformLogin(PluginsEvent loginEvent)
    {
        Debug.Log("### [Unity] LoginByAnySDKClick " + loginEvent);
        // The caller chooses the login event, such as one of the PLATFORM_300xLOGIN values; with
        // an empty payload the native call receives e.g. '3001#'.
        ExecutePluginsEvent(loginEvent, string.Empty);
    }


    /// <summary>
    /// 通用退出接口
    /// </summary>
    public static void QUIT_3ND()
    {
        // Any quit type other than 1 makes this method do nothing.
        if (GlobalClass.GameInfoForConfig.QuitGameType == 1)
        {
            ExecutePluginsEvent(PluginsEvent.GAME_QUIT, string.Empty);
        }
    }


    /// <summary>
    /// 360在线更新客户端状态
    /// </summary>
    public static void QIHOO_360Web_Addiction()
    {
        // Sends account ID, access token and client online time as three '#'-separated fields
        // after ID 4004.
        ExecutePluginsEvent(PluginsEvent.QIHOO_360STATUS, GlobalClass.UserInfo.str_360AccountID + "#"
                                                          + GlobalClass.UserInfo.str_360_access_token + "#"
                                                          + GlobalClass.UserInfo.str_360OnLineTime_Client);
    }


    /// <summary>
    /// 判断手机当前网络连接状态
    /// </summary>
    public static void ISCONNECTIONBYANDROID()
    {
        // Sends '5001#' with no payload.
        ExecutePluginsEvent(PluginsEvent.CONNECTIONSTATUS_Android, string.Empty);
    }


    /// <summary>
    /// 添加消息传递函数，传递UserActionResultCode值
    /// </summary>
    /// <param name="parm"></param>
    public static void MyAnySDK_UserActionResultCode(int parm)
    {
        // Shifts AnySDK result codes into the 7000 range, so code 2 becomes 7002 and is sent as
        // '7002#AnySDK' through the int overload, since these IDs have no enum member.
        int eventID = parm + 7000;
        Debug.Log("###___parm:" + parm + "___str:" + eventID);
        ExecutePluginsEvent(eventID, "AnySDK");
    }

}
