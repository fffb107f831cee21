/*
 * Provides a club popup, through the static receiveClubPanel instance and the shared ReceiveClubUI
 * elements, that confirms either a guild upgrade or the receiving of contribution, industry or
 * meal money. Awake finds the children and wires both buttons before Start hides the panel. The
 * confirm button picks its message by the label text first, then by
 * GlobalClass.ClubClass.int_ReceiveType.
 */
using UnityEngine;
using GameUtility;
using static UIElement_Phone;

public class ReceiveClubPanel : MonoBehaviour {

	public static ReceiveClubPanel receiveClubPanel;
	public static ClubElement ReceiveClubUI = new ClubElement();
	
	void Awake () {
		receiveClubPanel = this;
		UIFindDeepChild ();
		AddUIEventListener ();
	}

	// Use this for initialization
	void Start () {
		ReceiveClubUI.Receive_ContributionClubPanel.SetActive (false);
	}
	
	public void UIFindDeepChild(){
		ReceiveClubUI.Receive_ContributionClubPanel = gameObject;
		ReceiveClubUI.Btn_CloseReceive_Contribution =UItool.FindDeepChild(ReceiveClubUI.Receive_ContributionClubPanel, "Btn_CloseReceive_Contribution").gameObject;
		ReceiveClubUI.Btn_Receive_Contribution =UItool.FindDeepChild(ReceiveClubUI.Receive_ContributionClubPanel, "Btn_Receive_Contribution").gameObject;
		
		ReceiveClubUI.Lb_Receive_Contribution = UItool.FindDeepChild<UILabel>(ReceiveClubUI.Receive_ContributionClubPanel, "Lb_Receive_Contribution");
		
	}

	public void AddUIEventListener(){
		UIEventListener.Get (ReceiveClubUI.Btn_CloseReceive_Contribution).onClick = OnBtn_CloseReceive_ContributionClick;
		UIEventListener.Get (ReceiveClubUI.Btn_Receive_Contribution).onClick = OnBtn_Receive_ContributionClick;
	}
	private void OnBtn_CloseReceive_ContributionClick(GameObject _go){
		ReceiveClubUI.Receive_ContributionClubPanel.SetActive (false);
	}
	//领取贡献
	private void OnBtn_Receive_ContributionClick(GameObject _go){
		// When the label shows the exact upgrade prompt, confirm sends the upgrade request,
		// message 1006, and skips the receive types.
		if (ReceiveClubUI.Lb_Receive_Contribution.text == "确定升级吗？") {
			JsonEvent.getInstance ().SendJsonMsg ("guildID", GlobalClass.ClubClass.ClubID, 1006);//发送升级公会消息
			return;
		}
		switch(GlobalClass.ClubClass.int_ReceiveType){
		case 0:
			// Type 0 sends the contribution amount shown on ClubDolePanel's label as point, in
			// message 1011.
			JsonEvent.getInstance ().SendJsonMsg ("guildID","point", GlobalClass.ClubClass.ClubID, ClubDolePanel.ClubDoleUI.Lb_Contribution.text,1011);
			break;
		// Types 1 and 2 both send message 1012, with getAll "0" for industry and "1" for meal
		// money; any other type sends nothing.
		case 1:
			JsonEvent.getInstance ().SendJsonMsg ("guildID","getAll", GlobalClass.ClubClass.ClubID, "0",1012);//领取公会产业
			break;
		case 2:
			JsonEvent.getInstance ().SendJsonMsg ("guildID","getAll", GlobalClass.ClubClass.ClubID, "1",1012);//领取公会伙食费
			break;
		default:
			break;
		}
	}
}
