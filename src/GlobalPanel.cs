/*
 * Keeps one global UI layer and receives the messages that native platform code sends into the
 * game. Start loads a fixed set of panel prefabs from the folder named by str_FolderName, scales
 * them to "UI Root" and keeps them and this object across scene loads. Each frame, Update handles
 * the Escape key for the quit flow, asks the current scene's controller to test a dropped socket,
 * and fires PaySuccess once an armed pay timer passes eight seconds. The public string methods
 * parse payment, login, music, account and room-number messages with LitJson and pass the results
 * into GlobalClass state, JsonEvent messages or UI panels. OnApplicationQuit uses
 * GlobalClass.GameClass.isquitAtOnce to tell a first quit request, which it cancels, from a
 * confirmed one.
 */
using System;
using system;//添加binding的namespace能识别
using System.Net.Sockets;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityObject = UnityEngine.Object;
using DiceGame;
using sz;

public class GlobalPanel : MonoBehaviour
{
	public static string str_substring;
    /// <summary>
    /// Holds every panel created in Start, so the scaling loop can reach them all; the list is
    /// static, so each Start that runs appends another set.
    /// </summary>
    public static List<GameObject> PanelList = new List<GameObject>();
    public static List<UIPlaySound> SoundVolumeList = new List<UIPlaySound>();
	/// <summary>
	/// PaySuccess and PayFailure set this outside the DiceGame scene, together with
	/// str_Pay_errorCause, so that another component shows the pay tip.
	/// </summary>
	public static bool isShowPayTip = false;
	/// <summary>
	/// Holds the text after the '|' of the last message that ApplePayError received.
	/// </summary>
	public static string str_PayiOSError;
	public static bool isPayiOS;
    public static bool isPayError;
	/// <summary>
	/// While this is true, Update adds frame time to f_PayMsgRetumeTimes and, past eight seconds,
	/// passes str_PayOrderID to PaySuccess; ApplePayError clears it.
	/// </summary>
	bool isPayMsgReturn = false;//支付如果不弹窗就自动判断为成功
	float f_PayMsgRetumeTimes = 0f;
	string str_PayOrderID;
	/// <summary>
	/// Start sets this to the live instance, which gives static code a way to reach it.
	/// </summary>
	public static GlobalPanel This;
	/// <summary>
	/// Must be set before Start runs, because it picks the subfolder under
	/// Resources/GlobalPanelPrefabs that every panel is loaded from.
	/// </summary>
	public static String str_FolderName;

    /// <summary>
    /// LoginMsg3rd stores this and LoginGame puts it into the password hash, so the LoginMsg3rd
    /// reply has to arrive first.
    /// </summary>
    private string openid = string.Empty;

	/// <summary>
	/// AndroidServiceBallCall invokes this with no null check, so it must be assigned before native
	/// code calls in.
	/// </summary>
	public static ServiceBallCall ServiceBallCallMsg;


    public delegate void ServiceBallCall(string _str);



