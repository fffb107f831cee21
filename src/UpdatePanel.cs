/*
 * Update prompt dialog. Awake finds the label and two pairs of buttons anywhere under the panel
 * and stores them in the static UpdateUI. Both update buttons share one handler, and so do both
 * close buttons. Start hides the panel. Update opens GlobalClass.GameInfoForConfig.UpdateURL, or
 * shows a failure message and hides after two seconds. Close hides the panel and loads "1_Login".
 */
using UnityEngine;

/// <summary>
/// 更新系统提示框
/// </summary>
public class UpdatePanel : MonoBehaviour {


    public static UIElement_Phone.UpdateElement UpdateUI = new UIElement_Phone.UpdateElement();

    void Awake()
    {
        UpdateUI.Go_UpdatePanel = this.gameObject;
        UpdateUI.Label_Update = GameUtility.UItool.FindDeepChild<UILabel>(UpdateUI.Go_UpdatePanel, "Label_Update");
        UpdateUI.Btn_Update = GameUtility.UItool.FindDeepChild(UpdateUI.Go_UpdatePanel, "Btn_Update").gameObject;
        UpdateUI.Btn_Update2 = GameUtility.UItool.FindDeepChild(UpdateUI.Go_UpdatePanel, "Btn_Update2").gameObject;
        UpdateUI.Btn_Close = GameUtility.UItool.FindDeepChild(UpdateUI.Go_UpdatePanel, "Btn_Close").gameObject;
        UpdateUI.Btn_Close2 = GameUtility.UItool.FindDeepChild(UpdateUI.Go_UpdatePanel, "Btn_Close2").gameObject;
        UIEventListener.Get(UpdateUI.Btn_Update).onClick = OnBtn_UpdateClick;
        UIEventListener.Get(UpdateUI.Btn_Update2).onClick = OnBtn_UpdateClick;
        UIEventListener.Get(UpdateUI.Btn_Close).onClick = OnBtn_CloseClick;
        UIEventListener.Get(UpdateUI.Btn_Close2).onClick = OnBtn_CloseClick;


    }

	// Use this for initialization
	void Start () {
        CloseUpdatePanel();
	}

    private void OnBtn_CloseClick(GameObject go)
    { 
        CloseUpdatePanel();
        Application.LoadLevel("1_Login");

    }
    private void OnBtn_UpdateClick(GameObject go)
    {
        Debug.Log("更新按钮");
		// Only null counts as missing; an empty address still goes to OpenURL.
		if (GlobalClass.GameInfoForConfig.UpdateURL != null) {
			Application.OpenURL(GlobalClass.GameInfoForConfig.UpdateURL);
		} else {
			UpdateUI.Label_Update.text="获取更新地址失败！";
			// Invoke looks up CloseUpdatePanel by name on this behaviour, so renaming the method
			// breaks the delayed close.
			Invoke("CloseUpdatePanel",2.0f);
		}
		
    }

    private void CloseUpdatePanel()
    {
        UpdateUI.Go_UpdatePanel.SetActive(false);
    }

	
}
