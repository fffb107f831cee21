/*
 * Connects the game to the socket client: it finds a server address, opens the connection and
 * drives the client's Update every frame. The address list comes from a web request whose reply is
 * decrypted and parsed as JSON into parallel ip and port arrays. ServerIpID selects the entry to
 * try. Received packets are unpacked and passed to Response, and close events go to the current
 * scene's connection test.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using SocketClass;

public class SocketWork : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so the last instance to wake becomes the shared reference.
	/// </summary>
	public static SocketWork socketWork;
	
	public static SocketClass.SocketClass PySocket = null;
	
	public static string[] Server_ip;
    public static string[] Server_prot;
	public static int MaxIpID = 0;
	public static int ServerIpID = 0;
	

	byte[] byteTMP = new byte[4];


	void Awake () {
		socketWork = this;
	}
	
	public void SocketConnect()
	{//连接一次尝试断开后 再次使用此链接前一定要调用SocketClass.SocketClass.CloseSocket();断开链接通道
		// An index of 0 fetches a fresh list. A failed round that wraps back to 0 therefore
		// refetches, while a positive index reuses the stored list.
		if(ServerIpID <= 0)
		{
			if(GlobalClass.GameInfoForConfig.UniqueSerial != null)
			{
				SendMsgForWebService.GetData_ServerIp(GlobalClass.GameInfoForConfig.UniqueSerial,SocketConnectForWebIp);
				Debug.Log("SocketConnect____GetIpInfo");
			}
		}
		else
		{
			Debug.Log("SocketConnect____LoginServer");
			LoginServer();
		}
	}
	void SocketConnectForWebIp(string _str)
	{
		Debug.Log("请求IP回调=="+_str);
		// Replies containing this marker are dropped without logging an error.
		if(_str.Contains("本地报错"))return;
        _str = AES.DecryptBase64(_str, "WEB_AES_KEY_16CH");
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(_str);
        Debug.Log(jd["Code"].ToString());
        Debug.Log(jd["Msg"].ToString());
        Debug.Log(jd["Value"].ToString());
        Debug.Log(jd["Data"].ToString());
        if (jd["Code"].ToString() == "200")
		{
			Debug.Log("LoginServer");
			// Msg holds comma-separated ip:port pairs. Two pairs, for example, give MaxIpID 2,
			// with ServerIpID restarting at 0.
			string[] _ipPorts = jd["Msg"].ToString().Split(',');
			int ipCount = _ipPorts.Length;
			MaxIpID = ipCount;
			ServerIpID = 0;
			Server_ip = new string[ipCount];
			Server_prot = new string[ipCount];
			for(int i = 0;i < ipCount;i++)
			{
				string[] _ipPort = _ipPorts[i].Split(':');
				Server_ip[i] = _ipPort[0];
				Server_prot[i] = _ipPort[1];
			}
			LoginServer();
		}
		else
		{
			Debug.LogError("请求IP回调出错");
		}
	}

	/// <summary>
	/// 连接多次不会释放旧的链接关系 那将导致内存垃圾无法回收
	/// </summary>
	public void LoginServer ()
	{
		
		// Each call creates a new client and overwrites PySocket. The port string must parse as an
		// integer, or int.Parse throws.
		PySocket	=	new SocketClass.SocketClass(Server_ip[ServerIpID],int.Parse(Server_prot[ServerIpID]),true);
		PySocket.StartSocket(callBackConnect,callBackSend,callBackReceive,callBackColse);
		
	}

	void Update()
	{
		if(PySocket != null)
			PySocket.Update();
	}


	/// <summary>
	/// 连接链接
	/// </summary>
	/// <param name="cet">枚举值</param>
	public void callBackConnect(ConnectErrorType cet)
	{
		if (cet == ConnectErrorType.ConnectSuccess)
		{
			ServerIpID = 0;
			Debug.Log("链接成功" + System.DateTime.Now);
		} else if (cet == ConnectErrorType.ConnectError)
		{
			Debug.Log("服务端拒绝链接申请");
			// With three servers, refusals move the index from 0 to 1, from 1 to 2, then wrap from
			// 2 to 0. The next attempt waits for another SocketConnect call.
			if(ServerIpID < MaxIpID-1)
			{
				ServerIpID++;
			}
			else
			{
				ServerIpID = 0;
				Debug.LogError("全部链接失败 重来");
			}
		}

	}
	
	/// <summary>
	/// 发送成功回调
	/// </summary>
	public void callBackSend()
	{
		Debug.Log("发送成功回调" + System.DateTime.Now);
	}

	/// <summary>
	/// 消息接收成功回调代码 帧刷新
	/// </summary>
	/// <param name="byteMessage">回调 bye Message.</param>
	public void callBackReceive(byte[] byteMessage)
	{
		// Runs inside PySocket.Update, called from this component's Update, so Response is reached
		// on the main thread.
		MessageStruct messageStructTMP = SocketCalculate.UnzipMyMessage(byteMessage);
		Debug.Log("接收回调_ID=="+messageStructTMP.MainID);
		Response.OnExtensionResponse(messageStructTMP);
		
	}

	/// <summary>
	/// 断开连接通道原因回调 也可以用来测试链接函数是否有效
	/// </summary>
	/// <param name="cet"></param>
	public void callBackColse(ConnectErrorType cet)
	{
		Debug.LogError("断开回调函数" + cet + System.DateTime.Now);
        Debug.Log("===============callBackColse================");
        // A close the game requested itself (CloseSocket) skips the hall check, but not the
        // DiceGame check.
        if (Application.loadedLevelName == "DiceGame")
        {
            DiceGame.DiceGameController.Instance.TestConnection();
        }
        else if (Application.loadedLevelName == "2_Hall" && cet != ConnectErrorType.CloseSocket)
        {
            HallPanelController_Phone.hallpanelcontroller.TestConnection();
        }
	}
	
	
}
