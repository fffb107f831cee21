/*
 * Binds or unbinds a phone number for the account through a verification-code exchange with the
 * server. Awake caches the widgets and wires the buttons; only in the "3_BSFB" scene does it
 * refresh the labels at once. Both buttons pick a bind or unbind message id from
 * GlobalClass.HallClass.str_BindingPhone, where "0" or empty means unbound. OnExtensionResponse
 * handles replies with MainID 191 to 195. It shows the reply text in the current scene's tips
 * panel for three seconds and updates the stored phone on success. A successful 195 starts a
 * 60-second countdown that Resend ticks each second and ResendOver ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BindingPanel : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the latest awakened instance.
	/// </summary>
	public static BindingPanel bindingPanel;
	public UIElement_Phone.BindingPanelElement BindingUI=new UIElement_Phone.BindingPanelElement();
	/// <summary>
	/// Seconds left before a new code may be requested; Resend counts it down and ResendOver puts
	/// it back to 60.
	/// </summary>
	int int_SendTime=60;
	void Awake () {
		bindingPanel = this;
		BindingUI.Go_BindingPanel = this.gameObject;
		BindingUI.Btn_GetCode = BindingUI.Go_BindingPanel.transform.Find("Btn_GetCode").gameObject;
		BindingUI.Label_GetCode = BindingUI.Btn_GetCode.transform.Find("Label").GetComponent<UILabel>();
		BindingUI.Btn_Sure = BindingUI.Go_BindingPanel.transform.Find("Btn_Sure").gameObject;
		BindingUI.Btn_Close = BindingUI.Go_BindingPanel.transform.Find("Btn_Close").gameObject;
		BindingUI.Input_PhoneNum = BindingUI.Go_BindingPanel.transform.Find("Input_PhoneNum").GetComponent<UIInput>();
		BindingUI.Input_SecurityCode = BindingUI.Go_BindingPanel.transform.Find("Input_SecurityCode").GetComponent<UIInput>();
		BindingUI.Label_Tips = BindingUI.Go_BindingPanel.transform.Find("Label_Tips").GetComponent<UILabel>();
		
		UIEventListener.Get(BindingUI.Btn_GetCode).onClick = OnBtn_GetCodeClick;
		UIEventListener.Get(BindingUI.Btn_Sure).onClick = OnBtn_SureClick;
		UIEventListener.Get(BindingUI.Btn_Close).onClick = OnBtn_CloseClick;
		// In any other scene the labels keep their scene defaults until something calls
		// UpdateInfo.
		if (Application.loadedLevelName=="3_BSFB")
		{
			UpdateInfo();
		}
	}
	void Start () {
		BindingUI.Go_BindingPanel.SetActive (false);
	}
	/// <summary>
	/// 更新绑定界面信息
	/// </summary>
	public void UpdateInfo()
	{
		// "0" and null or empty all mean unbound; the sure and get-code handlers use the same
		// test, so all three must change together.
		if (GlobalClass.HallClass.str_BindingPhone=="0"||string.IsNullOrEmpty(GlobalClass.HallClass.str_BindingPhone)) {
			if (Application.loadedLevelName == "2_Hall")
			{
				HallPanelController_Phone.hallpanelcontroller.HallUI.Go_Sprite_Binding.SetActive(true);
			}
			BindingUI.Btn_Sure.transform.Find("Label").GetComponent<UILabel>().text="绑定";
			// The [FF0000]…[-] pair is NGUI color markup that shows the price in red.
			BindingUI.Label_Tips.text="为了您的账号安全请绑定手机，\n\r首次绑定手机号码后即可获得[FF0000]"+GlobalClass.HallClass.str_BindingPrice+"[-]点数。\n\r绑定操作不会扣除您任何费用,请您放心。";
			// Unbound, so the phone field is editable; the bound branch disables this collider so
			// the stored number shown there cannot be changed before unbinding.
			BindingUI.Input_PhoneNum.GetComponent<BoxCollider>().enabled=true;
			BindingUI.Go_BindingPanel.transform.Find("Bg_Binding/Label_PhoneNum").GetComponent<UILabel>().text="请输入手机号";
			BindingUI.Go_BindingPanel.transform.Find("Bg_Binding/Label_Title").GetComponent<UILabel>().text="绑定手机";
		}else
		{
			if (Application.loadedLevelName == "2_Hall")
			{
				HallPanelController_Phone.hallpanelcontroller.HallUI.Go_Sprite_Binding.SetActive(false);
			}
			BindingUI.Input_PhoneNum.value=GlobalClass.HallClass.str_BindingPhone;
			BindingUI.Input_PhoneNum.GetComponent<BoxCollider>().enabled=false;
			BindingUI.Btn_Sure.transform.Find("Label").GetComponent<UILabel>().text="解绑";
			BindingUI.Label_Tips.text="您的手机号码已经绑定本账号，\n\r解绑后再次绑定该号码将不会获得点数赠送。";
			BindingUI.Go_BindingPanel.transform.Find("Bg_Binding/Label_Title").GetComponent<UILabel>().text="解除绑定";
		}
	}
	private void OnBtn_SureClick(GameObject go)
	{
		if (GlobalClass.HallClass.str_BindingPhone=="0"||string.IsNullOrEmpty(GlobalClass.HallClass.str_BindingPhone))
		{
			// The code is sent as typed, with no local check for an empty value.
			JsonEvent.getInstance().SendJsonMsg("CheckCode",BindingUI.Input_SecurityCode.value,MsgID.HALL.SEND_BINDING_CODE);
		}
		else
		{
			JsonEvent.getInstance().SendJsonMsg("CheckCode",BindingUI.Input_SecurityCode.value,MsgID.HALL.SEND_UNBINDING_CODE);
		}
	}
	private void OnBtn_GetCodeClick(GameObject go)
	{
		if (GlobalClass.HallClass.str_BindingPhone=="0"||string.IsNullOrEmpty(GlobalClass.HallClass.str_BindingPhone))
		{
			// Uses the unbind id once a number is stored; the field then holds the stored number
			// because UpdateInfo filled it.
			JsonEvent.getInstance().SendJsonMsg("PhoneNumber",BindingUI.Input_PhoneNum.value,MsgID.HALL.SEND_BINDING_PHONENUMBER);
		}
		else{
			JsonEvent.getInstance().SendJsonMsg("PhoneNumber",BindingUI.Input_PhoneNum.value,MsgID.HALL.SEND_UNBINDING__PHONENUMBER);
		}
	}
	private void OnBtn_CloseClick(GameObject go)
	{
		BindingUI.Go_BindingPanel.SetActive (false);
	}
	public void Resend()
	{
		// The guard keeps the count from going below zero. Starting at 60, the first tick shows
		// 59; the 60th tick reaches 0, and ResendOver immediately replaces the label and resets
		// the count.
		if (int_SendTime>0) {
			int_SendTime--;
		}
		BindingUI.Label_GetCode.text="重发（"+int_SendTime+"）";
		if (int_SendTime==0) {
			ResendOver();
		}
	}
	public void ResendOver()
	{
		BindingUI.Btn_GetCode.GetComponent<UIButton>().isEnabled = true;
		BindingUI.Label_GetCode.text="获取验证码";
		// Stops the once-per-second Resend calls; the successful 192 path also calls this, ending
		// a countdown early.
		CancelInvoke("Resend");
		int_SendTime=60;
	}
	/// <summary>
	/// The payload is "%"-separated: [0] is a status code, where "0" means success, and [1] is the
	/// text to show. A payload with no "%" is ignored. One with a single part makes replyParts[1]
	/// throw.
	/// </summary>
	public void OnExtensionResponse(SocketClass.MessageStruct dataObj)
	{
		string reply = ComClass.ByteToString(dataObj.Data);
		if(reply.Contains("%")){
			// Empty entries are dropped, so "0%%ok" gives ["0","ok"], while a leading "%" as in
			// "%ok" shifts the text into replyParts[0].
			string[] replyParts = reply.Split(new Char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);
			// MainID is compared as text, so the cases match its decimal string form.
			switch (dataObj.MainID.ToString()) {
			case "191":
			case "192":
			case "193":
			case "194":
			case "195":
				if (Application.loadedLevelName == "2_Hall")
				{
					HallPanelController_Phone.TipsUI.Label_Tips.text=replyParts[1];
					HallPanelController_Phone.TipsUI.TipsPanel.SetActive(true);
					HallPanelController_Phone.TipsUI.Btn_TipsSure.SetActive(false);
				}
				else if(Application.loadedLevelName == "3_BSFB")
				{
					GamePanelController_Phone.gamepanelcontroller.TipsUI.Label_Tips.text=replyParts[1];
					GamePanelController_Phone.gamepanelcontroller.TipsUI.TipsPanel.SetActive(true);
					GamePanelController_Phone.gamepanelcontroller.TipsUI.Btn_TipsSure.SetActive (false);
				}
				// Runs for every reply in these cases, success or not, and checks the scene only
				// when it closes the panel.
				StartCoroutine("CloseTipsPanel");
				// On success for 191 to 194, 194 first empties the phone field, so the stored
				// phone becomes empty (unbound); the others store the typed number as bound. Both
				// then clear the code and redraw through UpdateInfo.
				if (dataObj.MainID.ToString()!="195"&&replyParts[0]=="0") {
					if (dataObj.MainID.ToString()=="194") {
						if (Application.loadedLevelName == "2_Hall")
						{
							HallPanelController_Phone.hallpanelcontroller.HallUI.Go_Sprite_Binding.SetActive(true);
						}
						BindingUI.Input_PhoneNum.value=string.Empty;
					}
					GlobalClass.HallClass.str_BindingPhone=BindingUI.Input_PhoneNum.value;
					debug.Log("###__"+GlobalClass.HallClass.str_BindingPhone+"___"+BindingUI.Input_PhoneNum.value+"___***");
					BindingUI.Input_SecurityCode.value=string.Empty;
					debug.Log("###__"+BindingUI.Input_SecurityCode.value);
					UpdateInfo();
				}else if(dataObj.MainID.ToString()=="195"&&replyParts[0]=="0"){
					// Zero delay makes the first tick immediate; the button stays disabled until
					// ResendOver re-enables it.
					InvokeRepeating("Resend",0f,1f);
					BindingUI.Btn_GetCode.GetComponent<UIButton>().isEnabled = false;
				}
				// A successful 192 also ends the countdown. In the hall it hides the binding
				// badge; in the game scene it starts the newbie guide when the user is flagged as
				// new.
				if (dataObj.MainID.ToString()=="192"&&replyParts[0]=="0") {
					ResendOver();
					if (Application.loadedLevelName == "2_Hall")
					{
						HallPanelController_Phone.hallpanelcontroller.HallUI.Go_Sprite_Binding.SetActive(false);
					}
					else if(Application.loadedLevelName=="3_BSFB")
					{
						if (GlobalClass.UserInfo.isNewbie==true) {
							GamePanelController_Phone.gamepanelcontroller.ShowNewBie();
						}
					}
				}
					// Requests a money refresh after every 191 to 195 reply, including failures.
					JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
				break;
			// Other ids show a generic error only in the hall scene; in the game scene nothing is
			// shown.
			default:
				if (Application.loadedLevelName == "2_Hall")
				{
					HallPanelController_Phone.TipsUI.Label_Tips.text="未知错误";
					HallPanelController_Phone.TipsUI.TipsPanel.SetActive(true);
					HallPanelController_Phone.TipsUI.Btn_TipsSure.SetActive(false);
					StartCoroutine("CloseTipsPanel");
				}
				break;
			}
		}
	}
	private IEnumerator CloseTipsPanel() {
		yield return new WaitForSeconds(3);
		if (Application.loadedLevelName == "2_Hall")
		{
			HallPanelController_Phone.TipsUI.TipsPanel.SetActive(false);
		}
		else if(Application.loadedLevelName=="3_BSFB")
		{
			GamePanelController_Phone.gamepanelcontroller.TipsUI.TipsPanel.SetActive(false);
		}
    }
}