    void Start()
    {
		This = this;
        // Keeps this object, and with it the native callback target and the Update loop, alive
        // across scene changes.
        DontDestroyOnLoad(gameObject);
        {
			//购买道具窗口
            GameObject Props = (GameObject)Resources.Load("GlobalPanelPrefabs/"+str_FolderName+"/PropsPanel");
            // Every panel is created at z = -2 with this object's rotation, and the same
            // load-instantiate-add steps repeat for each prefab below.
            GameObject creat_Props = (GameObject)UnityObject.Instantiate(Props, new Vector3(0, 0, -2), transform.rotation);
            PanelList.Add(creat_Props);
			//充值选项窗口
			GameObject payChoice = (GameObject)Resources.Load("GlobalPanelPrefabs/" + str_FolderName + "/PayChoicePanel");
			GameObject creat_payChoice = (GameObject)UnityObject.Instantiate(payChoice, new Vector3(0, 0, -2), transform.rotation);
			PanelList.Add(creat_payChoice);
            GameObject Quit = (GameObject)Resources.Load("GlobalPanelPrefabs/"+str_FolderName+"/QuitPanel");
            GameObject creat_Quit = (GameObject)UnityObject.Instantiate(Quit, new Vector3(0, 0, -2), transform.rotation);
            PanelList.Add(creat_Quit);
            GameObject BuyTips = (GameObject)Resources.Load("GlobalPanelPrefabs/"+str_FolderName+"/BuyTipsPanel");
            GameObject creat_BuyTips = (GameObject)UnityObject.Instantiate(BuyTips, new Vector3(0, 0, -2), transform.rotation);
            PanelList.Add(creat_BuyTips);
			
            GameObject Anonymous = (GameObject)Resources.Load("GlobalPanelPrefabs/"+str_FolderName+"/AnonymousPanel");
            GameObject creat_Anonymous = (GameObject)UnityObject.Instantiate(Anonymous, new Vector3(0, 0, -2), transform.rotation);
            PanelList.Add(creat_Anonymous);
			
			GameObject Tips = (GameObject)Resources.Load("GlobalPanelPrefabs/"+str_FolderName+"/TipsPanel");
            GameObject creat_Tips = (GameObject)UnityObject.Instantiate(Tips, new Vector3(0, 0, -2), transform.rotation);
            PanelList.Add(creat_Tips);
			
			GameObject ClubDole = (GameObject)Resources.Load("GlobalPanelPrefabs/"+str_FolderName+"/ClubDolePanel");
            GameObject creat_ClubDole = (GameObject)UnityObject.Instantiate(ClubDole, new Vector3(0, 0, -2), transform.rotation);
            PanelList.Add(creat_ClubDole);
			
			GameObject ReceiveClub = (GameObject)Resources.Load("GlobalPanelPrefabs/" + str_FolderName + "/ReceiveClubPanel");
            GameObject creat_ReceiveClub = (GameObject)UnityObject.Instantiate(ReceiveClub, new Vector3(0, 0, -2), transform.rotation);
            PanelList.Add(creat_ReceiveClub);
			
			//提示
			GameObject ClubTips = (GameObject)Resources.Load("GlobalPanelPrefabs/" + str_FolderName + "/ClubTipsPanel");
			GameObject creat_ClubTips = (GameObject)UnityObject.Instantiate(ClubTips, new Vector3(0, 0, -2), transform.rotation);
			PanelList.Add(creat_ClubTips);
			
            // The scene that runs Start must contain an object named "UI Root", because the loop
            // reads its scale.
            GameObject UIRoot = GameObject.Find("UI Root");
			
            foreach (GameObject pan in PanelList)
            {
                //自动适配分辨率
                pan.transform.localScale = UIRoot.transform.localScale;
                // The panels are separate root objects, so each one needs its own
                // DontDestroyOnLoad to outlive scene loads.
                DontDestroyOnLoad(pan);
            }

        }

		// Runs only after every panel exists, so plugin code that answers the Init event can
		// already find them.
		PluginsSDK.ExecutePluginsEvent (PluginsSDK.PluginsEvent.Init, string.Empty);
    }
    /// <summary>
    /// Retry counter for HeGameLoginMsg: LoginHeGame resets it to 0 and it stops at 5.
    /// </summary>
    byte LoginNum = new byte();
    void Update()
    {
        if (isPayMsgReturn)
        {
			f_PayMsgRetumeTimes += Time.deltaTime;
			if (f_PayMsgRetumeTimes > 8)
			{
                // The timer is not reset here, so PaySuccess repeats on each later frame while
                // isPayMsgReturn stays true.
                PaySuccess(str_PayOrderID);
			}
        }
        
        // If the quit panel is hidden, Escape leaves the dice game by sending an event, hands exit
        // to the SDKs when QuitGameType is 1, or opens the quit panel; if the panel is showing,
        // Escape closes it.
        if (!QuitPanel.QuitUI.Go_QuitPanel.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
			if (Application.loadedLevelName == "DiceGame")
			{
				Singleton<EventMgr>.Instance.SendEvent(EventID.QuitDiceGame, null);
			}
			else
			{
				if (GlobalClass.GameInfoForConfig.QuitGameType == 1)
				{
					MyAnySDK.AnySDK_exit();
					PluginsSDK.QUIT_3ND();
				}
				else
				{
	                //打开退出界面
	                QuitPanel.OpenQuitPanel();
				}
			}
        }
        else if (QuitPanel.QuitUI.Go_QuitPanel.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            QuitPanel.OnBtn_CloseQuitClick(gameObject);
        }
				// Checked on every frame while a socket object exists and is not connected, so
				// TestConnection on that scene's controller keeps being called until it
				// reconnects; the login and dice scenes do nothing.
				if (SocketWork.PySocket != null) {
						if (!SocketWork.PySocket.IsConnect ()) {
								switch (Application.loadedLevelName) {
						case "1_Login":
								break;
						case "2_Hall":
								HallPanelController_Phone.hallpanelcontroller.TestConnection ();
								break;
						case "3_BSFB":
								GamePanelController_Phone.gamepanelcontroller.TestConnection ();
								break;
						case "4_LZTB":
								SearchPanelController_Phone.searchpanelcontroller.TestConnection ();
								break;
						case "5_Stone":
								StoneController_Phone.stonecontroller.TestConnection ();
								break;
						case "6_WXHH":
								FivePanelController_Phone.fivepanelcontroller.TestConnection ();
								break;
						case "DiceGame":
								break;
						}
				}
		}	
	}

