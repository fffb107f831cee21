/*
 * Counts online seconds in a global string once per second and calls the plugin reminder at fixed
 * play-time marks. The object survives scene loads.
 */
using UnityEngine;

public class WebAddiction : MonoBehaviour {
    //防沉迷机制
   	int		int_onlineTime = 0;//防沉迷时间
    int     int_Remainder = 0;//余数

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		// The client counter starts from the server value, which must parse as an integer.
		GlobalClass.UserInfo.str_360OnLineTime_Client = GlobalClass.UserInfo.str_360OnLineTime_Server;
		InvokeRepeating("WebAddiction360", 1,1);
		Debug.Log("防沉迷网络机制");
	}
	/// <summary>
	/// 周期1秒 增加前台的时间计算标准
	/// </summary>
	public void WebAddiction360()
	{
		GlobalClass.UserInfo.str_360OnLineTime_Client = (int.Parse(GlobalClass.UserInfo.str_360OnLineTime_Client) + 1).ToString();
		int_onlineTime = int.Parse(GlobalClass.UserInfo.str_360OnLineTime_Client);
		// Between three and five hours, the reminder fires every 30 minutes: at 10800, 12600,
		// 14400 and 16200 seconds.
		if(int_onlineTime >= 3 * 3600 && int_onlineTime < 5 * 3600)
		{
			int_Remainder = (int_onlineTime -  3 * 3600) % 1800;
			if(int_Remainder == 0)
			{
				Debug.Log("3小时");
				PluginsSDK.QIHOO_360Web_Addiction();
			}
		}
		if(int_onlineTime >= 5 * 3600)
		{
			// From five hours on, it fires every 15 minutes, starting at 18000 seconds.
			int_Remainder = (int_onlineTime -  5 * 3600) % 900;
			if(int_Remainder == 0)
			{
				Debug.Log("5小时");
				PluginsSDK.QIHOO_360Web_Addiction();
			}
			
		}
	}
	/// <summary>
	/// 收到安卓方回调
	/// </summary>
	/// <param name='_str'>
	/// _str
	/// </param>
	public void OnLineLevelBy360(string	_str)
	{
		Debug.Log("### 接收Android信息调整在线等级OnLineLevelBy360");
		Debug.Log("等级"+_str);
		GlobalClass.UserInfo.str_360OnLineLevel_Client = _str;
		
	}
}
