/*
 * Provides one club tips popup through the static clubTipsPanel instance and the shared ClubTipsUI
 * elements. Awake finds the children and wires the close button before Start hides the panel, so
 * Show works once Awake has run. Closing reacts to the exact text shown, so callers' texts must
 * match the strings compared there.
 */
using UnityEngine;
using GameUtility;
using static UIElement_Phone;

public class ClubTipsPanel : MonoBehaviour {

	public static ClubTipsPanel clubTipsPanel;
	public static ClubElement ClubTipsUI = new ClubElement();
	
	void Awake () {
		clubTipsPanel = this;
		UIFindDeepChild ();
		AddUIEventListener ();
	}

	// Use this for initialization
	void Start () {
		ClubTipsUI.ClubTipsPanel.SetActive (false);
	}
	
	public void UIFindDeepChild(){
		ClubTipsUI.ClubTipsPanel = gameObject;
		ClubTipsUI.Btn_CloseClubTips =UItool.FindDeepChild(ClubTipsUI.ClubTipsPanel, "Btn_CloseClubTips").gameObject;
		
		ClubTipsUI.Lb_ClubTips = UItool.FindDeepChild<UILabel>(ClubTipsUI.ClubTipsPanel, "Lb_ClubTips");
		
	}

	public void AddUIEventListener(){
		UIEventListener.Get (ClubTipsUI.Btn_CloseClubTips).onClick = OnBtn_CloseClubTipsClick;
	}

	public void ShowClubTipsPanel(int desc){
		ClubTipsUI.ClubTipsPanel.SetActive (true);
		// The integer is looked up as a ClubPanel.ClubTipsEnum value, and that value's description
		// becomes the label text.
		ClubTipsUI.Lb_ClubTips.text = EnumUtility.GetDescription (typeof(ClubPanel.ClubTipsEnum), desc);
	}

	public void ShowClubTipsPanel(string str){
		ClubTipsUI.ClubTipsPanel.SetActive (true);
		ClubTipsUI.Lb_ClubTips.text = str;
	}
	
	private void OnBtn_CloseClubTipsClick(GameObject _go){
		ClubTipsUI.ClubTipsPanel.SetActive (false);
		// Closing the club-created message requests the club data.
		if(ClubTipsUI.Lb_ClubTips.text == "恭喜您！创建公会成功！"){
			JsonEvent.SendJsonMsg(MsgID.CLUB.CLUBMSG);//发送协议
		}
		//如果收到设置申请条件成功协议
		if(ClubTipsUI.Lb_ClubTips.text == "入会申请条件修改成功")
		{
			ClubPanel.ClubUI.JurisdictionPanel.SetActive(false);
		}
		//如果收到申请职位设置成功协议
		if(ClubTipsUI.Lb_ClubTips.text == "成功设置职位")
		{
			ClubPanel.ClubUI.PostionSettingPanel.SetActive(false);
		}
	}
}