    //坑爹的AnySDK
    public static void AnySDKPayMsg(string str)
    {
        Debug.Log("AnySDK 订单号str：" + str);
        // Expects JSON with Code, Message and a Value object holding ProID, OrderNo, ProName,
        // UserId and OrderMoney; only Code "200" starts the product payment.
        JsonData vData = JsonMapper.ToObject(str);

        string ret = vData["Code"].ToString();
        if (ret == "200")
        {
            JsonData vals = vData["Value"];
            string cpproductid = vals["ProID"].ToString();
            string cporderno = vals["OrderNo"].ToString();
            string cpproductname = vals["ProName"].ToString();
            string userid = vals["UserId"].ToString();
            string ordermoney = vals["OrderMoney"].ToString();

            MyAnySDK.payForProduct(cpproductid, cpproductname, ordermoney, cporderno);
        }
        else
        {
            string msg = vData["Message"].ToString();
            Debug.Log("AnySDK 订单号_Message：" + msg);
        }
    }

    public void AndroidServiceBallCall(string _str)
    {
        ServiceBallCallMsg(_str);
    }

	public void PayOver(string _str_message)
	{
		// Empty input is ignored; any other text must parse as JSON with a numeric Code.
		if (_str_message == string.Empty)
		{
			return;
		}
		JsonData vData = JsonMapper.ToObject(_str_message.ToString());
		Debug.Log(vData["Code"].ToString());
		// Code is read through ToJson and int.Parse, so a number 200 passes; the "1," prefix makes
		// vMsg[0] in PaySuccess read "1", e.g. {"Code":200} becomes "1,{"Code":200}" and the pay
		// money becomes 1.
		if (int.Parse(vData["Code"].ToJson())  == 200)
		{
			PaySuccess("1," + _str_message);
		}
		else
		{
			// The failure path reads a lowercase "message" key, unlike the "Code" key read above.
			string str = vData["message"].ToString();
			PayFailure(str);
		}
	}

