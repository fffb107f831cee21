/*
 * Unity debug component that checks number keys 1 to 6 each frame and, when a key is released,
 * runs one test action. Keys 1 and 5 show tip dialogs from the bank window, key 2 logs a small
 * JSON object, and keys 3, 4 and 6 call TestConnection on singleton controllers.
 */
using UnityEngine;
using Client.UIScript;
using DiceGame;
using LitJson;


public class PrefabTest : MonoBehaviour
{
	

	UIInfo uiInfo = new UIInfo();
	public GameObject target1;
	public GameObject target2;
	public VoidTestDelegate delegateOne;


    public delegate void VoidTestDelegate();
	
	static ArgCallback cu;


	void Test2(object obj)
	{
		Debug.Log("Test2222222222222222222222222" + (string)obj);
	}

	// Use this for initialization
	void Start()
	{
	}
	
	private void OnClick()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// GetKeyUp is true only in the frame the key is released, so each press runs its action
		// once.
		if (Input.GetKeyUp(KeyCode.Alpha1))
		{
			Panel_DialogBox dialog = null;
			UIBaseWindow win = UIMgr.GetInstance().GetWindow<Win_Bank>();
			dialog = win.GetUIPanel<Panel_DialogBox>(string.Empty);
			// The callback captures win and destroys that window when invoked.
			dialog.SetTipsPanel(null, "11111111111111", 0, 1, delegate(object obj)
			                    {
				UIMgr.GetInstance().DestroyWindow(win);
			}, null, null, null, null);
		}
		
		
		
		
		if (Input.GetKeyUp(KeyCode.Alpha2))
		{
			LitJson.JsonData json = new LitJson.JsonData();
			json["ret"] = 0;
			// Logs {"ret":0}.
			Debug.Log(json.ToJson());
		}
		
		if (Input.GetKeyUp(KeyCode.Alpha3))
		{
			StoneController_Phone.stonecontroller.TestConnection();
		}
		
		if (Input.GetKeyUp(KeyCode.Alpha4))
		{
			FivePanelController_Phone.fivepanelcontroller.TestConnection();
		}
		
		if (Input.GetKeyUp(KeyCode.Alpha5))
		{
			Panel_DialogBox dialog =
				UIMgr.GetInstance().GetWindow<Win_Bank>().GetUIPanel<Panel_DialogBox>(string.Empty);
			// The callback sets the login flag and reports the hall level before loading the
			// 1_Login scene.
			dialog.SetTipsPanel(null, "您已断线，请重新登陆", 0, 1, delegate(object obj)
			                    {
				GlobalClass.LoginClass.isclearEdit = true;
				PluginsSDK.FailLevel("2_Hall");
				
				Application.LoadLevel("1_Login");
			}, null, null, null, null);
		}
		
		if (Input.GetKeyUp(KeyCode.Alpha6))
		{
			DiceGameController.Instance.TestConnection();
		}
		
	}
	
	private void Test()
	{
		Debug.Log("++++++++++++++++++++++test+++++++++++++++++++++++++++");
		
		// If target1 has no TweenPosition, tween is null and the next call throws.
		TweenPosition tween = target1.GetComponent<TweenPosition>();
		tween.ResetToBeginning();
	}
	
	void DiceHandler(object arg)
	{
		Debug.Log("+++++++++++++++++++++++++++++: " );
	}
	
	public class UIInfo 
	{
		public GameObject Btn_Cancle;
	}
}
