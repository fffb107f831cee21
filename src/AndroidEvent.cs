/*
 * Sets up game configuration and the first server connection from outside input, and persists
 * across scenes. At Start it copies the inspector's login-error flag into GlobalClass and picks a
 * resource folder name for GlobalPanel from the chosen skin. GetUniqueSerialAndConnect parses a
 * JSON string, may create a persistent MyAnySDK object, and stores the unique serial. It then
 * resolves the first reachable host for the named server into ServerClass.str_WebName. One second
 * later it opens the socket.
 */
using UnityEngine;
using System;
using System.Net;
using LitJson;

public class AndroidEvent : MonoBehaviour {

    public string UniqueSerial = string.Empty;
    public enum ServerName   //选择服务器
    {
        bsfb11, bsfb10,
    }
    //显图模式
    public enum SkinChoice
    {
        官网,
        手心,
        立讯
    }
    public ServerName servername;
    public bool LoginErrorSendServer;//是否将登陆出错发送邮件与短信报警
    public SkinChoice skinchoice; 
    void Awake()
    {
        // Keeps this object alive across scene loads, so the pending Invoke and later calls to its
        // public methods still reach it.
        DontDestroyOnLoad(this);
    }
    void Start()
    {
        GlobalClass.bLoginErrorSendServer = LoginErrorSendServer;
        // Each skin maps to one folder name; a value outside the three enum members falls back to
        // the first skin's folder.
        switch (skinchoice)
        {
            case SkinChoice.官网:
                GlobalPanel.str_FolderName = "BSFB_LHDB";
                break;
            case SkinChoice.手心:
                GlobalPanel.str_FolderName = "LHDB_BSFB";
                break;
            case SkinChoice.立讯:
                GlobalPanel.str_FolderName = "BSGJ_CQDB";
                break;
            default:
                GlobalPanel.str_FolderName = "BSFB_LHDB";
                break;
        }
       
    }
    //首个执行
    public void GetUniqueSerialAndConnect(string str)
    {
        // ShowWay is set to -1 before any check, so it is -1 even when the call quits on empty
        // input.
        GetWay("-1");
        Debug.Log(str);
        if (string.IsNullOrEmpty(str))
        {
            Debug.LogError("唯一码为空 初始化有误");
            Application.Quit();
            return;
        }
        // UniqueSerial and ServerName are read below without the key check used for AnySDK, so the
        // JSON must contain both.
        JsonData j = JsonMapper.ToObject(str);
        if (j.Keys.Contains("AnySDK"))
        {
            Debug.LogWarning("Android初始化唯一码为空");
            MyAnySDK myAnySDK = new GameObject("MyAnySDK").AddComponent<MyAnySDK>();
            myAnySDK.getStart(int.Parse(j["AnySDK"].ToString()));           
            DontDestroyOnLoad(myAnySDK); // the launcher's pay answers (IAPExternalCall) reach it in the hall
        }
        //话费渠道
        GlobalClass.GameInfoForConfig.UniqueSerial = j["UniqueSerial"].ToString();
        gameObject.AddComponent<TestinInit>(); // the crash report's channel is known from here on
        //服务器渠道
        string serverservice = j["ServerName"].ToString();
        //替换服务器
        string[] SerAddress = new string[] { };
        string serPort = string.Empty;
        switch (serverservice)
        {
            case "bsfb11":
                SerAddress = new string[] { "bsfb.server1.example", "webservice.server2.example", "bsfb11.server3.example", "203.0.113.1","203.0.113.2" };
                serPort = ":8089";
                break;
            case "bsfb10":
                 SerAddress = new string[] { "testservice.server2.example", "bsfb10.server3.example", "203.0.113.3" };
                serPort = ":8017";
                break;
        }
        // Hosts are tried in list order; the first lookup that succeeds wins. Any exception is
        // caught, including an empty AddressList, so the loop moves on. Resolving to address A
        // gives "A:8089" for bsfb11.
        foreach (string host in SerAddress)
				{ try{
					IPHostEntry address = Dns.GetHostEntry(host);
					ServerClass.str_WebName = address.AddressList[0].ToString()+serPort;
					break;}catch{
						Debug.LogWarning("get item errot "+host);
					}
				}

        // StartConnect runs one second later, looked up by its name string.
        Invoke("StartConnect", 1);
    }
    //获取当前是从哪来的
    public void GetWay(string i)
    {
        // Throws on non-numeric input.
        GlobalClass.GameInfoForConfig.ShowWay = int.Parse(i);
        Debug.Log("ShowWay == " + GlobalClass.GameInfoForConfig.ShowWay);
    }

    void StartConnect()
    {
        SocketWork.socketWork.SocketConnect();
    }
}
