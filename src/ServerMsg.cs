/*
 * Turns incoming server messages into client state. OnExtensionResponse switches on MainID and
 * passes the raw bytes to a handler, which either splits '%'-separated fields or parses JSON with
 * LitJson, then writes results into GlobalClass, shows tips and loads scenes. Login runs as 10009,
 * then a GET_INITDATA request, then the 91 reply, which applies configuration and in 0_Awake opens
 * the update panel or the login scene. The 90 reply either records the user and loads the hall or,
 * on reconnect, sends BEGIN_SEND; that 401 reply restores a dice room and loads DiceGame.
 */
using UnityEngine;
using LitJson;
public class ServerMsg : MonoBehaviour {
	
	/// <summary>
	/// Awake assigns this field, and it is null before then. A second instance would replace the
	/// first in the single static slot.
	/// </summary>
	public static ServerMsg serverMsg;
	// Use this for initialization
	void Awake () {
		serverMsg = this;
	}

	public void OnExtensionResponse(SocketClass.MessageStruct dataObj){
		// The bytes are decoded here only for the log line, and each handler decodes them again. A
		// MainID without a case is logged and ignored.
		string data = ComClass.ByteToString(dataObj.Data);
		Debug.Log("Login___MainID=="+dataObj.MainID + "__str=="+data);
		switch(dataObj.MainID){
		case MsgID.USER.LOGIN:
			Login_90(dataObj.Data);
			break;
		case MsgID.USER.GET_INITDATA:
			Login_91(dataObj.Data);
			break;
		case MsgID.USER.GET_ROOL_NAME:
			Login_92(dataObj.Data);
			break;
		case MsgID.USER.SEND_NAME:
			Login_93(dataObj.Data);
			break;
		case MsgID.USER.ANOTHER_LOCATION_LOGIN:
			// No payload is read; the tip is shown at once.
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1012,100,1,null);
			break;
		case MsgID.USER.SERVER_LOGINSUCCESS:
			Login_10009(dataObj.Data);
			break;
		case MsgID.DiceGame.BEGIN_SEND:
			RelinkDiceGame(dataObj.Data);
			break;
		case MsgID.DiceGame.SYSTEMMAINTENANCE_SEND:
			SystemMaintenace(dataObj.Data);
			break;
		}

	}

	/// <summary>
	/// Returns null when the payload has no '%', so callers must check for null. Empty fields are
	/// kept in place; "a%%b" gives three fields.
	/// </summary>
	private string[] ResolveString(byte[] Data){
		string str = ComClass.ByteToString(Data);
		if(str.Contains("%")){
			return str.Split(new char[]{'%'});
		}
		return null;
	}
	//登录流程---90---10000---10001
	void Login_90(byte[]Data){
		// Fields by index: 2 is the result code, 3 the user id, 4 the nickname, 5 the anonymous
		// flag, 6 the newbie flag, 7 the binding value and 9 the reconnect flag. Index 2 is read
		// unchecked, and indexes 3 to 5 as well on success.
		string[] msgInfo=ResolveString(Data);
		if (msgInfo==null){
			debug.Log("获取90消息失败");
			return;
		}
		// A reconnect returns before the result code, newbie and binding fields are handled. It
		// sends the user id from field 3 with BEGIN_SEND, and the 401 reply reaches
		// RelinkDiceGame.
		if(msgInfo.Length > 9 && msgInfo[9] == "1")	//断线重连
		{
			Debug.Log("断线重连。。。");
			GlobalClass.DiceGameClass.offLine=true;
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID3007,1,0,null);
			JsonEvent.getInstance().SendJsonMsg("id", msgInfo[3], MsgID.DiceGame.BEGIN_SEND);
			return;
		}
		switch (msgInfo[2]) {
		case "0":
			GlobalClass.UserInfo.str_UserID = msgInfo[3];
			GlobalClass.UserInfo.str_UserNickname = msgInfo[4];
			// This method only ever sets isAnonymous to true; any other flag leaves the earlier
			// value.
			if(msgInfo[5] == "1")	//用户为匿名用户
			{
				GlobalClass.UserInfo.isAnonymous = true;
			}
			// Account and password are taken from the login inputs, so this case relies on
			// LoginPanel.LoginUI existing in the current scene.
			GlobalClass.UserInfo.str_UserAccount = LoginPanel.LoginUI.Input_Account.value;
			GlobalClass.UserInfo.str_UserPassword = LoginPanel.LoginUI.Input_Password.value;
			TipsPanel.TipsUI.TipsPanel.SetActive(false);
			PluginsSDK.FinishLevel ("Login_Phone");
			// The method keeps running after this call, so the newbie and binding fields below are
			// set as well.
			Application.LoadLevel ("2_Hall");
			break;
		case "1":
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1011,2,0,null);
			break;
		case "2":
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1002,2,0,null);
			break;
		case "3":
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1007,2,0,null);
			break;
		case "4":
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1003,2,0,null);
			break;
		case "5":
		case "7":
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1001,2,0,null);
			break;
		case "6":
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1009,2,0,null);
			break;
		case "8":
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1013,2,0,null);
			break;
		// Any other code, including an empty field, falls back to the generic tip.
		default:
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1000,4,0,null);
			break;
		}
		// This runs for failed logins too; it needs both the newbie and the binding field.
		if(msgInfo.Length > 7){
			// Only "0" marks a newbie, and any other value clears the flag. Field 7 must be an
			// integer or int.Parse throws.
			if(msgInfo[6] == "0"){
				GlobalClass.UserInfo.isNewbie = true;
			}else{
				GlobalClass.UserInfo.isNewbie = false;
			}
			GlobalClass.HallClass.int_OpenBinding = int.Parse(msgInfo[7]);
		}
	}
	//获取10009消息
	void Login_10009(byte[]Data){
		string[] msgInfo=ResolveString(Data);
		if (msgInfo==null){
			debug.Log("获取10009消息失败");
			return;
		}
		Debug.Log("获取10009消息成功 " + GlobalClass.GameInfoForConfig.UniqueSerial);
		JsonEvent.getInstance().SendJsonMsg("UniqueSerial", GlobalClass.GameInfoForConfig.UniqueSerial, MsgID.USER.GET_INITDATA);
	}

	//用JSON解析，取出key对应的值，没有则返回"false"
	string ResolveJson(string str,JsonData jd,string key)
	{
		if (str.Contains(key) && jd[key] != null) {
			return jd[key].ToString();
		}
		return "false";
	}

	//获取91的初始化数据
	void Login_91(byte[]Data){
		// Any parse failure is logged and rethrown with its stack, and fields assigned before the
		// failure keep their new values.
		try {
			string str = ComClass.ByteToString(Data);
			debug.Log("获取91消息str=="+str);
			if(str == null || str == string.Empty){
				return;
			}
			JsonData jd = JsonMapper.ToObject(str);
			GlobalClass.GameInfoForConfig.IsRelease = ResolveJson(str, jd, "IsRelease");
			GlobalClass.GameInfoForConfig.UpdateType = int.Parse(ResolveJson(str, jd, "UpdateType"));
			GlobalClass.GameInfoForConfig.UpdateContent = ResolveJson(str, jd, "UpdateContent");
			GlobalClass.GameInfoForConfig.UpdateURL = ResolveJson(str, jd, "UpdateURL");
			GlobalClass.GameInfoForConfig.QQ = ResolveJson(str, jd, "ServiceQQ");
			GlobalClass.GameInfoForConfig.IsDebug = ResolveJson(str, jd, "IsDebug");
			GlobalClass.GameInfoForConfig.LoginWay=int.Parse(ResolveJson(str, jd, "LoginWay"));
			GlobalClass.GameInfoForConfig.ButtonType = int.Parse(ResolveJson(str, jd, "ButtonType"));
			GlobalClass.GameInfoForConfig.PayWay=int.Parse(ResolveJson(str, jd, "PayWay"));
			
			// Two bytes are packed into one number: 513 (0x0201) gives LogOutType 1 from the low
			// byte and QuitGameType 2 from the next byte.
			int quitType = int.Parse(ResolveJson(str, jd, "QuitGameType"));

			GlobalClass.GameInfoForConfig.SDKType = int.Parse(ResolveJson(str, jd, "SDKType"));
			SetSDKType(GlobalClass.GameInfoForConfig.SDKType);
			
			GlobalClass.GameInfoForConfig.LogOutType=(byte)(quitType & 0xFF);
			GlobalClass.GameInfoForConfig.QuitGameType=(byte)((quitType>>8) & 0xFF);
			TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID3007,1,0,null);
			PayChoicePanel.payChoicePanel.ShowPayButtonEvent(GlobalClass.GameInfoForConfig.PayWay);
			// Only in 0_Awake does this lead to the update panel or a scene change; elsewhere the
			// configuration is just refreshed.
			if(Application.loadedLevelName == "0_Awake")
			{
				// An update is offered only when IsRelease parses true and UpdateType is not 1,
				// and a missing IsRelease reads "false" and goes to login. Types 2, 3 and 4 each
				// hide a different set of buttons, and other types show all of them.
				if(bool.Parse(GlobalClass.GameInfoForConfig.IsRelease) && GlobalClass.GameInfoForConfig.UpdateType != 1)
				{
					switch(GlobalClass.GameInfoForConfig.UpdateType)
					{
					case 2:
						UpdatePanel.UpdateUI.Btn_Update.SetActive(false);
						UpdatePanel.UpdateUI.Btn_Update2.SetActive(false);
						UpdatePanel.UpdateUI.Btn_Close2.SetActive(false);
						break;
					case 3:
						UpdatePanel.UpdateUI.Btn_Update.SetActive(false);
						UpdatePanel.UpdateUI.Btn_Close.SetActive(false);
						break;
					case 4:
						UpdatePanel.UpdateUI.Btn_Update2.SetActive(false);
						UpdatePanel.UpdateUI.Btn_Close.SetActive(false);
						UpdatePanel.UpdateUI.Btn_Close2.SetActive(false);
						break;
					default:
						break;
					}
					UpdatePanel.UpdateUI.Go_UpdatePanel.SetActive (true);
					UpdatePanel.UpdateUI.Label_Update.text = GlobalClass.GameInfoForConfig.UpdateContent;
				}
				else
				{
					Application.LoadLevel ("1_Login");
				}
			}
			// This matches "True" exactly, so "true" leaves logging off, unlike the
			// case-insensitive bool.Parse above.
			debug.ShowLog = GlobalClass.GameInfoForConfig.IsDebug == "True";
			debug.LogError("91初始化完成 唯一id为 == "+GlobalClass.GameInfoForConfig.UniqueSerial);
		} catch (System.Exception) {
			debug.Log("获取91消息失败");
			throw;
		}
	}
	//设置是否支持，钻石，石头，色子，视频，银行，俱乐部
	void SetSDKType(int i){
		Debug.LogWarning(i);
		if (i > 0) {
			GlobalClass.SDKType.bShowStone = ((i >> 0) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowStone);
			GlobalClass.SDKType.bShowFive = ((i >> 1) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowFive);
			GlobalClass.SDKType.bShowDice = ((i >> 2) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowDice);

			// Bit 8 picks the currency label rather than setting a visibility flag.
			GlobalClass.SDKType.strShowDiamond = ((i >> 8) & 1) == 0 ? "元":"钻石";
			Debug.LogWarning(GlobalClass.SDKType.strShowDiamond);
			GlobalClass.SDKType.bShowVedio = ((i >> 9) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowVedio);
			GlobalClass.SDKType.bShowBank = ((i >> 10) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowBank);
			GlobalClass.SDKType.bShowClub = ((i >> 11) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowClub);
			GlobalClass.SDKType.bShowShop = ((i >> 12) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowShop);
			GlobalClass.SDKType.bShowBank2 = ((i >> 13) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowBank2);
			GlobalClass.SDKType.bShowClub2 = ((i >> 14) & 1)==0;
			Debug.LogWarning(GlobalClass.SDKType.bShowClub2);
		}
	}
	//获取92信息
	void Login_92(byte[]Data){}
	//获取93消息
	void Login_93(byte[]Data){}

	#region STONE进入游戏
	/// <summary>
	/// The 401 body is JSON with code, ret and info. Only code equal to RELINK_SEND with ret "1"
	/// restores the room; ret "0" logs info.desc, and anything else is dropped. Every info field
	/// read below must be present.
	/// </summary>
	void RelinkDiceGame(byte[] Data)
	{
		string retJsonData = ComClass.ByteToString(Data);
		Debug.Log("断线重连! " + retJsonData);

		JsonData js = JsonMapper.ToObject(retJsonData);
		int code = int.Parse(js["code"].ToString());
		if(code != MsgID.DiceGame.RELINK_SEND)
		{
			return;
		}
		string ret = js["ret"].ToString();
		if(ret == "0")
		{
			Debug.Log(js["info"]["desc"].ToString());
			return;
		}
		if(ret != "1")
		{
			return;
		}

		string str_pwd = js["info"]["pwd"].ToString();
		GlobalClass.DiceGameClass.RoomNum = str_pwd;
		string str_betP = js["info"]["betP"].ToString();
		GlobalClass.DiceGameClass.RoomScore = long.Parse(str_betP);
		string str_protectPoint = js["info"]["protectPoint"].ToString();
		GlobalClass.DiceGameClass.GuaranteePoint = int.Parse(str_protectPoint);
		string str_waitTime = js["info"]["waitTime"].ToString();
		GlobalClass.DiceGameClass.waitTime = int.Parse(str_waitTime);
		string str_autotime = js["info"]["autoTime"].ToString();
		GlobalClass.DiceGameClass.autoTime = int.Parse(str_autotime);
		string str_oLeftTime = js["info"]["oLeftTime"].ToString();
		GlobalClass.DiceGameClass.ownerLeftTime = int.Parse(str_oLeftTime);
		string str_cLeftTime = js["info"]["cLeftTime"].ToString();
		GlobalClass.DiceGameClass.opponentLeftTime = int.Parse(str_cLeftTime);
		string str_isOwner = js["info"]["isOwner"].ToString();
		if(str_isOwner == "1")
		{
			GlobalClass.DiceGameClass.isRoomOwner = true;
		}
		else
		{
			GlobalClass.DiceGameClass.isRoomOwner = false;
		}
		string str_oName = js["info"]["oName"].ToString();
		GlobalClass.DiceGameClass.ownerPlayerName = str_oName;
		string str_cName = js["info"]["cName"].ToString();
		GlobalClass.DiceGameClass.opponentPlayerName = str_cName;
		string str_owner = js["info"]["owner"].ToString();
		string str_challenger = js["info"]["challenger"].ToString();
		// This method only sets opponentIsJoin, ownerCanBid and opponentCanBid to true, so a true
		// left from earlier is not cleared here.
		if(int.Parse(str_challenger) > 0)
		{
			GlobalClass.DiceGameClass.opponentIsJoin = true;
		}
		
		// The local user's id and nickname come from the owner side or the challenger side,
		// according to isOwner.
		if(str_isOwner == "1")
		{
			GlobalClass.UserInfo.str_UserID = str_owner;
			GlobalClass.UserInfo.str_UserNickname = str_oName;
		}
		else
		{
			GlobalClass.UserInfo.str_UserID = str_challenger;
			GlobalClass.UserInfo.str_UserNickname = str_cName;
		}
		string str_oAuto = js["info"]["oAuto"].ToString();
		GlobalClass.DiceGameClass.ownerPlayerDeposit = str_oAuto;
		string str_cAuto = js["info"]["cAuto"].ToString();
		GlobalClass.DiceGameClass.opponentPlayerDeposit = str_cAuto;
		string str_oReady = js["info"]["oReady"].ToString();
		GlobalClass.DiceGameClass.ownerIsReady = str_oReady;
		string str_cReady = js["info"]["cReady"].ToString();
		GlobalClass.DiceGameClass.opponentIsReady = str_cReady;
		string str_oBid = js["info"]["oBid"].ToString();
		int oBid = int.Parse(str_oBid);
		// A bid packs count and face together, so 35 gives count 3 and dice number 5.
		int ownerCallDiceNumber = oBid % 10;
		int ownerCallDiceCount = oBid / 10;
		GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber = ownerCallDiceNumber;
		GlobalClass.DiceGameClass.ownerPlayerCallDiceCount = ownerCallDiceCount;
		string str_cBid = js["info"]["cBid"].ToString();
		int cBid = int.Parse(str_cBid);
		int opponentCallDiceNumber = cBid % 10;
		int opponentCallDiceCount = cBid / 10;
		GlobalClass.DiceGameClass.opponentPlayerCallDiceCount = opponentCallDiceCount;
		GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber = opponentCallDiceNumber;
		string str_oPoint = js["info"]["oPoint"].ToString();
		GlobalClass.DiceGameClass.ownerPoint = long.Parse(str_oPoint);
		string str_cPoint = js["info"]["cPoint"].ToString();
		GlobalClass.DiceGameClass.opponentPoint = long.Parse(str_cPoint);
		// The hall score shows the local side's points as raw text.
		if(str_isOwner == "1")
		{
			GlobalClass.UserInfo.str_Hall_totalScore = str_oPoint;
		}
		else
		{
			GlobalClass.UserInfo.str_Hall_totalScore = str_cPoint;
		}
		
		string str_isRunning = js["info"]["isRunning"].ToString();
		if(str_isRunning == "0")
		{
			GlobalClass.DiceGameClass.isRunning = false;
		}
		else
		{
			GlobalClass.DiceGameClass.isRunning = true;
		}
		string str_diceContent = js["info"]["diceContent"].ToString();
		if(!string.IsNullOrEmpty(str_diceContent))
		{
			// The content needs at least ten hyphen-separated values. For a room owner the first
			// five fill ownerPlayerDice and the rest fill opponentPlayerDice; otherwise the halves
			// swap, so "1-2-3-4-5-6-6-6-6-6" gives a non-owner ownerPlayerDice {6,6,6,6,6}.
			string[] diceStr = str_diceContent.Split('-');
			if(GlobalClass.DiceGameClass.isRoomOwner)
			{
				GlobalClass.DiceGameClass.ownerPlayerDice = new int[5];
				for(int i=0; i<5; i++)
				{
					GlobalClass.DiceGameClass.ownerPlayerDice[i] = int.Parse(diceStr[i]);
				}
				GlobalClass.DiceGameClass.opponentPlayerDice = new int[5];
				for(int i=5; i<10; i++)
				{
					GlobalClass.DiceGameClass.opponentPlayerDice[i-5] = int.Parse(diceStr[i]);
				}
			}
			else
			{
				GlobalClass.DiceGameClass.opponentPlayerDice = new int[5];
				for(int i=0; i<5; i++)
				{
					GlobalClass.DiceGameClass.opponentPlayerDice[i] = int.Parse(diceStr[i]);
				}
				GlobalClass.DiceGameClass.ownerPlayerDice = new int[5];
				for(int i=5; i<10; i++)
				{
					GlobalClass.DiceGameClass.ownerPlayerDice[i-5] = int.Parse(diceStr[i]);
				}
			}
		}
		
		string oCanBid = js["info"]["oCanBid"].ToString();
		if(oCanBid == "1")
		{
			GlobalClass.DiceGameClass.ownerCanBid = true;
		}
		string cCanBid = js["info"]["cCanBid"].ToString();
		if(cCanBid == "1")
		{
			GlobalClass.DiceGameClass.opponentCanBid = true;
		}

		Debug.Log("RelinkSendMsg,pwd: " + str_pwd + " betP: " + str_betP 
		          + " isOwner: " + str_isOwner + " cName: " + str_cName);

		// The scene loads only after every GlobalClass field is written, so DiceGame finds the
		// restored state when it starts.
		Application.LoadLevel("DiceGame");
	}
	void SystemMaintenace(byte[] Data)
	{
		// This handler logs the payload and changes no state or scene.
		string retJsonData = ComClass.ByteToString(Data);
		Debug.Log("系统维护中! " + retJsonData);
	}
	#endregion
}
