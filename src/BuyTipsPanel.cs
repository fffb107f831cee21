/*
 * Confirmation dialog for a purchase. Awake stores the panel and its label in static fields so
 * other code can set the text and show it; Start hides it. Cancel only hides it. Buy hides it and
 * sends an Android pay request for either a score item or VIP, depending on GlobalClass.GameClass
 * flags.
 */
using UnityEngine;

public class BuyTipsPanel : MonoBehaviour {

	public static GameObject Go_BuyTipsPanel;
	public static UILabel Label_Tips;
	public GameObject Btn_Cancle;
	public GameObject Btn_Buy;
	

	void Awake () {
		Go_BuyTipsPanel = this.gameObject;
		Label_Tips = Go_BuyTipsPanel.transform.Find ("Label_Tips").GetComponent<UILabel>();
		Btn_Buy = Go_BuyTipsPanel.transform.Find("Btn_Buy").gameObject;
		Btn_Cancle = Go_BuyTipsPanel.transform.Find("Btn_Cancle").gameObject;
		UIEventListener.Get(Btn_Buy).onClick = OnBtn_BuyClick;
		UIEventListener.Get(Btn_Cancle).onClick = OnBtn_CancleClick;

	}
	void Start () {
		Go_BuyTipsPanel.SetActive (false);
	}
	private void OnBtn_CancleClick(GameObject go)
	{
		Go_BuyTipsPanel.SetActive (false);
	}
	private void OnBtn_BuyClick(GameObject go)
	{
		Go_BuyTipsPanel.SetActive (false);
		// Score is checked first, so if both flags are set only score is bought and isBuyVip stays
		// set.
		if (GlobalClass.GameClass.isBuyScore) {
			GlobalClass.GameClass.isBuyScore=false;
			SendMsgForWebService.SendPayAndroid (GlobalClass.GameClass.str_ScoreIDindex,GlobalClass.UserInfo.str_UserID,GlobalClass.UserInfo.str_lastUserAccount,0);
		} else if(GlobalClass.GameClass.isBuyVip) {
			GlobalClass.GameClass.isBuyVip=false;
			SendMsgForWebService.SendPayAndroid (GlobalClass.TaskClass.str_VIPID,GlobalClass.UserInfo.str_UserID,GlobalClass.UserInfo.str_lastUserAccount,0);
		}
	}
}
