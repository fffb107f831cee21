/*
 * Shows a timed tip for the result code in gameClass.str_errorCause. The state lives in gameClass:
 * isshowTip, str_errorCause and f_publicTime. ShowTip starts itself again at the end of each pass,
 * so it runs once a frame while isshowTip is true. Each pass rewrites the label, adds the frame
 * time to f_publicTime, and ends the tip once that code's time limit is passed. OnAdminMessage
 * sets up this state for a message pushed to the panel and then restarts the loop.
 */
using UnityEngine;
using System.Collections;
using static UIElement_Phone;
using static GlobalClass;


public partial class GamePanelController_Phone : MonoBehaviour {

	
	/// <summary>
	/// One pass of the tip loop; it waits a frame, then works on the tip. If isshowTip is false
	/// when the frame resumes, it returns without restarting, so clearing the flag is what ends the
	/// loop.
	/// </summary>
	IEnumerator ShowTip()
	{
		yield return null;
		if(gameClass.isshowTip){

			// f_publicTime is zero only on the first pass of a fresh tip, so trusteeship is
			// cancelled once per tip, and only while auto-pay is on.
			if(gameClass.f_publicTime == 0 && gameClass.isAutoPay){
				OnBtn_TrusteeshipCancelClick(gameObject);
			}


			if(gameClass.str_errorCause == "1"){
				TipsUI.Btn_TipsSure.SetActive(true);
				if(SDKType.bShowShop)
				{
					TipsUI.Label_Tips.text = "您余额不足，请充值！";
				}
				else{
					TipsUI.Label_Tips.text = "您余额不足！";
				}
				// For code 1 these two buttons are disabled, and its timeout branch below neither
				// enables them again nor hides the panel.
				GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = false;
				GameUI.Btn_Trusteeship.GetComponent<UIButton>().isEnabled = false;
			}
			else if(gameClass.str_errorCause == "2")
			{
				// The tips panel takes its depth from UIMgr on every pass while code 2 or 3 is
				// shown, not just once.
				TipsUI.TipsPanel.GetComponent<UIPanel>().depth = UIMgr.GetInstance().UpDateCurrentLayerNum();
				TipsUI.Btn_TipsSure.SetActive(true);
				TipsUI.Label_Tips.text = "您已断线，请重新登录！";
			}
			else if(gameClass.str_errorCause == "3")
			{
				TipsUI.TipsPanel.GetComponent<UIPanel>().depth = UIMgr.GetInstance().UpDateCurrentLayerNum();
				TipsUI.Btn_TipsSure.SetActive(true);
				TipsUI.Label_Tips.text = "您已断线，请重新登录！";
			}
			else if(gameClass.str_errorCause == "4"){
				TipsUI.Label_Tips.text = "正在加载中...";
			}
			else if(gameClass.str_errorCause == "7"){
				// Code 7 shows the text stored by OnAdminMessage instead of a fixed string.
				TipsUI.Label_Tips.text = gameClass.str_adminMessage;
			}
			else if(gameClass.str_errorCause == "19"){
				TipsUI.Label_Tips.text = "使用道具成功！";
			}
			else if(gameClass.str_errorCause == "20"){
				TipsUI.Label_Tips.text = "使用道具失败！";
			}
			else if(gameClass.str_errorCause == "21"){
				TipsUI.Label_Tips.text = "该道具每局只能使用一次！";
			}
			else if(gameClass.str_errorCause == "22"){
				TipsUI.Label_Tips.text = "道具数量为0, 请购买！";
			}
			else if(gameClass.str_errorCause == "23"){
				TipsUI.Label_Tips.text = "购买成功！";
			}
			else if(gameClass.str_errorCause == "24"){
				TipsUI.Label_Tips.text = "购买失败！";
			}
			else if(gameClass.str_errorCause == "25"){
				TipsUI.Label_Tips.text = "点数不足！";
			}
			else if(gameClass.str_errorCause == "26"){
				TipsUI.Label_Tips.text = "道具必须是下注状态\r\n或游戏状态中才能使用！";
			}
			else if(gameClass.str_errorCause == "27"){
				TipsUI.Label_Tips.text = "大喇叭消息发送过快,\r\n请您稍后再发！";
			}
			else if(gameClass.str_errorCause == "28"){
				TipsUI.Label_Tips.text = "喇叭消息不能为空！";
			}
			else if(gameClass.str_errorCause == "29"){
				TipsUI.Label_Tips.text = "您发的消息存在非法字符！";
			}
			else if(gameClass.str_errorCause == "30"){
				TipsUI.Label_Tips.text = "订单支付成功！\r\n稍后到账！";
			}
			else if(gameClass.str_errorCause == "31"){
				TipsUI.Label_Tips.text = "正在处理中..";
			}
			else if(gameClass.str_errorCause == "32"){
				TipsUI.Label_Tips.text = "订单支付失败！";
			}
			else if(gameClass.str_errorCause == "33"){
				TipsUI.Label_Tips.text = "用户中途取消！";
			}
			else if(gameClass.str_errorCause == "34"){
				TipsUI.Label_Tips.text = "网络连接出错！";
			}
			else if(gameClass.str_errorCause == "35"){
				TipsUI.Label_Tips.text = "请勿重复提交订单！";
			}
			else if(gameClass.str_errorCause == "36"){
				TipsUI.Label_Tips.text = "手气道具暂时停止开放...";
			}
			else if(gameClass.str_errorCause == "40"){
				TipsUI.Label_Tips.text = "领取成功！";
			}
			else if(gameClass.str_errorCause == "41"){
				TipsUI.Label_Tips.text = "玩家ID不存在！";
			}
			else if(gameClass.str_errorCause == "42"){
				TipsUI.Label_Tips.text = "不属于活动时间！";
			}
			else if(gameClass.str_errorCause == "43"){
				TipsUI.Label_Tips.text = "不符合赠送点数的条件！";
			}
			else if(gameClass.str_errorCause == "44"){
				TipsUI.Label_Tips.text = "达到领取次数上限！";
			}
			else if(gameClass.str_errorCause == "45"){
				TipsUI.Label_Tips.text = "今天免费领取次数已达上限!";
			}
			else if(gameClass.str_errorCause == "46"){
				TipsUI.Label_Tips.text = "未绑定手机不能领取低保!";
			}
			else if(gameClass.str_errorCause == "47"){
				TipsUI.Label_Tips.text = "同个手机号只能有一个账号可以领取低保!";
			}
			else if(gameClass.str_errorCause == "50"){
				TipsUI.Label_Tips.text = "成功领取！";
			}
			else if(gameClass.str_errorCause == "51"){
				TipsUI.Label_Tips.text = "不存在此记录！";
			}
			else if(gameClass.str_errorCause == "52"){
				TipsUI.Label_Tips.text = "已领取，不可重复领取！";
			}
			else if(gameClass.str_errorCause == "53"){
				TipsUI.Label_Tips.text = "未知错误...";
			}
			else if(gameClass.str_errorCause == "60"){
				TipsUI.Label_Tips.text = "视频上传成功";
			}
			else if(gameClass.str_errorCause == "61"){
				TipsUI.Label_Tips.text = "视频上传失败";
			}
			else if(gameClass.str_errorCause == "62"){
				TipsUI.Label_Tips.text = "该视频记录已存在";
			}
			else if(gameClass.str_errorCause == "63"){
				TipsUI.Label_Tips.text = "视频提交过于频繁";
			}
			else if(gameClass.str_errorCause == "64"){
				TipsUI.Label_Tips.text = "该视频标题已存在";
			}
			else if(gameClass.str_errorCause == "65"){
				TipsUI.Label_Tips.text = "视频加载失败";
			}
			else if(gameClass.str_errorCause == "66"){
				TipsUI.Label_Tips.text = "已全部加载完毕...";
			}
			else if(gameClass.str_errorCause == "67"){
				// Code 67 shows the text held in GameClass.str_VedioReturn.
				TipsUI.Label_Tips.text = GlobalClass.GameClass.str_VedioReturn;
			}
			else if(gameClass.str_errorCause == "1001"){
				TipsUI.Label_Tips.text = "请先加入公会";
			}

			// Time builds up one frame at a time. At 60 fps deltaTime is about 0.0167, so a limit
			// of 2 is passed after about 120 passes.
			gameClass.f_publicTime += Time.deltaTime;
			// Codes 2 and 3 call GameBtnDisPlay after 3 seconds but leave the panel active, with
			// its confirm button already on.
			if(gameClass.str_errorCause == "2" || gameClass.str_errorCause == "3"){
				if(gameClass.f_publicTime > 3){
					GameBtnDisPlay();
					gameClass.isshowTip = false;
					gameClass.isAutoPay = false;
					StopCoroutine("ShowTip");
					gameClass.f_publicTime = 0f;

				}

			}
			else if(gameClass.str_errorCause == "1"){
				if(gameClass.f_publicTime > 3){
					gameClass.isshowTip = false;
					gameClass.isAutoPay = false;
					StopCoroutine("ShowTip");
					gameClass.f_publicTime = 0f;
				}
				
			}
			else if(gameClass.str_errorCause == "7")
			{
				// Messages from OnAdminMessage stay up the longest, more than 8 seconds, before
				// the panel is hidden.
				if(gameClass.f_publicTime > 8){
					TipsUI.TipsPanel.SetActive(false);
					gameClass.isshowTip = false;
					gameClass.isAutoPay = false;
					StopCoroutine("ShowTip");
					gameClass.f_publicTime = 0f;
				}
			}
			else if(gameClass.str_errorCause == "19" || gameClass.str_errorCause == "20" || gameClass.str_errorCause == "21" || gameClass.str_errorCause == "22" || gameClass.str_errorCause == "26" || gameClass.str_errorCause == "27")
			{
				// After prop-use tips, the props button and trusteeship state are refreshed
				// through isshowPropsBtn and isTrusteeship once the panel is hidden.
				if(gameClass.f_publicTime > 2){
					TipsUI.TipsPanel.SetActive(false);
					gameClass.isshowTip = false;
					gameClass.isAutoPay = false;
					StopCoroutine("ShowTip");
					isshowPropsBtn();
					isTrusteeship();
					gameClass.f_publicTime = 0f;
				}
			}
			else if(gameClass.str_errorCause == "28" || gameClass.str_errorCause == "29" || gameClass.str_errorCause == "60" || gameClass.str_errorCause == "61" || gameClass.str_errorCause == "62" || gameClass.str_errorCause == "63" || gameClass.str_errorCause == "64" || gameClass.str_errorCause == "65"|| gameClass.str_errorCause == "1001")
			{
				// These codes hide the panel after 2 seconds but keep isAutoPay as it is, unlike
				// the branches above.
				if(gameClass.f_publicTime > 2){
					TipsUI.TipsPanel.SetActive(false);
					gameClass.isshowTip = false;
					StopCoroutine("ShowTip");
					gameClass.f_publicTime = 0f;
					// Code 60 also closes the upload panel.
					if(gameClass.str_errorCause == "60")
					{
						UpLoadingUI.Go_UpLoadingPanel.SetActive(false);
					}
				}
			}
			else if(gameClass.str_errorCause == "66" || gameClass.str_errorCause == "67")
			{
				// Codes 66 and 67 use the shortest limit, 1 second.
				if(gameClass.f_publicTime > 1){
					TipsUI.TipsPanel.SetActive(false);
					gameClass.isshowTip = false;
					StopCoroutine("ShowTip");
					gameClass.f_publicTime = 0f;
				}
			}
			else if(gameClass.str_errorCause == "23" || gameClass.str_errorCause == "24" || gameClass.str_errorCause == "25" || gameClass.str_errorCause == "36" || gameClass.str_errorCause == "40" || gameClass.str_errorCause == "41" || gameClass.str_errorCause == "42" || gameClass.str_errorCause == "43" || gameClass.str_errorCause == "44" || gameClass.str_errorCause == "45" || gameClass.str_errorCause == "46" || gameClass.str_errorCause == "47" || gameClass.str_errorCause == "50" || gameClass.str_errorCause == "51" || gameClass.str_errorCause == "52" || gameClass.str_errorCause == "53")
			{
				if(gameClass.f_publicTime > 2){
					TipsUI.TipsPanel.SetActive(false);
					gameClass.isshowTip = false;
					gameClass.isAutoPay = false;
					StopCoroutine("ShowTip");
					gameClass.f_publicTime = 0f;
					
					// Code 23 goes on to PluginsSDK.Buy only when the stored prop id is "1" or
					// "2". Any other id makes no call.
					if(gameClass.str_errorCause == "23")
					{
						if(GameClass.str_PropsIDindex == "1")
						{
							PluginsSDK.Buy("1", GameClass.int_Accountindex, GameClass.double_PropsPrices);
						}
						else if(GameClass.str_PropsIDindex == "2")
						{
							PluginsSDK.Buy("2", GameClass.int_Accountindex, GameClass.double_PropsPrices);
						}
					}
					if(gameClass.str_errorCause == "40")
					{
						// Code 40 sends a RECEIVE_MONEY request when its tip ends.
						JsonEvent.getInstance().SendJsonMsg("KEY", "0", MsgID.BSFB.RECEIVE_MONEY);
					}
					if(gameClass.str_errorCause == "50")
					{
						// Code 50 disables the receive button and rewrites the ranking line from
						// GlobalClass.Ranklist. The [FF3030]…[-] pairs are colour markup that wrap
						// each number.
						RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled = false;
						RanklistUI.Label_MyRanklistInfo_ZRXYX.text = "您昨日累计中奖[FF3030]" +GlobalClass.Ranklist.str_Ranklist_MyLessCount +"[-]点数，排名[FF3030]"+GlobalClass.Ranklist.str_Ranklist_MyRanklist+"[-]，已领取奖励[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyCP +"[-]点数";
					}
				}
				// This call is outside the timeout check, so it is sent on every pass while one of
				// these codes is shown.
				JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
			}
			else if(gameClass.str_errorCause == "30" || gameClass.str_errorCause == "31" || gameClass.str_errorCause == "32" || gameClass.str_errorCause == "33" || gameClass.str_errorCause == "34"){
				// Code 30 asks for updated money and VIP status. The whole group 30–34 then ends
				// on the first pass without hiding the panel.
				if(gameClass.str_errorCause == "30")
				{
					JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
					JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);
				}
				gameClass.isshowTip = false;
				StopCoroutine("ShowTip");
				gameClass.f_publicTime = 0f;
			}
			else if(gameClass.str_errorCause == "35"){
				// Code 35 hides the panel after 3 seconds and leaves isAutoPay unchanged.
				if(gameClass.f_publicTime > 3){
					TipsUI.TipsPanel.SetActive(false);
					gameClass.isshowTip = false;
					StopCoroutine("ShowTip");
					gameClass.f_publicTime = 0f;
				}
			}
			else{
				// Any other code, including 4 and codes with no text of their own, uses the
				// 3-second limit. Codes with no branch above keep whatever text the label already
				// had.
				if(gameClass.f_publicTime > 3){
					TipsUI.TipsPanel.SetActive(false);
					gameClass.isshowTip = false;
					StopCoroutine("ShowTip");
					gameClass.f_publicTime = 0f;
				}
			}
			// Restarting here repeats the tip each frame. After a timeout branch has cleared
			// isshowTip, the new run just waits a frame and ends.
			StartCoroutine("ShowTip");
		}
	}

	/// <summary>
	/// Takes a message pushed to this panel and shows it as tip code 7.
	/// </summary>
	void OnAdminMessage(string message){
		print("adminMessage:" + message);
		// Empty messages and the exact text "player invaild" are ignored and leave any current tip
		// as it is.
		if(message != string.Empty && message != "player invaild")
		{	
			gameClass.str_adminMessage = message;
			gameClass.str_errorCause = "7";
			TipsUI.TipsPanel.SetActive(true);
			gameClass.isshowTip = true;
			// The timer is reset so the 8-second limit starts now. This zero also makes the first
			// pass check auto-pay again.
			gameClass.f_publicTime = 0;
			// Stopping before starting keeps a single ShowTip loop running, even if a tip was
			// already on screen.
			StopCoroutine("ShowTip");
			StartCoroutine("ShowTip");
		}
		
	}

}