	public void PaySuccess(string _str_message)
	{
		debug.Log("支付成功PaySuccess____str_message——————"+_str_message);
		// Keeps the message so the Update timer can resend it.
		str_PayOrderID = _str_message;
		// Splits on commas and drops empty parts; the message needs at least two non-empty parts,
		// or reading vMsg[1] throws.
		string[] vMsg = _str_message.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		GlobalClass.PayInfo.double_PayScore=System.Convert.ToDouble(GlobalClass.GameClass.str_ScoreIDprices);
		debug.Log(vMsg[0]);
		debug.Log(vMsg[1]);
		debug.Log("PaySuccess__"+GlobalClass.PayInfo.str_Pay_errorCause);
		{
			// The first comma-separated part is read as the paid amount, so it must be numeric.
			GlobalClass.PayInfo.double_PayMoney = System.Convert.ToDouble(vMsg[0]);
			// Reports the payment, then asks the server to refresh the balance and the VIP state.
			JsonEvent.SendJsonMsg(MsgID.BSFB.PAYSUCCESS_189MSG);
			JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
			JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);
			//大厅显示充值使用不同的方法
			if (Application.loadedLevelName == "DiceGame")
			{
				PayController.PayError("订单支付成功！");
			}
			else
			{
	            GlobalClass.PayInfo.str_Pay_errorCause="9000";
	            isShowPayTip = true;
			}
		}
    }
		public void ApplePayError(string str)
		{
			isPayMsgReturn = false;//IOS支付从有支付结果就会返回必然也有UnityPayError函数
			Debug.Log("STR__"+str);

			// Expects "status|text"; e.g. "0|done" splits into ["0","done"], so "done" is stored
			// and balance and VIP are refreshed. The part after the bar must be non-empty, because
			// RemoveEmptyEntries would leave no strs[1].
			if(str!=null&&str.Contains("|"))
			{
				string[] strs=str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				GlobalPanel.str_PayiOSError=strs[1];

			// Of all status codes, only 0 and 4 trigger the balance and VIP refresh.
			if(strs[0]=="0"||strs[0]=="4")
			{
				JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
				JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);
			}
				GlobalPanel.isPayiOS=true;
			}
		}


	public void PayFailure(string error_code)
	{
		debug.Log("支付失败PayFailure___error_code——————"+error_code);  
		if (Application.loadedLevelName == "DiceGame")
		{
			PayController.PayError("订单支付失败！");
		}
		else
		{
			// Cause "4000" marks failure for the same tip that PaySuccess raises with "9000".
			GlobalClass.PayInfo.str_Pay_errorCause="4000";
			isShowPayTip = true;
		}
	}
    public void MusicEnabled(string isOpen)
    {
        debug.Log("音乐开关:   "+isOpen);
				// "1" gives "True"; "0" or any other value gives "False", and the one value is
				// written to both the music and the sound preferences.
				string isopen="False";
        if(isOpen=="1")
        {

					isopen="True";
        }
        else if(isOpen=="0")
        {

					isopen="False";
        }
		PlayerPrefs.SetString("Toggle_Music",isopen);
		
		PlayerPrefs.SetString("Toggle_Sound",isopen);
		
		// After the preferences are stored, the background track is set to BG or None from
		// MusicSwitch.GetPlayMusic, and sound from GetPlaySound.
		if (MusicSwitch.GetPlayMusic())
		{
			MusicSwitch.musicSwitch(MusicSwitch.playMusicName.BG);
		}
		else
		{
			MusicSwitch.musicSwitch(MusicSwitch.playMusicName.None);
		}
		MusicSwitch.soundSwitch(MusicSwitch.GetPlaySound());
    }
	public void QIHOO_360QUIT()
	{
		// Setting the flag first makes OnApplicationQuit take its final branch and really exit
		// instead of cancelling.
		GlobalClass.GameClass.isquitAtOnce = true; 
		Application.Quit();
	}
	public void LOGOUT_GAME()
	{
        HallPanelController_Phone.hallpanelcontroller.LogoutGame();
	}
    public void BaiduChangeAccount(string _account)
    {
        // The account text is ignored; this only reuses the change-account path.
        OnBtn_ChangeAccountClick(gameObject);
    }

    void OnBtn_ChangeAccountClick(GameObject go)
    {
        debug.Log("切换账号");
		// Sets the flag for the login scene before it is loaded.
		GlobalClass.LoginClass.isclearEdit = true;
        Application.LoadLevel("1_Login");
    }

    #region 第三方platform

    /// <summary>
    /// 恒游登陆信息
    /// </summary>
    /// <param name="str"></param>
    public void LoginHeGame(string str)
    {
        Debug.LogError("LoginHeGame");
        // An empty string counts as success: the retry count is reset and the login result is
        // requested; any other text shows an account login error.
        if (str == string.Empty)
        {
            LoginNum = 0;
            WaiteForLogin();
        }
        else
        {
            Debug.LogError("处理错误 退出游戏");
            UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive(true);
            UpdatePanel.UpdateUI.Go_UpdatePanel.transform.Find("Label_Update").GetComponent<UILabel>().text = "账号登录错误";
        }
    }
    /// <summary>
    /// 解析恒游登陆结果
    /// </summary>
    /// <param name="_str"></param>
    public void HeGameLoginMsg(string _str)
    {
        Debug.Log("HeGameLoginMsg__==" + _str);
        GlobalClass.UserInfo.str_GameLoginMsg = _str;
        try
        {
            JsonData ret = JsonMapper.ToObject(_str);
            string code = ret["Code"].ToString();
            string uid = ret["Message"].ToString();
            Debug.Log("Code == " + code);
            Debug.Log("Message == " + uid);
            if (code == "200")
            {
                // The game login sends uid as the account name and ToMD5.Encrypt(uid) as the
                // password.
                LoginEvent.LoginGame(uid, ToMD5.Encrypt(uid), GlobalClass.GameInfoForConfig.UniqueSerial, null);
            }
            else
            {
                // Retries every 0.5 s while LoginNum is below 5, so there are at most six requests
                // before the error shows; Invoke finds WaiteForLogin by its string name, so
                // renaming the method stops the retries.
                if (LoginNum < 5)
                {

                    Invoke("WaiteForLogin", 0.5f);
                    LoginNum++;
                }
                else
                {
                    UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive(true);
                    UpdatePanel.UpdateUI.Go_UpdatePanel.transform.Find("Label_Update").GetComponent<UILabel>().text = "账号登录错误";
                }
                Debug.LogError(uid);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("ex == " + ex);
            UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive(true);
            UpdatePanel.UpdateUI.Go_UpdatePanel.transform.Find("Label_Update").GetComponent<UILabel>().text = "未知错误";
            return;
        }

    }
    void WaiteForLogin()
    {
        // Passes HeGameLoginMsg as the callback, so each reply comes back into the retry loop.
        ServiceBS.LoginHeGame(GlobalClass.HeGameLoginHash, new ServiceBallCall(HeGameLoginMsg));
    }

    /// <summary>
    /// 口袋71
    /// </summary>
    /// <param name="_str">返回str_PrivateSessionId</param>
    public void LoginGame(string _str)
    {
        Debug.Log("LoginGame Return msg == " + _str);
        try
        {
            JsonData ret = JsonMapper.ToObject(_str);
            string code = ret["Code"].ToString();
            string msg = ret["Msg"].ToString();
            string uid = ret["UserName"].ToString();
            string ts = ret["Ts"].ToString();
            string data = ret["Data"].ToString();
            if (code == "200")
            {
                // The password is ToMD5.Encrypt of the openid stored by LoginMsg3rd joined to
                // AES.EncryptBase64(ts, data); an empty openid gives a different hash.
                LoginEvent.LoginGame(uid, ToMD5.Encrypt(openid + AES.EncryptBase64(ts, data)), GlobalClass.GameInfoForConfig.UniqueSerial, null);
            }
            else
            {
                // A non-200 code shows the server's Msg text in tip ID2009.
                TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2009, 3, 0, msg);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("ex == " + ex);
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2009, 3, 0, "未知错误");
            return;
        }
    }

    /// <summary>
    /// Uses the same reply format as HeGameLoginMsg, but a failure shows an error at once and is
    /// never retried.
    /// </summary>
    public void LoginMidasGame(string _str)
    {
        Debug.Log("LoginMidasGame__"+_str);
        try
        {
            JsonData ret = JsonMapper.ToObject(_str);
            {
                string code = ret["Code"].ToString();
                string uid = ret["Message"].ToString();
                Debug.Log("LoginMidasGameCode == " + code);
                Debug.Log("LoginMidasGameMessage == " + uid);
                if (code == "200")
                {
                    LoginEvent.LoginGame(uid, ToMD5.Encrypt(uid), GlobalClass.GameInfoForConfig.UniqueSerial, null);
                }
                else
                {
                    UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive(true);
                    UpdatePanel.UpdateUI.Go_UpdatePanel.transform.Find("Label_Update").GetComponent<UILabel>().text = "获取登录信息错误";
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("ex == " + ex);
            UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive(true);
            UpdatePanel.UpdateUI.Go_UpdatePanel.transform.Find("Label_Update").GetComponent<UILabel>().text = "未知错误";
            return;
        }


    }

    #endregion

    /// <summary>
    /// 特权账号登陆消息
    /// </summary>
    /// <param name="_str"></param>
    public void QQGameLoginMsg(string _str)
    {
        Debug.Log("QQGameLoginMsg___" + _str);
        // Stores the raw reply; on code 200 the values are only logged and no login starts here.
        GlobalClass.UserInfo.str_GameLoginMsg = _str;
        try
        {
            JsonData ret = JsonMapper.ToObject(_str);
            string code = ret["Code"].ToString();
            Debug.Log("Code == " + code);
            if (code == "200")
            {
                string wxOpenId = ret["openId"].ToString();
                string wxToken = ret["wxToken"].ToString();

                // loginType must be integer text, or int.Parse throws and the catch shows "未知错误".
                int logintype = int.Parse(ret["loginType"].ToString());
                if (logintype != (int)MyLogin.PlatformSDKType.None)
                {
                    Debug.Log("loginType == " + logintype);
                    Debug.Log("openId == " + wxOpenId);
                    Debug.Log("wxToken == " + wxToken);
                    Debug.Log("QQGameLoginMsg___已经注销");
                }
            }
            else
            {
                string errorStr = ret["ErrorStr"].ToString();
                Debug.Log("ErrorStr == " + errorStr);
                UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive(true);
                UpdatePanel.UpdateUI.Go_UpdatePanel.transform.Find("Label_Update").GetComponent<UILabel>().text = "获取信息错误";
                return;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("ex == " + ex);
            UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive(true);
            UpdatePanel.UpdateUI.Go_UpdatePanel.transform.Find("Label_Update").GetComponent<UILabel>().text = "未知错误";
            return;
        }
    }

    /// <summary>
    /// 第三方登陆消息（恒游）
    /// </summary>
    public void LoginMsg3rd(string _str)
    {
        Debug.Log("GameLoginMsg___"+_str);
        // Unlike the other login handlers this has no try/catch, so malformed JSON throws to the
        // caller.
        JsonData ret = JsonMapper.ToObject(_str);
        string code = ret["Code"].ToString();
        Debug.Log("Code == " + code);
        if (code == "200")
        {
            // Through holds a nested JSON string: openid is kept for LoginGame, UniqueSerial and
            // platformid 0 are added, and the re-serialized text goes to ThirdLogin, whose reply
            // goes to LoginGame.
            string through = ret["Through"].ToString();
            JsonData throughData = JsonMapper.ToObject(through);
            openid = throughData["openid"].ToString();
            throughData["UniqueSerial"] = GlobalClass.GameInfoForConfig.UniqueSerial;
            throughData["platformid"] = 0;
            through = throughData.ToJson();
            debug.Log(through);
            //登陆游戏
            SendMsgForWebService.ThirdLogin(through, new ServiceBallCall(LoginGame));
        }
        else
        {
            string errorStr = ret["ErrorStr"].ToString();
            Debug.Log("ErrorStr == " + errorStr);
            UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive(true);
            UpdatePanel.UpdateUI.Go_UpdatePanel.transform.Find("Label_Update").GetComponent<UILabel>().text = errorStr;
            return;
        }
    }

	public void GetRoomNum(string str)
    {
        Debug.Log("获取房间号=="+str);
        // Puts the received room number into the join-private-room panel of the login window.
        UIMgr.GetInstance().GetWindow<Win_Login>().GetUIPanel<Panel_JoinPrivateRoom>(string.Empty).PastRoomNum(str);
    }

	void OnApplicationQuit()
	{
		// In the editor, the game is saved when the scene is 3_BSFB, the quit message is sent and
		// the socket is closed, and Application.Quit is not called.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			if (SocketWork.PySocket != null)
			{
				if (Application.loadedLevelName == "3_BSFB")
				{
					//斗地主退出时保存
					JsonEvent.SendJsonMsg(MsgID.BSFB.SAVEGAME_EXIT);
				}
				JsonEvent.SendJsonMsg(MsgID.USER.QUIT);
				SocketWork.PySocket.CloseSocket(0);
			}
			Debug.Log("在工程里调试时，保存进度并且退出");
		}
		else if(Application.platform == RuntimePlatform.WindowsWebPlayer
			|| Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			// Web players run the same shutdown steps and then call Application.Quit.
			if (SocketWork.PySocket != null)
			{
				if (Application.loadedLevelName == "3_BSFB")
				{
					JsonEvent.SendJsonMsg(MsgID.BSFB.SAVEGAME_EXIT);
				}
				JsonEvent.SendJsonMsg(MsgID.USER.QUIT);
				SocketWork.PySocket.CloseSocket(0);
			}
            Application.Quit();
		}
        else if (!GlobalClass.GameClass.isquitAtOnce)
        {
            GlobalClass.GameClass.isquitAtOnce = true;
            Application.CancelQuit();
            QuitPanel.QuitUI.Go_QuitPanel.SetActive(true);
            
        }
        else
        {
			if (SocketWork.PySocket != null)
			{
				if (Application.loadedLevelName == "3_BSFB")
				{
					//斗地主退出时保存
					JsonEvent.SendJsonMsg(MsgID.BSFB.SAVEGAME_EXIT);
				}
				JsonEvent.SendJsonMsg(MsgID.USER.QUIT);
				SocketWork.PySocket.CloseSocket(0);
			}
            Application.Quit();
        }
	}
}
