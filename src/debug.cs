/*==============================
 * 需要自行分清楚输出 log  warrin error。
 * 备注使用，如果输出字符战不能直接加数值型可以 使用"" + XXX
 * 
 * 加入打印日志窗口，可以直接输入：
 * Debug.LogError(XXXX);加入一行即可
 */
using UnityEngine;

/// <summary>
/// Wraps Debug. Nothing is printed or shown unless ShowLog is true.
/// </summary>
public class debug
{
	//用于显示Log
	private static UITextList s_Instance;

	/// <summary>
	/// 检测的标志位
	/// </summary>
	public static bool ShowLog = false;
	/// <summary>
	/// 进行了三个分类的处理
	/// </summary>
	/// <param name="_str"></param>
	public static void Log(object _str)
	{
		if (ShowLog)
		{
			Debug.Log("Log__:" + _str);
			//加入日志显示窗口
			ShowLogForWindows(_str, "000000");
		}
	}

	public static void LogError(object _str)
	{
		if (ShowLog)
		{
			Debug.LogError("LogErro___:" + _str);
			//加入日志显示窗口
			ShowLogForWindows(_str, "FF0000");
		}
	}

	public static void LogWarning(object _str)
	{
		if (ShowLog)
		{
			// Warnings go through Debug.Log; only the yellow window color sets them apart.
			Debug.Log("LogWarning___:" + _str);
			//加入日志显示窗口
			ShowLogForWindows(_str, "FFFF00");
		}
	}

	/// <summary>
	/// 点击显示Log日志；
	/// </summary>
	/// <param name="_str">Log字符长</param>
	private static void ShowLogForWindows(object _str, string color)
	{
		// Queued on GlobalUpdate.getForUIRun rather than run at once.
		GlobalUpdate.getForUIRun.Add(() =>
		{
			// The window is created on first use, and its list is found by the object name "Chat
			// Area".
			if (s_Instance == null)
			{
				//生成资源

				GlobalUpdate.InstantiateGo(Resources.Load("showDebugForWin"));
				//获取组件
				s_Instance = GameObject.Find("Chat Area").GetComponent<UITextList>();
			}

			//实例化显示
			s_Instance.Add(string.Format("[{0}]{1}[-]\n", color, _str.ToString()));
		});
	}
}
