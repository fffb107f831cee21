/*
 * Drives the phone game screen's side panels: settings, help pages, leaving for the hall, tasks,
 * ranklist tabs, self-closing tips, and recording, replaying and uploading rounds. Each panel's
 * close handler hides its panel and then calls isTrusteeship. GameBtnDisPlay re-enables the main
 * game controls only when no panel is open and no confirmation is pending, and
 * GameBtnCancelDisPlay disables the same controls with no check. Ranklist tabs request server data
 * only while their cached row lists are empty, and closing the ranklist destroys those rows so the
 * next open asks again. A replay is fed back through OnExtensionResponse as a BET message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GamePanelController_Phone : MonoBehaviour
{
	#region 设置面板
	
	//注册设置面板按钮事件
	void OnBtn_CloseSettingClick (GameObject go)
	{
		// UIToggle.value is a bool, so the preferences hold its string form, "True" or "False",
		// and any code that reads them must parse that text.
		PlayerPrefs.SetString("Toggle_Music",SettingUI.Toggle_Music.value.ToString());
		PlayerPrefs.SetString("Toggle_Sound",SettingUI.Toggle_Sound.value.ToString());
		SettingUI.Go_SettingPanel.SetActive(false);
		// This runs after the panel is hidden, the same order the other close handlers use.
		isTrusteeship();
	}
	
	//控制游戏页面按钮是否可点击
	void GameBtnDisPlay()
	{
		// This is a no-op unless no confirmation is pending and all five panels are inactive, so
		// closing one of two open panels leaves the controls disabled.
		if(!gameClass.isMakeSure&&!SettingUI.Go_SettingPanel.activeSelf&&!HelpUI.Go_HelpPanel.activeSelf&&!TaskUI.Go_TaskPanel.activeSelf&&!ExitUI.Go_ExitPanel.activeSelf&&!RanklistUI.Go_RanklistPanel.activeSelf)
		{
			GameUI.Btn_Addcount.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_Addline.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_ExitGame.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_MyBank.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_HelpGame.GetComponent<UIButton>().isEnabled=true;
			// The video button is enabled only when the SDK flag allows it; otherwise it keeps
			// whatever state it already had.
			if (GlobalClass.SDKType.bShowVedio)
			{
				GameUI.Btn_VedioGame.GetComponent<UIButton>().isEnabled=true;
			}
			GameUI.Btn_MyBank.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_Ranklist.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_SuperBet.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_Minusline.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_Minuscount.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_PropsGame.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_TaskGame.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_Setting.GetComponent<UIButton>().isEnabled=true;
			// Turning off both the collider and the UISlider stops drags from reaching the slider.
			// Foreground and Thumb are looked up by child name, and Transform.Find returns null if
			// either is renamed, which makes these lines throw.
			GameUI.Slider_Count.gameObject.GetComponent<BoxCollider>().enabled=true;
			GameUI.Slider_Count.gameObject.GetComponent<UISlider>().enabled=true;
			GameUI.Slider_Count.transform.Find("Foreground").gameObject.SetActive(true);
			GameUI.Slider_Count.transform.Find("Thumb").gameObject.SetActive(true);
			GameUI.Btn_LoudSpeaker.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_Lucky.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_Trusteeship.GetComponent<UIButton>().isEnabled=true;
			GameUI.Btn_TrusteeshipCancel.GetComponent<UIButton>().isEnabled=true;
			// This enables every buy-props button and hides every prop tip label, the reverse of
			// what GameBtnCancelDisPlay does.
			for(int i=0;i<PropsPanel.List_BtnBuyProps.Count;i++)
			{
				PropsPanel.List_BtnBuyProps[i].GetComponent<UIButton>().isEnabled=true;
			}
			for(int i=0;i<PropsPanel.List_Label_Tips.Count;i++)
			{
				PropsPanel.List_Label_Tips[i].SetActive(false);
			}
			// This runs last, so any prop button state it sets overrides the loop above.
			isshowPropsBtn();
		}
	}
	//取消
	public void GameBtnCancelDisPlay()
	{
			// Unlike GameBtnDisPlay there is no guard, and the video, confirm and trusteeship
			// buttons are disabled whatever their flags say.
			GameUI.Btn_Addcount.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_Addline.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_ExitGame.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_MyBank.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_HelpGame.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_VedioGame.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_MyBank.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_Ranklist.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_SuperBet.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_Minusline.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_Minuscount.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_PropsGame.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_TaskGame.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_Setting.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_Trusteeship.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_TrusteeshipCancel.GetComponent<UIButton>().isEnabled=false;
			GameUI.Slider_Count.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameUI.Slider_Count.gameObject.GetComponent<UISlider>().enabled=false;
			GameUI.Slider_Count.transform.Find("Foreground").gameObject.SetActive(false);
			GameUI.Slider_Count.transform.Find("Thumb").gameObject.SetActive(false);
			GameUI.Btn_LoudSpeaker.GetComponent<UIButton>().isEnabled=false;
			GameUI.Btn_Lucky.GetComponent<UIButton>().isEnabled=false;
			for(int i=0;i<PropsPanel.List_BtnBuyProps.Count;i++)
			{
				PropsPanel.List_BtnBuyProps[i].GetComponent<UIButton>().isEnabled=false;
			}
			for(int i=0;i<PropsPanel.List_Label_Tips.Count;i++)
			{
				// Prop tips stay visible for as long as the buy buttons are disabled.
				PropsPanel.List_Label_Tips[i].SetActive(true);
		}
	}
	#endregion
	#region 帮助面板
	/// <summary>
	/// The page label's text is the only record of the current page. Page n shows Go_Bg_Help[n-1]
	/// and hides the rest, so this tab jumps to page 1, index 0.
	/// </summary>
	private void OnToogle_IntroduceClick(GameObject go)
	{
		HelpUI.Label_CurrentPage.text="1";
		for (int i = 0; i < HelpUI.Go_Bg_Help .Length ; i++)
		{
			// The label is parsed again on every pass. For example, text "2" activates only index
			// 1.
			if(i==int.Parse(HelpUI.Label_CurrentPage.text)-1)
			{
				HelpUI.Go_Bg_Help[i].SetActive(true);
			}
			else
			{
				HelpUI.Go_Bg_Help[i].SetActive(false);
			}
		}
		ButtonColorControl();
	}
	/// <summary>
	/// This is the same as the introduce tab but jumps to page 2, index 1.
	/// </summary>
	private void OnToggle_ExplainClick(GameObject go)
	{
		HelpUI.Label_CurrentPage.text="2";
		for (int i = 0; i < HelpUI.Go_Bg_Help .Length ; i++)
		{
			if(i==int.Parse(HelpUI.Label_CurrentPage.text)-1)
			{
				HelpUI.Go_Bg_Help[i].SetActive(true);
			}
			else
			{
				HelpUI.Go_Bg_Help[i].SetActive(false);
			}
		}
		ButtonColorControl();
	}
	private void OnBtn_CloseHelpClick(GameObject go)
	{
		HelpUI.Go_HelpPanel.SetActive(false);
		isTrusteeship();
	}
	private void OnBtn_PageDownClick(GameObject go)
	{
		// The increment happens only while the page is below 5, so 4 becomes 5 and 5 stays 5. If
		// Go_Bg_Help has fewer entries than the page number, no background is shown.
		if(int.Parse(HelpUI.Label_CurrentPage.text)<4+1)
		{
			HelpUI.Label_CurrentPage.text = (int.Parse(HelpUI.Label_CurrentPage.text)+1).ToString();
		}
		
		for (int i = 0; i < HelpUI.Go_Bg_Help .Length ; i++)
		{
			if(i==int.Parse(HelpUI.Label_CurrentPage.text)-1)
			{
				HelpUI.Go_Bg_Help[i].SetActive(true);
			}
			else
			{
				HelpUI.Go_Bg_Help[i].SetActive(false);
			}
		}
		
		ButtonColorControl();
		
	}
	
	private void OnBtn_PageUpClick(GameObject go)
	{
		// The decrement happens only while the page is above 1, so 2 becomes 1 and 1 stays 1.
		if(int.Parse( HelpUI.Label_CurrentPage.text)>2-1)
		{	
			HelpUI.Label_CurrentPage.text = (int.Parse(HelpUI.Label_CurrentPage.text)-1).ToString();
		}
		
		for (int i = 0; i < HelpUI.Go_Bg_Help .Length ; i++)
		{
			if(i==int.Parse(HelpUI.Label_CurrentPage.text)-1)
			{
				HelpUI.Go_Bg_Help[i].SetActive(true);
			}
			else
			{
				HelpUI.Go_Bg_Help[i].SetActive(false);
			}
		}
		
		ButtonColorControl();
	}
	/// <summary>
	/// This disables Page Up on page 1 and Page Down when the current page equals the total in
	/// Label_Pages. Both labels must hold plain integers, or int.Parse throws FormatException.
	/// </summary>
	private void ButtonColorControl()
	{
		if(int.Parse(HelpUI.Label_CurrentPage.text)==1)
		{
			HelpUI.Btn_PageUp.GetComponent<UIButton>().isEnabled=false;
		}
		else
		{
			HelpUI.Btn_PageUp.GetComponent<UIButton>().isEnabled=true;
		}
		if(int.Parse(HelpUI.Label_CurrentPage.text)==int.Parse(HelpUI.Label_Pages.text))
		{
			HelpUI.Btn_PageDown.GetComponent<UIButton>().isEnabled=false;
		}
		else
		{
			HelpUI.Btn_PageDown.GetComponent<UIButton>().isEnabled=true;
		}
	}
	#endregion
	#region 退出游戏
	//	移动端，返回大厅
	void OnBtn_BackHallClick (GameObject go)
	{
		// The exit message is sent before the level is finished and the "2_Hall" scene is loaded,
		// because loading the scene tears down this object.
		JsonEvent.SendJsonMsg(MsgID.BSFB.EXIT_BSFB);
		
		PluginsSDK.FinishLevel("Game_Phone");
		
		Application.LoadLevel("2_Hall");
	}
	#endregion
	#region 任务界面

	void OnBtn_CloseTaskClick (GameObject _go)
	{
		TaskUI.Go_TaskPanel.SetActive(false);
		isTrusteeship();
	}
	void OnBtn_ReceiveGameClick (GameObject _go)
	{
		// When no phone is bound ("0") and binding is switched on (1), the binding panel opens and
		// no receive request is sent.
		if(GlobalClass.HallClass.str_BindingPhone=="0"&&GlobalClass.HallClass.int_OpenBinding==1)
		{
			BindingPanel.bindingPanel.BindingUI.Go_BindingPanel.SetActive(true);
		}
		else
		{
			
			JsonEvent.getInstance().SendJsonMsg("KEY","1",MsgID.BSFB.RECEIVE_MONEY);
		} 
	}
	#endregion
	#region 排行榜
	//	奖池切换
	void OnToggle_AwardFixedClick (GameObject _go)
	{
		// Type "5" is requested only while the fixed-award list is empty; otherwise the rows
		// already built are shown again. Fixed-award rows live in panel 4.
		if(Go_RanklistInfoList_GDJ.Count==0)
		{
			JsonEvent.getInstance().SendJsonMsg("TopType","5",MsgID.BSFB.TOP_MSG);
		}
		RanklistUI.Toggle_AwardFixed.value=true;;
		RanklistUI.Go_Panel_Ranklist[3].SetActive(false);
		RanklistUI.Go_Panel_Ranklist[4].SetActive(true);
	}
	
	void OnToggle_JackPotClick (GameObject _go)
	{
		// This mirrors the fixed-award tab: type "4" is requested only while the jackpot list is
		// empty, and its rows live in panel 3.
		if(Go_RanklistInfoList_LJJ.Count==0)
		{
			JsonEvent.getInstance().SendJsonMsg("TopType","4",MsgID.BSFB.TOP_MSG);
		}
		RanklistUI.Toggle_JackPot.value=true;
		RanklistUI.Go_Panel_Ranklist[3].SetActive(true);
		RanklistUI.Go_Panel_Ranklist[4].SetActive(false);
	}
	//	充值按钮
	public void OnRanklistBtn_PayClick (GameObject _go)
	{
		// The pay button reuses the props handler and passes this component's own GameObject, not
		// the clicked one.
		OnBtn_PropsGameClick(gameObject);
	}
	//	排行榜领取奖励按钮
	void OnBtn_ReceiveClick (GameObject _go)
	{
		Debug.Log("领取奖励按钮");
		// The player's own rank string is sent as KEY in the award request.
		JsonEvent.getInstance().SendJsonMsg("KEY", GlobalClass.Ranklist.str_Ranklist_MyRanklist, MsgID.BSFB.AWARD_LUCKYSTAR);
	}

	//	关闭排行面板
	void OnBtn_CloseRanklistClick (GameObject _go)
	{
		// Every row object cached in the five lists is destroyed and each list is cleared. This
		// makes each tab's empty-list check request fresh data the next time the panel opens.
		RanklistUI.Go_RanklistPanel.SetActive(false);
		Btn_MyLikeOrUnLikeList.Clear();
		if(Go_RanklistInfoList_CFPH.Count!=0)
		{
			foreach(GameObject go in Go_RanklistInfoList_CFPH )
			{
				Destroy(go);
			}
			Go_RanklistInfoList_CFPH.Clear();
		}
		if(Go_RanklistInfoList_JRXYX.Count!=0)
		{
			foreach(GameObject go in Go_RanklistInfoList_JRXYX )
			{
				Destroy(go);
			}
			Go_RanklistInfoList_JRXYX.Clear();
		}
		if(Go_RanklistInfoList_ZRXYX.Count!=0)
		{
			foreach(GameObject go in Go_RanklistInfoList_ZRXYX )
			{
				Destroy(go);
			}
			Go_RanklistInfoList_ZRXYX.Clear();
		}
		if(Go_RanklistInfoList_LJJ.Count!=0)
		{
			foreach(GameObject go in Go_RanklistInfoList_LJJ )
			{
				Destroy(go);
			}
			Go_RanklistInfoList_LJJ.Clear();
		}
		if(Go_RanklistInfoList_GDJ.Count!=0)
		{
			foreach(GameObject go in Go_RanklistInfoList_GDJ )
			{
				Destroy(go);
			}
			Go_RanklistInfoList_GDJ.Clear();
		}
		// Paging and ranking counters return to 0 so the next load starts over.
		int_Page=0;
		int_Ranking=0;
		isTrusteeship();
		
	}
	#endregion
	#region 关闭提示界面
	/// <summary>
	/// The tip hides itself two seconds after the coroutine starts. Each start runs its own timer,
	/// so two quick tips both hide after the first one's delay ends.
	/// </summary>
	IEnumerator CloseTipPanel()
	{
		yield return new WaitForSeconds(2);
		TipsUI.TipsPanel.SetActive(false);
	}
	#endregion
	#region 视频界面
	
	/// <summary>
	/// This ends a replay. Round counters are reset, the rows are cleared, and the first three
	/// brick values are restored from f_brickBeforeVedio before ShowBrick redraws them.
	/// </summary>
	public void CloseVedioPanel()
	{
		GameUI.Label_WinningScore.gameObject.SetActive(false);
		gameClass.int_currentGroup=0;
		gameClass.int_currentTurn = 0;
		gameClass.int_groupInRound = 0;
		ClearList();
		GlobalClass.GameClass.f_brickArray[0] = gameClass.f_brickBeforeVedio[0];
		GlobalClass.GameClass.f_brickArray[1] = gameClass.f_brickBeforeVedio[1];
		GlobalClass.GameClass.f_brickArray[2] = gameClass.f_brickBeforeVedio[2];
		ShowBrick();
		
		if(GameUI.Go_Slot.activeSelf)
		{
			GameUI.Go_Slot.SetActive(false);
		}
		// Clearing these flags returns the screen to normal play.
		gameClass.isPlayVedio = false;
		gameClass.isSlot = false;
		GlobalClass.GameClass.isShowPlay = false;
		
	}
	
	public void OnBtn_UpClick(GameObject go)
	{
		// Only a title that is exactly empty is rejected; a title of spaces passes. The tip is
		// shown without its confirm button, closes after two seconds, and the upload stops.
		if(UpLoadingUI.Input_VedioTitle.value==string.Empty||UpLoadingUI.Input_VedioTitle.value==string.Empty)
		{
			TipsUI.Label_Tips.text = "标题不能为空";
			TipsUI.TipsPanel.SetActive(true);
			TipsUI.Btn_TipsSure.SetActive(false);
			StartCoroutine("CloseTipPanel");	
			return;
			
		}
		// Empty pieces are dropped when splitting on '&', so "a&&b&" gives 2 fields. The upload
		// goes ahead only with exactly 18 fields.
		string[] str_UpDataArray = GlobalClass.GameClass.str_Game_UpDataBy102.Split(new char[]{'&'},System.StringSplitOptions.RemoveEmptyEntries);
		if(str_UpDataArray.Length!=18)
		{
			Debug.Log(str_UpDataArray.Length);
			TipsUI.Label_Tips.text = "视频格式出错,\n\r请选择其他视频上传";
			TipsUI.TipsPanel.SetActive(true);
			TipsUI.Btn_TipsSure.SetActive(false);
			StartCoroutine("CloseTipPanel");	
			return ;
			
		}
		// The title and the raw recorded string are sent under the keys VedioTitle and VedioCode.
		JsonEvent.getInstance().SendJsonMsg("VedioTitle", "VedioCode", UpLoadingUI.Input_VedioTitle.value, GlobalClass.GameClass.str_Game_UpDataBy102, MsgID.BSFB.UPLOAD_VEDIOCODE);
	}
	void OnBtn_CloseUpLoadingClick (GameObject go)
	{
		UpLoadingUI.Go_UpLoadingPanel.SetActive(false);
	}
	
	/// <summary>
	/// The current round is cleared first: leftover pieces are shown, group objects get an upward
	/// velocity of 1.2, and a running slot is stopped. One second is allowed for this before the
	/// replay starts.
	/// </summary>
	IEnumerator PlayVedio(string recording)
	{
		if(pieceList!=null&&pieceList.Count!=0)
		{
			ShowSpit();
		}
		if(groupBallanceList!=null)
		{
			foreach(GameObject go in groupBallanceList)
			{
				go.rigidbody.velocity = new Vector3(0,1.2f,0);
			}
		}
		if(gameClass.isSlot)
		{
			StopSlotEnd();
		}
		yield return new WaitForSeconds(1);
		GameUI.Label_WinningScore.gameObject.SetActive(false);
		gameClass.int_currentGroup=0;
		gameClass.int_currentTurn = 0;
		gameClass.int_groupInRound = 0;
		ClearList();
		// The recording is wrapped as a BET message with AssistantID 0, so the replay runs through
		// the same OnExtensionResponse path as a live bet reply.
		SocketClass.MessageStruct message;
		message = new SocketClass.MessageStruct();
		message.MainID = MsgID.BSFB.BET;
		message.AssistantID = 0;
		message.Data = ComClass.StringToByte(recording);
		OnExtensionResponse(message);
	}
	
	/// <summary>
	/// The round is saved as a recording only when the piece count is strictly above its group
	/// type's threshold. For example, type "2" with "11" saves (11 &gt; 10), but "10" does not.
	/// Unlisted group types never save, and a non-numeric count makes int.Parse throw.
	/// </summary>
	private void VedioData(string groupType,string PieceAccount)
	{
		int area = int.Parse(PieceAccount);
		switch(groupType)
		{
		case "1":
		case "22":	
			
			if (area > 12)
			{
				SetVedioData();
			}
			break;
		case "2":
		case "13":
		case "24":
			if (area > 10)
			{
				SetVedioData();
			}
			break;
		case "3":
		case "14":
			if (area > 9)
			{
				SetVedioData();
			}
			break;
		case "4":
		case "25":
			if (area > 8)
			{
				SetVedioData();
			}
			break;
		case "5":
			
			if (area > 6)
			{
				SetVedioData();
			}
			break;
		case "11":
			if (area > 13)
			{
				SetVedioData();
			}
			break;
		case "12":
		case "23":
			if (area > 11)
			{
				
				SetVedioData();
			}
			break;
		case "15":
			if (area > 7)
			{
				SetVedioData();
			}
			break;
		case "21":
			if (area > 14)
			{
				SetVedioData();
			}
			break;
		}
	}
	
	/// <summary>
	/// Nothing happens if this round's key is already stored, so the same recording is never listed
	/// twice.
	/// </summary>
	private void SetVedioData ()
	{
		if(!SaveDate.HasKey(GlobalClass.GameClass.str_Game_DataBy102Key))
		{
			SaveDate.SetString(GlobalClass.GameClass.str_Game_DataBy102Key,GlobalClass.GameClass.str_Game_DataBy102Value);
			// The account's key list is read from storage. The Reverse, Add, Reverse steps put the
			// new key first and keep the rest in order. For example, stored "k1&k2&" plus k3
			// becomes k3, k1, k2.
			VedioKeyList = new List<string>(SaveDate.GetString(GlobalClass.UserInfo.str_lastUserAccount+"MyVedioKey").Split(new char[]{'&'},System.StringSplitOptions.RemoveEmptyEntries));
			VedioKeyList.Reverse();
			VedioKeyList.Add(GlobalClass.GameClass.str_Game_DataBy102Key);
			VedioKeyList.Reverse();
			string joinedKeys = string.Empty;
			foreach(string key in VedioKeyList)
			{
				// Each key gets a trailing '&', which the RemoveEmptyEntries split on the next
				// read discards.
				joinedKeys += key+"&";
			}
			GlobalClass.GameClass.str_Game_VedioKey = joinedKeys;
			// The key list is saved under the account name plus "MyVedioKey", so each account keeps
			// its own recordings.
			SaveDate.SetString(GlobalClass.UserInfo.str_lastUserAccount+"MyVedioKey",GlobalClass.GameClass.str_Game_VedioKey);
		}
	}
	
	
	#endregion
	#region 排行榜
	//	排行榜
	void OnToggle_RanklistClick (GameObject _go)
	{
		// Only the checked toggle's panel and label are shown, and every unchecked index is hidden
		// in the same pass.
		for(int i=0;i<RanklistUI.Toggle_Ranklist.Length;i++)
		{
			if(RanklistUI.Toggle_Ranklist[i].value)
			{
				// 先判断需不需要请求后台数据再显示
				if((i==0&&Go_RanklistInfoList_CFPH.Count==0)||(i==1&&Go_RanklistInfoList_JRXYX.Count==0)||(i==2&&Go_RanklistInfoList_ZRXYX.Count==0))
				{
					// Tabs 0 to 2 fetch with TopType i+1 (1 to 3). The toggle is disabled until
					// Toggle_RanklistClick re-enables it 0.8 seconds later, which blocks repeated
					// requests while the first one is pending.
					JsonEvent.getInstance().SendJsonMsg("TopType",(i+1).ToString(),170);
					RanklistUI.Toggle_Ranklist[i].GetComponent<UIButton>().isEnabled = false;
					StartCoroutine("Toggle_RanklistClick");
				}
				RanklistUI.Go_Panel_Ranklist[i].SetActive(true);
				RanklistUI.Label_RanklistPanel[i].gameObject.SetActive(true);
				if(i==0)
				{
					//更改右下角的个人排名
					RanklistUI.Label_MyRanklistInfo_CFPH.gameObject.SetActive(true);
					RanklistUI.Label_MyRanklistInfo_JRXYX_Tips.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_JRXYX.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_ZRXYX.gameObject.SetActive(false);
					
					//排行榜领取奖励按钮
					RanklistUI.Btn_Receive.gameObject.SetActive(false);
					
					//判断是否打开了商城开关
					RanklistUI.Btn_Pay.SetActive(GlobalClass.SDKType.bShowShop);

					//奖池
					RanklistUI.Toggle_JackPot.gameObject.SetActive(false);
					RanklistUI.Toggle_AwardFixed.gameObject.SetActive(false);
					// Panel 4 is the fixed-award list that tab 3 shows, so leaving tab 3 for this
					// tab hides it explicitly.
					if(RanklistUI.Go_Panel_Ranklist[4].activeSelf)
					{
						RanklistUI.Go_Panel_Ranklist[4].SetActive(false);
					}
				}
				else if(i==1)
				{
					//更改右下角的个人排名
					RanklistUI.Label_MyRanklistInfo_ZRXYX.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_JRXYX_Tips.gameObject.SetActive(true);
					RanklistUI.Label_MyRanklistInfo_JRXYX.gameObject.SetActive(true);
					RanklistUI.Label_MyRanklistInfo_CFPH.gameObject.SetActive(false);
					
					//排行榜领取奖励按钮
					RanklistUI.Btn_Receive.gameObject.SetActive(false);
					
					//充值
					RanklistUI.Btn_Pay.gameObject.SetActive(false);
					//奖池
					RanklistUI.Toggle_JackPot.gameObject.SetActive(false);
					RanklistUI.Toggle_AwardFixed.gameObject.SetActive(false);
					if(RanklistUI.Go_Panel_Ranklist[4].activeSelf)
					{
						RanklistUI.Go_Panel_Ranklist[4].SetActive(false);
					}
				}
				else if(i==2)
				{
					//更改右下角的个人排名
					RanklistUI.Label_MyRanklistInfo_ZRXYX.gameObject.SetActive(true);
					RanklistUI.Label_MyRanklistInfo_JRXYX_Tips.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_JRXYX.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_CFPH.gameObject.SetActive(false);
					
					//排行榜领取奖励按钮
					RanklistUI.Btn_Receive.gameObject.SetActive(true);
					
					//充值
					RanklistUI.Btn_Pay.gameObject.SetActive(false);
					//奖池
					RanklistUI.Toggle_JackPot.gameObject.SetActive(false);
					RanklistUI.Toggle_AwardFixed.gameObject.SetActive(false);
					if(RanklistUI.Go_Panel_Ranklist[4].activeSelf)
					{
						RanklistUI.Go_Panel_Ranklist[4].SetActive(false);
					}
				}
				else if(i==3)
				{
					//更改右下角的个人排名
					RanklistUI.Label_MyRanklistInfo_ZRXYX.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_JRXYX_Tips.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_JRXYX.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_CFPH.gameObject.SetActive(false);
					
					//排行榜领取奖励按钮
					RanklistUI.Btn_Receive.gameObject.SetActive(false);
					
					//充值
					RanklistUI.Btn_Pay.gameObject.SetActive(false);
					//奖池
					RanklistUI.Toggle_JackPot.gameObject.SetActive(true);
					RanklistUI.Toggle_AwardFixed.gameObject.SetActive(true);
					// The loop has just shown panel 3, but this call hides it again and shows
					// panel 4, so tab 3 always opens on the fixed-award list and may request type
					// "5".
					OnToggle_AwardFixedClick(gameObject);
				}
				else
				{
					// An index above 3 hides all the personal-rank labels and extra buttons and
					// shows only its own panel and label.
					RanklistUI.Label_MyRanklistInfo_CFPH.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_ZRXYX.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_JRXYX_Tips.gameObject.SetActive(false);
					RanklistUI.Label_MyRanklistInfo_JRXYX.gameObject.SetActive(false);
					
					//排行榜领取奖励按钮
					RanklistUI.Btn_Receive.gameObject.SetActive(false);
					
					//充值
					RanklistUI.Btn_Pay.gameObject.SetActive(false);
					//奖池
					RanklistUI.Toggle_JackPot.gameObject.SetActive(false);
					RanklistUI.Toggle_AwardFixed.gameObject.SetActive(false);
				}
				
			}
			else
			{
				RanklistUI.Go_Panel_Ranklist[i].SetActive(false);
				RanklistUI.Label_RanklistPanel[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// After the delay every disabled toggle is re-enabled, not only the one that sent the request.
	/// </summary>
	IEnumerator Toggle_RanklistClick()
	{
		yield return new WaitForSeconds(0.8f);
		for(int i=0;i<RanklistUI.Toggle_Ranklist.Length;i++)
		{
			if(RanklistUI.Toggle_Ranklist[i].GetComponent<UIButton>().isEnabled==false)
			{
				RanklistUI.Toggle_Ranklist[i].GetComponent<UIButton>().isEnabled = true;
			}
		}
	}
	
	#endregion
}
