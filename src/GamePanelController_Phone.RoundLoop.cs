/*
 * Drives the phone game panel's round loop. MyUpdate is a never-ending coroutine that polls flags
 * raised elsewhere (GlobalClass statics and gameClass), acts on each, and usually clears it. A
 * round moves through these flags and Invoke timers: isnewRound builds the board and schedules
 * NewGroup or ShowRoundBallance. NewGroup raises isnewGroup, whose handler explodes a group or the
 * digger and schedules the next group or a refill fall. FallBallance and DiggerFallBallance then
 * pick the next group or ShowRoundBallance, which settles the score, level, slot, auto-pay and
 * newbie steps. f_upFallDelayTime, set by ShowUpFall, times the calls that follow a fall.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using LitJson;

public partial class GamePanelController_Phone : MonoBehaviour {
	
	/// <summary>
	/// Each pass handles every raised flag in a fixed order, then waits a tiny interval, so the
	/// loop runs about once per frame; a yield inside any branch pauses all the polling below it.
	/// </summary>
	IEnumerator MyUpdate () {
		while(true){
			if(GlobalClass.Ranklist.isCreatRanklistInfo){
				GlobalClass.Ranklist.isCreatRanklistInfo = false;
				CreateRanklistInfo();
			}
			
			// The public replay data has every '&' turned into '%' before it is played; the
			// player's own replay data is passed unchanged.
			if(GlobalClass.GameClass.isPlayPublicVedio){
				GlobalClass.GameClass.isPlayPublicVedio = false;
				StartCoroutine(PlayVedio(GlobalClass.GameClass.str_PublicVedioDataBy102.Replace('&','%')));
			}
			
			if(GlobalClass.GameClass.isPlayMyVedio){
				GlobalClass.GameClass.isPlayMyVedio = false;
				StartCoroutine(PlayVedio(GlobalClass.GameClass.str_MyVedioData));
			}
			
			// 退出提示确认按钮
			if(GlobalClass.GameClass.isOpenExitSurePanel){
				// This check runs on every pass while the panel is open, so the confirm sprite
				// follows the slider; only a value of exactly 1 selects the other sprite.
				if(ExitSureUI.Slider_Exit.value == 1){
					ExitSureUI.Thumb_Sure.GetComponent<UISprite>().spriteName = "UIBtn_13";
				} else {
					ExitSureUI.Thumb_Sure.GetComponent<UISprite>().spriteName = "UIBtn_12";
				}
			}
			
			// 支付面板打开显示支付错误提示
			if(PayChoicePanel.isOpenPayShowError){
				// Shows a tip with no confirm button and a fixed error code, started through
				// ShowTip like the other tip paths in this loop.
				PayChoicePanel.isOpenPayShowError = false;
				TipsUI.TipsPanel.SetActive(true);
				TipsUI.Btn_TipsSure.SetActive(false);
				gameClass.isshowTip = true;
				gameClass.str_errorCause = "35";
				StartCoroutine("ShowTip");
			}
			
			// ios支付结果回调
			if(GlobalPanel.isPayiOS){
				GlobalPanel.isPayiOS = false;
				TipsUI.TipsPanel.SetActive(true);
				TipsUI.Label_Tips.text = GlobalPanel.str_PayiOSError;
				TipsUI.Btn_TipsSure.SetActive(true);
				GlobalPanel.isPayError = true;
			}
			
			// 显示支付提示
			if(GlobalPanel.isShowPayTip){
				// 点卡支付取消/点数购买道具取消/点数不足
				if(GlobalClass.PayInfo.str_Pay_errorCause == "9000" || GlobalClass.PayInfo.str_Pay_errorCause == "1001"){
					gameClass.str_errorCause = "30";
					//连接YeePay服务器
					PluginsSDK.Pay(GlobalClass.PayInfo.double_PayMoney,GlobalClass.PayInfo.double_PayScore);
				}
				// 点卡支付商家验签失败
				else if(GlobalClass.PayInfo.str_Pay_errorCause == "8000" || GlobalClass.PayInfo.str_Pay_errorCause == "1004"){
					gameClass.str_errorCause = "31";
				}
				// 点卡已使用/点数扣除失败
				else if(GlobalClass.PayInfo.str_Pay_errorCause == "4000" || GlobalClass.PayInfo.str_Pay_errorCause == "1002"){
					gameClass.str_errorCause = "32";
				}
				// 网络连接失败
				else if(GlobalClass.PayInfo.str_Pay_errorCause == "6001" || GlobalClass.PayInfo.str_Pay_errorCause == "1003"){
					gameClass.str_errorCause = "33";
				}
				// 支付结果确认中
				else if(GlobalClass.PayInfo.str_Pay_errorCause == "6002"){
					gameClass.str_errorCause = "34";
				}
				else{
					gameClass.str_errorCause = "32";
				}
				debug.Log("GlobalClass.PayInfo.str_Pay_errorCause:"+GlobalClass.PayInfo.str_Pay_errorCause+"____str_errorCause:"+gameClass.str_errorCause);
				TipsUI.TipsPanel.SetActive(true);
				TipsUI.Btn_TipsSure.SetActive(true);
				gameClass.isshowTip = true;
				StartCoroutine("ShowTip");
				// The flag is cleared only after the tip is started, so the mapping runs once per
				// raised flag.
				GlobalPanel.isShowPayTip = false;
			}
			
			if(gameClass.isupdateScore){
				//展示回放状态下不要设置Label上的值
				if(!gameClass.isPlayVedio){
					UpdateLastScore();
				}
				gameClass.isupdateScore = false;
			}
			
			if(gameClass.isenoughfunds){
				TipsUI.TipsPanel.SetActive(true);
				gameClass.str_errorCause = "1";
				// f_publicTime is reset to 0 here and in the bankruptcy tip below, but not in the
				// payment tips above.
				gameClass.f_publicTime = 0;
				gameClass.isshowTip = true;
				StartCoroutine("ShowTip");
				gameClass.isenoughfunds = false;
			}
			
			if(GlobalClass.TaskClass.isUpdateTaskInfo){
				// 每日免费领取
				if(GlobalClass.TaskClass.str_TaskType == "0"){
					// Only values "0" and non-"0" are told apart; any other count is shown as
					// remaining chances.
					if(GlobalClass.TaskClass.str_ReceiveTimes != "0"){
						TaskUI.Label_ReceiveTimes.text = "今天还剩余 "+GlobalClass.TaskClass.str_ReceiveTimes+" 次免费领取点数机会";
					} else if(GlobalClass.TaskClass.str_ReceiveTimes == "0"){
						TaskUI.Label_ReceiveTimes.text = "今天免费领取次数已达上限";
					}
					// If int_OpenBinding is neither 0 nor 1, the conditions label keeps its
					// previous text.
					if(GlobalClass.HallClass.int_OpenBinding == 0){
						TaskUI.Label_ReceiveConditions.text = "领取条件：总点数(包括保险箱点数)\n\r少于"+GlobalClass.TaskClass.str_ReceiveConditions+"并且没有摆擂台";
					} else if(GlobalClass.HallClass.int_OpenBinding == 1){
						TaskUI.Label_ReceiveConditions.text = "领取条件：绑定手机后总点数(包括保险箱点数)\n\r少于"+GlobalClass.TaskClass.str_ReceiveConditions+"并且没有摆擂台";
					}
					TaskUI.Label_ReceiveScore.text = GlobalClass.TaskClass.str_ReceiveScore + "点数";
				}
				// 破产补助
				else if(GlobalClass.TaskClass.str_TaskType == "1"){
					// Each server message maps to one tip code; an unknown message gets the same
					// code as case "3".
					switch(GlobalClass.TaskClass.str_TaskMssage){
						case "0":	// 奖励领取成功
							gameClass.str_errorCause = "40";
							break;
						case "1":	// 未绑定手机
							gameClass.str_errorCause = "41";
							break;
						case "2":	// 点数大于设定值
							gameClass.str_errorCause = "42";
							break;
						case "3":	// 没有摆擂台
							gameClass.str_errorCause = "43";
							break;
						case "4":	// 日到期数量上限
							gameClass.str_errorCause = "44";
							break;
						case "5":	// 日领取数量上限
							gameClass.str_errorCause = "45";
							break;
						case "6":	// 总到期数量上限
							gameClass.str_errorCause = "46";
							break;
						case "7":	// 总领取数量上限
							gameClass.str_errorCause = "47";
							break;
						default:
							gameClass.str_errorCause = "43";
							break;
					}
					TipsUI.TipsPanel.SetActive(true);
					TipsUI.Btn_TipsSure.SetActive(false);
					gameClass.isshowTip = true;
					gameClass.f_publicTime = 0;
					StartCoroutine("ShowTip");
				}
				GlobalClass.TaskClass.isUpdateTaskInfo = false;
			}
			
			// 彩条喇叭从后台查询出数据最终在这个类中显示
			if(gameClass.isLoudSpeaker && LoudSpeakerList_StrGame.Count > 0 && !GlobalClass.UserInfo.isNewbie){
				if(gameClass.str_LoudSpeaker_type == "3"){
					if(!GameUI.Go_Slot_Sprite.activeSelf){
						GameUI.Go_Slot_Sprite.SetActive(true);						
					}
				}
				
				LoudSpeakerList_StrGame[0] = LoudSpeakerList_StrGame[0].Replace('\n','\u0008').Replace(' ','\u0008');
				// The text is wrapped in NGUI colour markup: the colour code opens it and "[-]"
				// closes it.
				GameUI.Label_LoudSpeaker.text = "["+gameClass.str_LoudSpeaker_Color+"]"+LoudSpeakerList_StrGame[0]+"[-]";
				// The template label is cloned, not moved, so every message gets its own object
				// under the speaker panel, tracked in LoudSpeakerList_Game.
				GameObject _go_LoudSpeaker = (GameObject)Instantiate(GameUI.Label_LoudSpeaker.gameObject,GameUI.Label_LoudSpeaker.transform.localPosition,Quaternion.identity);
				if(gameClass.str_LoudSpeaker_VIPorNO == "1"){
					_go_LoudSpeaker.transform.Find("Sprite").gameObject.SetActive(true);
				}
				_go_LoudSpeaker.transform.parent = GameUI.Go_LoudSpeakerPanel.transform;
				_go_LoudSpeaker.transform.localScale = Vector3.one;
				LoudSpeakerList_Game.Add(_go_LoudSpeaker);
				LoudSpeakerList_StrGame.Remove(LoudSpeakerList_StrGame[0]);
				if(!GameUI.Go_Sprite_LoudSpeakerBg.activeSelf){
					GameUI.Go_Sprite_LoudSpeakerBg.SetActive(true);
				}
				
				// The LoudSpeaker coroutine is started only when this clone is the only entry in
				// LoudSpeakerList_Game; later clones join the list without a second start.
				if(LoudSpeakerList_Game.Count == 1){
					gameClass.f_LoudSpeakerTime = 0;
					StartCoroutine("LoudSpeaker");
				}
			}
			
			// 显示领取排行榜奖励消息
			if(gameClass.isShowRecieveRanklistCount){
				gameClass.isShowRecieveRanklistCount = false;
				// For type "0" the receive button is enabled exactly when isReceive is true; type
				// "1" shows a tip instead, and other types do nothing.
				if(GlobalClass.Ranklist.str_ReceiveType == "0"){
					if(GlobalClass.Ranklist.isReceive){
						RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled = true;
					} else if(!GlobalClass.Ranklist.isReceive){
						RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled = false;
					}
				} else if(GlobalClass.Ranklist.str_ReceiveType == "1"){
					gameClass.isshowTip = true;
					TipsUI.TipsPanel.SetActive(true);
					TipsUI.Btn_TipsSure.SetActive(false);
					StartCoroutine("ShowTip");
				}
			}
			
			// 更新道具的使用次数
			if(gameClass.isUpdatePropsAmount){
				gameClass.isUpdatePropsAmount = false;
				UpdatePropsAmount();
			}

			// 显示道具信息
			if(gameClass.isShowPropsTips){
				gameClass.isshowTip = true;
				TipsUI.TipsPanel.SetActive(true);
				TipsUI.Btn_TipsSure.SetActive(false);
				StartCoroutine("ShowTip");
				gameClass.isShowPropsTips = false;
			}

			if (gameClass.isnewRound){
              // The literal string "null" is checked, not a null reference. Newbies and replays
              // skip this block.
              if(!GlobalClass.UserInfo.isNewbie && !gameClass.isPlayVedio && GlobalClass.GameClass.str_groupBallanceData != "null"){
					// Entries are split on ';' and then on ','. For example, "a,b;c,d" gives
					// VedioData("a","b") and VedioData("c","d"). Every entry needs at least two
					// comma fields, or indexing [1] throws.
					string[] str_groupBallanceData1 = GlobalClass.GameClass.str_groupBallanceData.Split(new[]{';'},StringSplitOptions.RemoveEmptyEntries);
					int _length =  str_groupBallanceData1.Length;
					string[][] str_groupBallanceData2 = new string[_length][];
					string[] str_groupBallanceData00 = new string[_length];
					string[] str_groupBallanceData01 = new string[_length];
					for (var i = 0; i < _length; i++) {
						//用“，”分割每2位 之前已用“;”分割
						str_groupBallanceData2[i] = str_groupBallanceData1[i].Split(new[]{','},StringSplitOptions.RemoveEmptyEntries);
						str_groupBallanceData00[i] = str_groupBallanceData2[i][0];
						str_groupBallanceData01[i] = str_groupBallanceData2[i][1];
						VedioData(str_groupBallanceData00[i],str_groupBallanceData01[i]);
					}
				}	
				gameClass.turnDesData = GetTurnDesData(GlobalClass.GameClass.str_turnDesData);
				ShowLevel();
				CreateAndShow(GlobalClass.GameClass.str_init,GlobalClass.GameClass.str_suppliment);//创建背景图
				ShowBrick();//砖的个数
				// int_groupInRound counts the groups exploded in this round and is increased in
				// the isnewGroup branch.
				gameClass.int_groupInRound = 0;

				//新手引导
				if(GlobalClass.UserInfo.isNewbie){
					// These yields suspend MyUpdate itself. Step 2 holds the whole loop for 3
					// seconds and step 3 for 4 seconds, so no other flag is handled meanwhile.
					// Steps 4 to 7 do nothing here.
					switch(int_NewBitID){
					case 2:
						yield return new WaitForSeconds(1f);
						GameUI.Bg_NewBie.SetActive(true);
						GameUI.Bg_NewBie.transform.localPosition = new Vector3(-12,135,0);
						GameUI.Go_Arrow_NewBie.transform.localPosition = new Vector3(-12,60,0);
						GameUI.Label_NewBie.text = "[00FF00]拍出[F6FF00]4个[-]        连线\n\r横竖相邻不少于4个时即可中奖[-]";
						GameUI.Go_Jewel_NewBie.transform.localPosition = new Vector2(14,16);
						GameUI.Go_Tips_NewBie.SetActive(true);
						GameUI.Go_Jewel_NewBie.SetActive(true);
						GameUI.Go_Drill_NewBie.SetActive(false);
						GameUI.Go_Bricks_NewBie.SetActive(false);
						yield return new WaitForSeconds(2f);
						break;
					case 3:
						yield return new WaitForSeconds(1f);
						GameUI.Bg_NewBie.SetActive(true);
						GameUI.Go_Arrow_NewBie.SetActive(true);
						GameUI.Bg_NewBie.transform.localPosition = new Vector3(-12,135,0);
						GameUI.Go_Arrow_NewBie.transform.localPosition = new Vector3(15,60,0);
						GameUI.Go_Drill_NewBie.SetActive(true);
						GameUI.Go_Bricks_NewBie.SetActive(true);
						GameUI.Go_Jewel_NewBie.SetActive(false);
						GameUI.Go_Drill_NewBie.transform.localPosition = new Vector2(-90,2);
						GameUI.Go_Bricks_NewBie.transform.localPosition = new Vector2(86,1);
						GameUI.Go_Arrow_NewBie.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,0);
						GameUI.Label_NewBie.text = "[00FF00]爆炸消除一个[-]";
						yield return new WaitForSeconds(3f);
						GameUI.Go_Drill_NewBie.transform.localPosition = new Vector2(-110,2);
						GameUI.Go_Bricks_NewBie.transform.localPosition = new Vector2(1.5f,1);
						GameUI.Go_Arrow_NewBie.transform.localPosition = new Vector3(194,175,0);
						GameUI.Go_Arrow_NewBie.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,-90);
						GameUI.Label_NewBie.text = "[00FF00]    爆完[F6FF00]15个[-]        杀入下一关[-]";
						break;
					case 4:
						break;
					case 5:
						break;
					case 6:
						break;
					case 7:
						break;
					}
				}

				// This condition is true when either turnDesData or the digger object exists. Then
				// groups start after a delay that depends on the level; otherwise the round goes
				// straight to its balance. A level outside 0 to 2 schedules neither.
				if (gameClass.turnDesData!= null || (gameClass.turnDesData == null && gameClass.Go_digger_obj != null)){
					if(GlobalClass.GameClass.int_level == 0){
						Invoke("NewGroup", PieceSpeed.Speed.StartNewGroup0);
					}
					else if(GlobalClass.GameClass.int_level == 1){
						Invoke("NewGroup",PieceSpeed.Speed.StartNewGroup1);
					}
					else if(GlobalClass.GameClass.int_level == 2){
						Invoke("NewGroup",PieceSpeed.Speed.StartNewGroup2);
					}
				} 
				else {
					if(GlobalClass.GameClass.int_level == 0){
						Invoke("ShowRoundBallance",PieceSpeed.Speed.StartShowRoundBallance0);
					}
					else if(GlobalClass.GameClass.int_level == 1){
						Invoke("ShowRoundBallance",PieceSpeed.Speed.StartShowRoundBallance1);
					}
					else if(GlobalClass.GameClass.int_level == 2){
						Invoke("ShowRoundBallance",PieceSpeed.Speed.StartShowRoundBallance2);
					}
				}
				// isnewRound is cleared only after any newbie waits, so the branch cannot run
				// twice during them.
				gameClass.isnewRound = false;
			}
			
			if (gameClass.isnewGroup)
			{
				// When a digger exists, it replaces a normal group. Its animation is removed, and
				// one brick is taken from the current level's count, never going below 0.
				if(gameClass.Go_digger_obj != null){
					ShowDiggerExplosion();
					Invoke("DeleteDiggerAni", PieceSpeed.Speed.DeleteDiggerAni);
					if(GlobalClass.GameClass.int_level == 0 && GlobalClass.GameClass.f_brickArray[0]>0){
						GlobalClass.GameClass.f_brickArray[0] --;
					}
					else if(GlobalClass.GameClass.int_level == 1 && GlobalClass.GameClass.f_brickArray[1]>0){
						GlobalClass.GameClass.f_brickArray[1] --;
					} 
					else if(GlobalClass.GameClass.int_level == 2 && GlobalClass.GameClass.f_brickArray[2]>0){
						GlobalClass.GameClass.f_brickArray[2] --;
					}
					ShowBrick();
					Invoke("ShowUpFall", PieceSpeed.Speed.ShowUpFall);
					// DiggerFallBallance reads the f_upFallDelayTime that ShowUpFall leaves
					// behind, so this pair of timers works together.
					Invoke("DiggerFallBallance",PieceSpeed.Speed.DiggerFallBallance);
					gameClass.isnewGroup = false;
				}
				else{
					ShowGroupExplosion();
					ShowGroupBallance();
					Invoke("DeleteAnimation", PieceSpeed.Speed.DeleteAnimation);
					gameClass.int_currentGroup ++;
					gameClass.int_groupInRound ++;
					// Moves to the next group of the current turn until the turn runs out. For
					// example, with 3 groups, after the third int_currentGroup is 3, which is not
					// below 3, so the refill fall and FallBallance follow.
					if (gameClass.int_currentGroup < gameClass.turnDesData[gameClass.int_currentTurn].Length)
					{
						Invoke("NewGroup", PieceSpeed.Speed.NewGroup);
					}
					else{
						Invoke("ShowUpFall", PieceSpeed.Speed.ShowUpFall);
						Invoke("FallBallance", PieceSpeed.Speed.FallBallance);
					}
				}
			gameClass.isnewGroup = false;
			}
			
			
			if(groupBallanceList != null ){
				if(groupBallanceList.Count >= 1 &&
					groupBallanceList.Count <= 6 &&gameClass.isjudgeStop){
					float tempY = 400;
					for(int i = 0;i < groupBallanceList.Count;i++){
						if(groupBallanceList[i].transform.localPosition.y >= tempY){
							groupBallanceList[i].rigidbody.velocity = new Vector3(0,0,0);
							if(i == groupBallanceList.Count-1){
								gameClass.isjudgeStop = false;
							}
							tempY -= 80;
						}
					}
				}
				
				for(var i = 0;i < groupBallanceList.Count;i++){
					GameObject go = groupBallanceList[i];
					// Objects above y = 230 are destroyed, unless only one remains and
					// isremoveBallanceObj is false. Objects between -300 and 230 are held at x =
					// -10.
					if(go.transform.localPosition.y > 230 && (groupBallanceList.Count > 1 || gameClass.isremoveBallanceObj)){
						groupBallanceList.Remove(go);
						Destroy(go);
					} 
					else if(go.transform.localPosition.y < 230){
						if(go.transform.localPosition.y >= -300){
							go.transform.localPosition = new Vector3(-10,go.transform.localPosition.y,0);
						}
					}
				}
			}
			// Unity resumes a WaitForSeconds of this size no sooner than the next frame.
			yield return new WaitForSeconds(0.001f);
		}
	}
	
		//补充下落
	void ShowUpFall(){
		// Reset first, because each piece scheduled below adds FallTime0 to this delay. Callers
		// then use the final total to time what comes after the fall.
		gameClass.f_upFallDelayTime = 0;
		int times = 0;
		List<GameObject> pieceList1 = new List<GameObject>();
		// Scans int_grid+1 rows (y) by int_grid columns (x). It collects every piece whose targetY
		// is lower than its currentY, meaning it still has to fall.
		for(int i = 0; i < GlobalClass.GameClass.int_grid+1; i ++){
			for(int j = 0; j < GlobalClass.GameClass.int_grid; j ++){
				GameObject pieceObj = GetPieceByTargetXY(""+j+"",""+i+"");
				if(pieceObj.GetComponent<Piece>() != null){
					Piece tempPiece = pieceObj.GetComponent<Piece>();
					if(int.Parse(tempPiece.targetY) < int.Parse(tempPiece.currentY)){
						pieceList1.Add(pieceObj);
					}
				}
			}
		}
		
		for(int i = 0;i < pieceList1.Count;i++){
			bool setSupplimentFall = false;
			// Picks pieces at random until it finds one not yet scheduled with no unscheduled
			// piece of lower targetY. Pieces therefore fall in rising targetY order, in random
			// order within a row. For example, targets 0, 0, 1 get delays 0 and FallTime0 in
			// either order, then 2×FallTime0.
			while(!setSupplimentFall){
				int index = UnityEngine.Random.Range(0,pieceList1.Count);
				Piece tempPice = pieceList1[index].GetComponent<Piece>();
				times ++;
				bool supplimentFall = true;
				foreach(GameObject piece in pieceList1){
					Piece tempPice1 = piece.GetComponent<Piece>();
					if(int.Parse(tempPice1.targetY) < int.Parse(tempPice.targetY) && !tempPice1.supplimentFall){
						supplimentFall = false;
						break;
					}
				}
				if(!tempPice.supplimentFall && supplimentFall){
					tempPice.SendMessage("BeginToFall",gameClass.f_upFallDelayTime);
					tempPice.supplimentFall = true;
					gameClass.f_upFallDelayTime += PieceSpeed.Speed.FallTime0;
					setSupplimentFall = true;
				}
			}
		}
		
		// supplimentFall is only a marker for this method, so it is reset on every piece for the
		// next refill.
		foreach(GameObject pieceObj in pieceList1){
			Piece tempPice = pieceObj.GetComponent<Piece>();
			tempPice.supplimentFall = false;
		}
		
		pieceList1.Clear();
		pieceList1 = null;
	}
	
	void NewGroup(){
		gameClass.isnewGroup = true;
	}
	
	//掉落完后看下结算
	void DiggerFallBallance(){
		// Any turn description other than the literal "null$" leads to another group 0.6 s after
		// the fall. "null$" ends the round with its balance instead. The falling sound stops when
		// the fall delays run out.
		if(GlobalClass.GameClass.str_turnDesData != "null$"){
			int _delayTime = 0;
			Debug.Log("有宝石消除");
			Invoke("FallSoundStop",gameClass.f_upFallDelayTime+_delayTime);
			Invoke("NewGroup",gameClass.f_upFallDelayTime+0.6f+_delayTime);
		}
		else{
			Invoke("FallSoundStop",gameClass.f_upFallDelayTime);
			Invoke("ShowRoundBallance",gameClass.f_upFallDelayTime+0.6f);
		}
	}
	
	void InvokeNewBie(){
	}
	
	//掉落完后看下结算
	void FallBallance(){
		// Advances to the next turn and restarts its groups at 0. For example, with
		// int_turnsThisRound = 3, the third call makes int_currentTurn 3, which is above 2, so the
		// round balance follows 0.3 s after the fall.
		gameClass.int_currentTurn ++;
		gameClass.int_currentGroup = 0;
		if(gameClass.int_currentTurn > gameClass.int_turnsThisRound-1){
			Invoke("ShowRoundBallance",gameClass.f_upFallDelayTime+0.3f);
			Invoke("FallSoundStop",gameClass.f_upFallDelayTime);
		} else {
			Invoke("FallSoundStop",gameClass.f_upFallDelayTime);
			Invoke("NewGroup",gameClass.f_upFallDelayTime+0.3f);
		}
	}

	void DeleteAnimation(){
		// Destroys every animation object and then empties the list; does nothing if the list is
		// null.
		if(aniList != null){
			foreach(GameObject go in aniList){
				Destroy(go);
			}
			aniList.Clear();
		}
	}
	
	
	void DeleteDiggerAni(){
		// Destroys the digger object and empties aniList.
		Destroy(gameClass.Go_digger_obj);
		aniList.Clear();
	}

	void ShowRoundBallance(){
		gameClass.isMakeSure = false;
		// The win is today's current score minus the last saved one, both parsed with int.Parse,
		// so a non-numeric value throws. For example, 1500 and 1200 show 300. A nonzero win also
		// arms the loudspeaker once.
		int _winScore = int.Parse(GlobalClass.UserInfo.str_Game_currentTodayScore)-int.Parse(GlobalClass.UserInfo.str_Game_lastTodayScore);
		if(_winScore != 0){
			GameUI.Label_WinningScore.gameObject.SetActive(true);
			GameUI.Label_WinningScore.text = ""+_winScore+"";
			if(!gameClass.isPlayVedio && gameClass.isOpenWinLoudSpeaker){
				gameClass.isLoudSpeaker = true;
				gameClass.isOpenWinLoudSpeaker = false;
			}
		}
		if(!gameClass.isPlayVedio){
			UpdateCurrentScore();
			// Each level start is sent once per game through the isSendStartLevel flags. They are
			// chosen from the brick counts: Level1 when level 0 still has bricks and level 1 holds
			// 15; Level2 when level 0 is empty and level 2 holds 15; Level3 when levels 0 and 1
			// are empty.
			if(!gameClass.isSendStartLevel1 && GlobalClass.GameClass.f_brickArray[0] != 0 && GlobalClass.GameClass.f_brickArray[1] == 15){
				PluginsSDK.StartLevel("Level1");
				GameUI.Bg_GameLevel.spriteName = "Game_Level1";
				gameClass.isSendStartLevel1 = true;
			} 
			else if(!gameClass.isSendStartLevel2 && GlobalClass.GameClass.f_brickArray[0] == 0 && GlobalClass.GameClass.f_brickArray[1] != 0 && GlobalClass.GameClass.f_brickArray[2] == 15){
				PluginsSDK.StartLevel("Level2");
				GameUI.Bg_GameLevel.gameObject.SetActive(false);
				GameUI.Bg_GameLevel.gameObject.SetActive(true);
				GameUI.Bg_GameLevel.spriteName = "Game_Level2";
				gameClass.isSendStartLevel2 = true;
			} 
			else if(!gameClass.isSendStartLevel3 && GlobalClass.GameClass.f_brickArray[0] == 0 && GlobalClass.GameClass.f_brickArray[1] == 0 && GlobalClass.GameClass.f_brickArray[2] != 0){
				PluginsSDK.StartLevel("Level3");
				GameUI.Bg_GameLevel.gameObject.SetActive(false);
				GameUI.Bg_GameLevel.gameObject.SetActive(true);
				GameUI.Bg_GameLevel.spriteName = "Game_Level3";
				gameClass.isSendStartLevel3 = true;
			}

			//进入魔龙直接显示，不需要等待结算弹框
			if(gameClass.isenterDragon){
				GameUI.Go_Sprite_enterLevel.SetActive(true);
				GameUI.Go_Sprite_enterLevel.GetComponent<UISprite>().spriteName = "lztb_17";
				GameUI.Label_WinningScore.gameObject.SetActive(false);
				if(gameClass.isAutoPay){
					gameClass.isAutoPay = false;
				}
				StartCoroutine(EnterSearch());
				gameClass.isenterDragon = false;
			}
			else if(GlobalClass.GameClass.f_brickArray[2] == 0){
				if(gameClass.isAutoPay){
					gameClass.isAutoPay = false;
				}
				ClearingUI.Go_ClearingPanel.SetActive(true);
				ClearingUI.Label_TodayScore.text = GlobalClass.UserInfo.str_Game_currentTodayScore;
				ClearingUI.Label_TotalScore.text = GlobalClass.UserInfo.str_Game_currentTotalScore;
			}
		}
		
		// A slot round closes itself after 20 s through OnSlotEnd, which also takes over the
		// auto-pay or button step that this method skips when isSlot is set.
		if(gameClass.isSlot){
			GameUI.Go_Slot.GetComponent<PlayAudioForEnable>().playOnAwake = true;			
			GameUI.Go_Slot.SetActive(true);
			GameUI.Label_Go_Slot.text = GlobalClass.UserInfo.str_Game_slotScore;
			Invoke("OnSlotEnd",20);
		}
		
		if(!gameClass.isSlot){
			//如果有自动投注开关打开,不执行4秒的等待------------------------------
			if(gameClass.isAutoPay){
				// Auto-pay presses pay again after a fixed delay. Otherwise a non-newbie gets the
				// game buttons, and a newbie gets the buttons for their guide step.
				Invoke("OnPayPress",PieceSpeed.Speed.OnPayPress);
			}
			//当PayCanvas这个Btn_MakeSure为true时左右按钮显示
			else if(!GlobalClass.UserInfo.isNewbie){
				GameBtnDisPlay();
			}
			//新手引导
			else if(GlobalClass.UserInfo.isNewbie){
				switch(int_NewBitID){
				case 2:
					GameUI.Bg_NewBie.transform.localPosition = new Vector3(-12,100,0);
					GameUI.Label_NewBie.text = "[00FF00]恭喜您赢得[F6FF00]100点数[-]！\n\r请继续投注![-]";
					GameUI.Go_Arrow_NewBie.transform.localPosition = new Vector3(231,-100,0);
					GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = true;
					GameUI.Btn_NewBieSkip.GetComponent<UIButton>().isEnabled = true;
					GameUI.Go_Jewel_NewBie.SetActive(false);
					GameUI.Go_Tips_NewBie.SetActive(false);
					break;
				case 3:
					GameUI.Go_Arrow_NewBie.SetActive(true);
					GameUI.Btn_NewBieSkip.GetComponent<UIButton>().isEnabled = true;
					GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = true;
					break;
				case 4:
					GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = true;
					GameUI.Btn_NewBieSkip.GetComponent<UIButton>().isEnabled = true;
					break;
				case 5:
					GameUI.Btn_NewBieSkip.GetComponent<UIButton>().isEnabled = true;
					GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = true;
					break;
				case 6:
					GameUI.Btn_NewBieSkip.GetComponent<UIButton>().isEnabled = true;
					GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = true;
					break;
				case 7:
					// The last guide step hands over to NewbieOver instead of enabling buttons.
					StartCoroutine("NewbieOver");
					break;
				default:
					break;
				}
			}
		}
		
		//当展示回放时玩家无法点击按钮
		if(gameClass.isPlayVedio){
			// During replay no player buttons are enabled, but the replay's close button is turned
			// back on after the round.
			GlobalClass.GameClass.isShowPlay = false;
			//进入试玩时关闭按钮
			VedioPanel.vedioPanel.VedioUI.Btn_CloseVedio.GetComponent<UIButton>().isEnabled = true;
		}
	}
	
	/// <summary>
	/// Shows the finishing guide text. When int_OpenBinding is 0, it waits 5 s and calls
	/// ShowNewBie. When it is 1, it waits 4 s and offers the binding choice. Any other value skips
	/// both the wait and the follow-up. In every case the skip button, jewel and arrow are hidden
	/// at the end.
	/// </summary>
	IEnumerator NewbieOver(){
		yield return new WaitForSeconds(1);
		GameUI.Bg_NewBie.SetActive(true);
		GameUI.Bg_NewBie.transform.localPosition = new Vector3(-12,110,0);
		GameUI.Label_NewBie.text = "[00FF00]哇!居然连续中了三次！\n\r恭喜您完成新手引导！\n\r获得[F6FF00]18000点数[-]！[-]";
		GameUI.Go_Drill_NewBie.SetActive(false);
		GameUI.Go_Bricks_NewBie.SetActive(false);
		GameUI.Go_Arrow_NewBie.SetActive(true);
		GameUI.Go_Arrow_NewBie.transform.localPosition = new Vector3(-12,45,0);
		GameUI.Go_Arrow_NewBie.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,0);
		if(GlobalClass.HallClass.int_OpenBinding == 0){
			yield return new WaitForSeconds(5);
			ShowNewBie();
		} else if(GlobalClass.HallClass.int_OpenBinding == 1){
			yield return new WaitForSeconds(4);
			GameUI.Label_NewBie.text = "[00FF00]绑定手机即可保留新手引导\n\r中获得的点数。[-]";
			GameUI.Btn_NoBinding.SetActive(true);
			GameUI.Btn_NewBieBinding.SetActive(true);
			GameUI.Bg_NewBie.transform.localPosition = new Vector3(-12,138,0);
		}
		GameUI.Btn_NewBieSkip.GetComponent<UIButton>().isEnabled = true;
		GameUI.Btn_NewBieSkip.SetActive(false);
		GameUI.Go_Jewel_NewBie.SetActive(false);
		GameUI.Go_Arrow_NewBie.SetActive(false);
	}
	
	/// <summary>
	/// Destroys every object in the piece, balance and animation lists and empties them. The
	/// `if(go)` test skips entries Unity has already destroyed.
	/// </summary>
	void ClearList(){
		if(pieceList != null){
			foreach(GameObject go in pieceList){
				if(go){
					Destroy(go);
				}
			}
			pieceList.Clear();
		}
		
		if(groupBallanceList != null){
			foreach(GameObject go in groupBallanceList){
				if(go){
					Destroy(go);
				}
			}
			groupBallanceList.Clear();
		}
		if(aniList != null){
			foreach(GameObject go in aniList){
				if(go){
					Destroy(go);
				}
			}
			aniList.Clear();
		}
	}
	
	//时间判断后关闭老虎机 直接结束不切
	public void StopSlotEnd(){
		// Cancels the pending 20-second call before running OnSlotEnd, so the slot end runs once.
		CancelInvoke("OnSlotEnd");
		OnSlotEnd();
	}
	
	//关闭老虎机
	public void OnSlotEnd(){
		// Continues the round after the slot: either presses pay again under auto-pay or shows the
		// game buttons, then clears isSlot.
		GameUI.Go_Slot.SetActive(false);
		if(gameClass.isAutoPay){
			OnPayPress();
		} else {
			GameBtnDisPlay();
		}
		gameClass.isSlot = false;
	}
	
	/// <summary>
	/// Stops the falling sound. Fall handlers schedule this for the moment the refill delays end.
	/// </summary>
	void FallSoundStop(){
		MusicSwitch.stopAudio(GlobalClass.MusicInfo.Go_Radio_Down);
	}
}
