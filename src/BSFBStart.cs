/*
 * A MonoBehaviour that destroys its own GameObject in Start, plus a static helper that logs and
 * returns whether a file exists.
 */
using UnityEngine;
using System.IO;

public class BSFBStart : MonoBehaviour
{
	//保存路径
	private string str = "BSFB";

	void Awake()
	{
	}

	void Start()
	{
		Destroy(this.gameObject);
	}



	//===============================================================
	// ======退出游戏函数==========================
	public void QuitGame()
	{

	}

	//文件中指定文件是否存在
	// path为目录 name文件名
	static bool CheckFileIsExists(string path, string name)
	{
		// FileInfo.Exists is false for a missing file and also for a directory.
		FileInfo fi = new FileInfo(path + "//" + name);
		Debug.Log("多开文件是否存在：" + fi.Exists);
		return fi.Exists;
	}
}
