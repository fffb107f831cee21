/*
 * Turns server messages into shared game state and builds ranking-board rows from it.
 * OnExtensionResponse decodes each message body to text, splits it on '%' and, by MainID, copies
 * fields into GlobalClass and gameClass and raises flags such as isCreatRanklistInfo,
 * isupdateScore or isShowPropsTips for other code to act on. For message 170 it stores the board
 * type, the player's own rank fields and the row strings. CreateRanklistInfo later splits those
 * rows on ',' into parallel arrays, clones a template row for each entry and fills the player's
 * summary label. The like/unlike IDs stored by message 173 only affect rows built after they are
 * stored, since CreateRanklistInfo reads them while creating each row.
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using System.Globalization;
using LitJson;
using System.Linq;

public partial class GamePanelController_Phone : MonoBehaviour
{
	/// <summary>
	/// Builds one UI row per entry of str_RanklistInfo_Group on the board chosen by
	/// str_Ranklist_Type, then writes the player's summary line. Each entry must hold at least five
	/// non-empty comma fields: rank, user ID, nickname, count and a fifth value whose use depends
	/// on the board. That value is the CP on board 1, the reward on board 2 and the time text on
	/// boards 3 and 4.
	/// </summary>
	void CreateRanklistInfo()//创建排行榜信息
	{
		// The six arrays are reallocated on every call and sized to the entry count, so they stay
		// parallel: index i in each refers to the same entry.
		GlobalClass.Ranklist.str_RanklistData = new string[GlobalClass.Ranklist.str_RanklistInfo_Group.Length][];
		GlobalClass.Ranklist.str_Ranklist = new string[GlobalClass.Ranklist.str_RanklistInfo_Group.Length];
		GlobalClass.Ranklist.str_UserID = new string[GlobalClass.Ranklist.str_RanklistInfo_Group.Length];
		GlobalClass.Ranklist.str_NickName = new string[GlobalClass.Ranklist.str_RanklistInfo_Group.Length];
		GlobalClass.Ranklist.str_UserCount = new string[GlobalClass.Ranklist.str_RanklistInfo_Group.Length];
		GlobalClass.Ranklist.str_UserCP = new string[GlobalClass.Ranklist.str_RanklistInfo_Group.Length];

		int int_Length = GlobalClass.Ranklist.str_RanklistInfo_Group.Length;
		// Board types are 1-based in the message and 0-based here. Type "2" gives int_board 1,
		// which selects Go_RanklistInfo[1], Go_Panel_Ranklist[1] and the Go_RanklistInfoList_JRXYX
		// list. int.Parse needs a numeric type string.
		int int_board = int.Parse(GlobalClass.Ranklist.str_Ranklist_Type) - 1;

		for (int i = 0; i< int_Length; i++)
		{
			// RemoveEmptyEntries drops blank fields, so an empty value shifts the later fields
			// left: "3,,Bob,10,5" yields only four items.
			GlobalClass.Ranklist.str_RanklistData[i] = GlobalClass.Ranklist.str_RanklistInfo_Group[i].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);

			GlobalClass.Ranklist.str_Ranklist[i] = GlobalClass.Ranklist.str_RanklistData[i][0];
			GlobalClass.Ranklist.str_UserID[i] = GlobalClass.Ranklist.str_RanklistData[i][1];
			GlobalClass.Ranklist.str_NickName[i] = GlobalClass.Ranklist.str_RanklistData[i][2];
			GlobalClass.Ranklist.str_UserCount[i] = GlobalClass.Ranklist.str_RanklistData[i][3];
			GlobalClass.Ranklist.str_UserCP[i] = GlobalClass.Ranklist.str_RanklistData[i][4];

			// The template row is cloned at its own local position with no rotation; parent and
			// scale are set afterwards.
			GameObject Go_Clone = Instantiate(RanklistUI.Go_RanklistInfo[int_board].gameObject,
			                                          RanklistUI.Go_RanklistInfo[int_board].transform.localPosition,Quaternion.identity) as GameObject;
			// Each board keeps its own list of clones, and a board value outside 0 to 4 adds the
			// row to no list.
			switch (int_board)
			{
			case 0:
				Go_RanklistInfoList_CFPH.Add (Go_Clone);
				break;
			case 1:
				Go_RanklistInfoList_JRXYX.Add (Go_Clone);
				break;
			case 2:
				Go_RanklistInfoList_ZRXYX.Add (Go_Clone);
				break;
			case 3:
				Go_RanklistInfoList_LJJ.Add (Go_Clone);
				break;
			case 4:
				Go_RanklistInfoList_GDJ.Add (Go_Clone);
				break;
			}
			// Rows go under the board panel's "Grid" child. The grid component is enabled only
			// after the loop, once every row has been parented.
			Go_Clone.transform.parent = RanklistUI.Go_Panel_Ranklist[int_board].transform.Find("Grid");

			Go_Clone.transform.Find("Label_NickName").GetComponent<UILabel>().text = GlobalClass.Ranklist.str_NickName[i];
			Go_Clone.transform.Find("Label_Count").GetComponent<UILabel>().text = GlobalClass.Ranklist.str_UserCount[i];
			// Boards 3 and 4 have no rank label. On the other boards, ranks "1", "2" and "3" are
			// drawn bold in gold (RGB 255, 216, 0).
			if (int_board != 3 && int_board != 4)
			{
				UILabel Label_Rank = Go_Clone.transform.Find("Label_Rank").GetComponent<UILabel>();
				Label_Rank.text = GlobalClass.Ranklist.str_Ranklist[i];
				if (GlobalClass.Ranklist.str_Ranklist[i] == "1" 
				    || GlobalClass.Ranklist.str_Ranklist[i] == "2" 
				    || GlobalClass.Ranklist.str_Ranklist[i] == "3")
				{
					Label_Rank.color = new Color(255/255f,216/255f,0);
					Label_Rank.fontStyle = FontStyle.Bold;
				}
			}
			// Board 1 rows carry the CP text and the like/unlike buttons, and the user ID and CP
			// are copied onto the row's Ranklist_LikeOrUnLike component. Both buttons are enabled
			// and recorded in Btn_MyLikeOrUnLikeList before the stored IDs decide whether to
			// disable them.
			if (int_board == 1)
			{
				//今日信誉的没有领取按钮
				Go_Clone.transform.Find("Label_UserCP").GetComponent<UILabel>().text = GlobalClass.Ranklist.str_UserCP[i];

				Go_Clone.transform.GetComponent<Ranklist_LikeOrUnLike>().str_UserID = GlobalClass.Ranklist.str_UserID[i];
				Go_Clone.transform.GetComponent<Ranklist_LikeOrUnLike>().str_UserCP = GlobalClass.Ranklist.str_UserCP[i];

				Go_Clone.transform.Find("Btn_Like").GetComponent<UIButton>().isEnabled = true;
				Go_Clone.transform.Find("Btn_UnLike").GetComponent<UIButton>().isEnabled = true;

				Btn_MyLikeOrUnLikeList.Add(Go_Clone.transform.Find("Btn_Like").gameObject);
				Btn_MyLikeOrUnLikeList.Add(Go_Clone.transform.Find("Btn_UnLike").gameObject);

				if (GlobalClass.Ranklist.str_MyLikeOrUnLikeID != null 
				    && GlobalClass.Ranklist.str_MyLikeOrUnLikeID.Length != 0)
				{
					// int_MyLikeOrUnLikeTime is set to the number of stored IDs on every board 1
					// row. With one or two IDs, only rows whose user ID matches are locked; with
					// three, every row is locked. A count above three leaves all buttons enabled.
					GlobalClass.Ranklist.int_MyLikeOrUnLikeTime = GlobalClass.Ranklist.str_MyLikeOrUnLikeID.Length;
					if (GlobalClass.Ranklist.str_MyLikeOrUnLikeID.Length == 1)
					{
						if (GlobalClass.Ranklist.str_UserID[i] == GlobalClass.Ranklist.str_MyLikeOrUnLikeID[0])
						{
							Go_Clone.transform.Find("Btn_Like").GetComponent<UIButton>().isEnabled = false;
							Go_Clone.transform.Find("Btn_UnLike").GetComponent<UIButton>().isEnabled = false;
						}
					}
					else if (GlobalClass.Ranklist.str_MyLikeOrUnLikeID.Length == 2)
					{
						// The two checks run independently, so a row that matches either stored ID
						// is locked.
						if (GlobalClass.Ranklist.str_UserID[i] == GlobalClass.Ranklist.str_MyLikeOrUnLikeID[0])
						{
							Go_Clone.transform.Find("Btn_Like").GetComponent<UIButton>().isEnabled = false;
							Go_Clone.transform.Find("Btn_UnLike").GetComponent<UIButton>().isEnabled = false;
						}
						if (GlobalClass.Ranklist.str_UserID[i] == GlobalClass.Ranklist.str_MyLikeOrUnLikeID[1])
						{
							Go_Clone.transform.Find("Btn_Like").GetComponent<UIButton>().isEnabled = false;
							Go_Clone.transform.Find("Btn_UnLike").GetComponent<UIButton>().isEnabled = false;
						}
					}
					else if (GlobalClass.Ranklist.str_MyLikeOrUnLikeID.Length == 3)
					{
						//今日玩家操作赞过以后按钮禁用
						Go_Clone.transform.Find("Btn_Like").GetComponent<UIButton>().isEnabled = false;
						Go_Clone.transform.Find("Btn_UnLike").GetComponent<UIButton>().isEnabled = false;
					}
				}
				else
				{
					// With no stored IDs the count resets to 0 and both buttons stay usable.
					GlobalClass.Ranklist.int_MyLikeOrUnLikeTime = 0;
					Go_Clone.transform.Find("Btn_Like").GetComponent<UIButton>().isEnabled = true;
					Go_Clone.transform.Find("Btn_UnLike").GetComponent<UIButton>().isEnabled = true;
				}
			}
			if (int_board == 2)
			{
				// This is an exact string comparison: "0" shows a fixed no-reward text, while "00"
				// would be shown as it is.
				if (GlobalClass.Ranklist.str_UserCP[i] != "0")
				{
					Go_Clone.transform.Find("Label_AwardCount").GetComponent<UILabel>().text = GlobalClass.Ranklist.str_UserCP[i];
				}
				else
				{
					Go_Clone.transform.Find("Label_AwardCount").GetComponent<UILabel>().text = "无奖励";
				}
			}
			if (int_board == 3 || int_board == 4)
			{
				// On boards 3 and 4 the fifth field fills the time label unchanged.
				Go_Clone.transform.Find("Label_Time").GetComponent<UILabel>().text = GlobalClass.Ranklist.str_UserCP[i];
			}
			// Setting transform.parent keeps the clone's world scale, so the local scale is reset
			// to one to match the grid.
			Go_Clone.transform.localScale = Vector3.one;
		}
		RanklistUI.Go_Panel_Ranklist[int_board].transform.Find("Grid").GetComponent<UIGrid>().enabled = true;

		// The summary uses NGUI color tags, where [FF3030] starts red and [-] restores the
		// previous color. Boards 3 and 4 get no summary line.
		if (int_board == 0)
		{
			// Rank 1 shows points and rank. Ranks 2 to 100 also show the gap to the player above,
			// taken from MyLessCount, and rank 0 shows a not-ranked message. A rank above 100 or
			// below 0 matches no branch and leaves the label unchanged.
			if (int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) == 1)
			{
				RanklistUI.Label_MyRanklistInfo_CFPH.text = "您当前拥有" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyCP + "[-]点数，" + 
					"排名" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyRanklist + "[-]";
			}
			else if (int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) >= 2
			         && int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) <= 100)
			{
				RanklistUI.Label_MyRanklistInfo_CFPH.text = "您当前拥有" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyCP + "[-]点数，" + 
					"排名" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyRanklist + "[-]，" + "与前一名相差" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyLessCount + "[-]点数";
			}
			else if (int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) == 0
			         || GlobalClass.Ranklist.str_Ranklist_MyRanklist == string.Empty
			         || GlobalClass.Ranklist.str_Ranklist_MyRanklist == null)
			{
				RanklistUI.Label_MyRanklistInfo_CFPH.text = "您当前拥有的点数未进入排行榜，请继续努力。";
			}
		}
		else if (int_board == 1)
		{
			// Uses the same rank ranges as board 0 but different wording, and writes to the board
			// 1 label.
			if (int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) == 1)
			{
				RanklistUI.Label_MyRanklistInfo_JRXYX.text = "您今日累计中奖" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyCP + "[-]点数，" + 
					"排名" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyRanklist + "[-]";
			}
			else if (int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) >= 2
			         && int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) <= 100)
			{
				RanklistUI.Label_MyRanklistInfo_JRXYX.text = "您今日累计中奖" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyCP + "[-]点数，"+ 
					"排名" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyRanklist + "[-]，" + "与前一名相差" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyLessCount + "[-]点数";
			}
			else if (int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) == 0
			         || GlobalClass.Ranklist.str_Ranklist_MyRanklist == string.Empty
			         || GlobalClass.Ranklist.str_Ranklist_MyRanklist == null)
			{
				RanklistUI.Label_MyRanklistInfo_JRXYX.text = "您今日累计中奖点数不够进入排行榜，请继续努力";
			}
		}
		else if (int_board == 2)
		{
			// On board 2 the fields change roles. MyLessCount holds yesterday's total and MyCP
			// holds the reward, so a rank from 1 to 100 with a non-zero reward can be claimed.
			if (int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) >= 1
			    && int.Parse(GlobalClass.Ranklist.str_Ranklist_MyRanklist) <= 100)
			{
				// For example, rank "5" with MyCP "200" and isReceive true enables the claim
				// button; with isReceive false the label reports the reward as already claimed. A
				// zero reward leaves the reward text out and disables the button.
				if (int.Parse(GlobalClass.Ranklist.str_Ranklist_MyCP) != 0)
				{
					if (GlobalClass.Ranklist.isReceive)
					{
						RanklistUI.Label_MyRanklistInfo_ZRXYX.text = "您昨日累计中奖" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyLessCount + "[-]点数，" + 
							"排名" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyRanklist + "[-]，" + "可领取奖励"+ "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyCP + "[-]点数";

						RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled = true;
					}
					else if (!GlobalClass.Ranklist.isReceive)
					{
						RanklistUI.Label_MyRanklistInfo_ZRXYX.text = "您昨日累计中奖" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyLessCount + "[-]点数，" + 
							"排名" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyRanklist + "[-]，" + "已领取奖励"+ "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyCP + "[-]点数";

						RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled = false;
					}
				}
				else
				{
					RanklistUI.Label_MyRanklistInfo_ZRXYX.text = "您昨日累计中奖" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyLessCount + "[-]点数，" + 
						"排名" + "[FF3030]" + GlobalClass.Ranklist.str_Ranklist_MyRanklist + "[-]";

					RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else
			{
				// Any rank outside 1..100 lands here, including 0.
				RanklistUI.Label_MyRanklistInfo_ZRXYX.text = "您昨日累计中奖点数不够进入排行榜前" + "[FF3030]" + "100" + "[-]名，请继续努力";
				RanklistUI.Btn_Receive.GetComponent<UIButton>().isEnabled = false;
			}
		}
	}	

	//测试网络连接
	public void TestConnection ()
	{
		// Opens the tips panel and passes the tip to the ShowTip coroutine through gameClass
		// fields: isshowTip, cause code "3" and a timer reset to 0. The coroutine is started by
		// name, so StopCoroutine("ShowTip") is able to stop it.
		TipsUI.TipsPanel.SetActive(true);
		
		gameClass.isshowTip = true;
		gameClass.str_errorCause = "3";
		gameClass.f_publicTime = 0;
		StartCoroutine("ShowTip");
	}


	#region 游戏返回消息，请求消息放于Handler文件中
	/// <summary>
	/// Dispatches on MainID as text. A body without a '%' is logged and otherwise ignored.
	/// RemoveEmptyEntries drops empty fields, so a blank value shifts every later index. The
	/// indexes read below start at 2.
	/// </summary>
	public void OnExtensionResponse(SocketClass.MessageStruct dataObj)
	{
		string str_data = ComClass.ByteToString(dataObj.Data);
		Debug.Log(str_data);
		if (str_data.Contains("%"))
		{
			string[] str_strArray = str_data.Split(new char[]{'%'}, StringSplitOptions.RemoveEmptyEntries);
			switch (dataObj.MainID.ToString())
			{
			case "102":
				if (!GlobalClass.UserInfo.isNewbie && !gameClass.isPlayVedio)//不是新手也不是视频回放的情况下保存报文
				{
					GlobalClass.GameClass.str_Game_DataBy102Value = str_data + "@" + DateTime.Now.Ticks;
					// Stores the raw message followed by '@' and the current tick count. The key
					// concatenates, as digits, the lengths of the whole message and of fields 10,
					// 14 and 15: lengths 300, 12, 40 and 8 give "30012408".
					GlobalClass.GameClass.str_Game_DataBy102Key = str_data.Length.ToString() + str_strArray[10].Length.ToString() + str_strArray[14].Length.ToString() + str_strArray[15].Length.ToString();
				}

				// Earlier round state is cleared and the round coroutines are stopped before the
				// new fields are read. StopCoroutine by name only stops coroutines that were
				// started by name.
				ClearList();

				StopCoroutine("NewGroup");
				StopCoroutine("ShowRoundBallance");
				StopCoroutine("DeleteDiggerAni");
				StopCoroutine("ShowUpFall");
				StopCoroutine("DiggerFallBallance");

				if (GameUI.Go_Slot.activeSelf)
				{
					GameUI.Go_Slot.SetActive(false);
				}

				// Fields 2 to 4 go to the last scores and fields 5 to 7 to the current scores.
				// Field 8 must parse as an integer.
				GlobalClass.UserInfo.str_Game_lastTotalScore = str_strArray[2];
				GlobalClass.UserInfo.str_Game_lastTodayScore = str_strArray[3];
				GlobalClass.UserInfo.str_Game_lastSlotScore = str_strArray[4];

				GlobalClass.UserInfo.str_Game_currentTotalScore = str_strArray[5];
				GlobalClass.UserInfo.str_Game_currentTodayScore = str_strArray[6];
				GlobalClass.UserInfo.str_Game_currentSlotScore = str_strArray[7];

				GlobalClass.GameClass.int_level = int.Parse (str_strArray[8]);
				GlobalClass.GameClass.str_init = str_strArray[9];
				GlobalClass.GameClass.str_suppliment = str_strArray[10];

				// Field 13 must hold at least three comma-separated floats, dot-formatted in any
				// culture.
				string[] str_FallArray = str_strArray[13].Split(new char[]{','});
				GlobalClass.GameClass.f_brickArray = new float[3];
				GlobalClass.GameClass.f_brickArray[0] = float.Parse(str_FallArray[0], CultureInfo.InvariantCulture);
				GlobalClass.GameClass.f_brickArray[1] = float.Parse(str_FallArray[1], CultureInfo.InvariantCulture);
				GlobalClass.GameClass.f_brickArray[2] = float.Parse(str_FallArray[2], CultureInfo.InvariantCulture);

				GlobalClass.GameClass.str_groupBallanceData = str_strArray[14];
				GlobalClass.GameClass.str_turnDesData = str_strArray[15];

				// A field 16 other than "0" sets isSlot, and its second comma item becomes the
				// slot score. This case only sets isSlot and does not reset it.
				if (str_strArray[16] != "0")
				{
					gameClass.isSlot = true;
					string[] str_SlotArray = str_strArray[16].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
					GlobalClass.UserInfo.str_Game_slotScore = str_SlotArray[1];
				}

				// Field 17 is a ';' list. A first item of "1" sets isenterDragon, except during
				// replay, and stores the comma options from the second item. The current scores
				// are then copied as the search stage's last scores.
				string[] str_dragonOptionInfo = str_strArray[17].Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
				if (str_dragonOptionInfo[0] == "1")
				{
					if (!gameClass.isPlayVedio)
					{
						gameClass.isenterDragon = true;
					}

					GlobalClass.SearchClass.str_dragonOption = str_dragonOptionInfo[1].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);

					GlobalClass.UserInfo.str_Search_lastTotalScore = GlobalClass.UserInfo.str_Game_currentTotalScore;
					GlobalClass.UserInfo.str_Search_lastTodayScore = GlobalClass.UserInfo.str_Game_currentTodayScore;
					GlobalClass.UserInfo.str_Search_lastSlotScore = GlobalClass.UserInfo.str_Game_currentSlotScore;
				}

				// Both flags are raised only after every field is stored, so code polling them
				// sees the whole round.
				gameClass.isupdateScore = true;
				gameClass.isnewRound = true;

				break;
			case "105":
				gameClass.isenoughfunds = true;

				break;
			case "113":
				// Only the last total score is updated; the today and slot scores keep their
				// values.
				GlobalClass.UserInfo.str_Game_lastTotalScore = str_strArray[2];

				gameClass.isupdateScore = true;
				break;
			case "127":
				//任务接收
				GlobalClass.TaskClass.str_TaskType = str_strArray[2];
				GlobalClass.TaskClass.str_TaskMssage  = str_strArray[3];
				GlobalClass.TaskClass.str_ReceiveTimes =  str_strArray[4];
				GlobalClass.TaskClass.str_ReceiveConditions = str_strArray[6];
				GlobalClass.TaskClass.str_ReceiveScore = str_strArray[7];
				GlobalClass.TaskClass.isUpdateTaskInfo = true;
				break;
			case "150":
				Debug.Log("150__Game___-道具商城列表");
				// The store lists are parsed only while no buy buttons exist, so once the panel is
				// built any later 150 message is ignored. Prop items use fields 1 and 4, and coin
				// packs use fields 0 and 1.
				if(PropsPanel.BuyButtonList.Count==0)
				{
					GlobalClass.GameClass.Str_PropsGroup= str_strArray[2].Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
					GlobalClass.GameClass.Str_ScoreGroup = str_strArray[3].Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
					GlobalClass.GameClass.str_PropsId = new string[2];
					GlobalClass.GameClass.str_PropsPrices = new string[GlobalClass.GameClass.Str_PropsGroup.Length];
					GlobalClass.GameClass.str_PropsVIPPrices = new string[GlobalClass.GameClass.Str_PropsGroup.Length];
					GlobalClass.GameClass.str_PropsType = new string[GlobalClass.GameClass.Str_PropsGroup.Length];
					GlobalClass.GameClass.str_PropsName = new string[GlobalClass.GameClass.Str_PropsGroup.Length];
					GlobalClass.GameClass.str_listData = new string[GlobalClass.GameClass.Str_PropsGroup.Length][];
					GlobalClass.GameClass.str_ScoreId = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];
					GlobalClass.GameClass.str_ScorePrices = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];
					GlobalClass.GameClass.str_ScoreName = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];
					GlobalClass.GameClass.str_listData2 = new string[GlobalClass.GameClass.Str_ScoreGroup.Length][];

					for (int int_i = 0; int_i<GlobalClass.GameClass.Str_PropsGroup.Length; int_i++)//加载道具商城数据
					{
						string[] str_StoreArray = GlobalClass.GameClass.Str_PropsGroup[int_i].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
						GlobalClass.GameClass.str_PropsPrices[int_i] = str_StoreArray[1];
						GlobalClass.GameClass.str_PropsVIPPrices[int_i] = str_StoreArray[4];
					}
					for (int int_i =0; int_i< GlobalClass.GameClass.Str_ScoreGroup.Length; int_i++)//加载游戏币商城数据
					{
						string[] str_ScoreArray = GlobalClass.GameClass.Str_ScoreGroup[int_i].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
						GlobalClass.GameClass.str_ScoreId[int_i] = str_ScoreArray[0];
						GlobalClass.GameClass.str_ScorePrices[int_i] = str_ScoreArray[1];

					}
				}
				break;
			case "151":
				Debug.Log("151__Game___-获得玩家道具列表");
				// A reply of exactly two fields means no items, and two zero amounts are stored.
				// Otherwise each ';' item is an "id,amount" pair written to str_PropsId, which
				// needs a slot for each item.
				if(str_strArray.Length==2)
				{
					GlobalClass.GameClass.str_PropsAmount = new string[2];
					GlobalClass.GameClass.str_PropsId = new string[2];
					GlobalClass.GameClass.str_PropsAmount[0] = "0";
					GlobalClass.GameClass.str_PropsAmount[1] = "0";
				}
				else
				{
					string[] str_PropsIdArray =  str_strArray[2].Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
					GlobalClass.GameClass.str_PropsAmount = new string[str_PropsIdArray.Length];
					for(int int_i =0;int_i<str_PropsIdArray.Length;int_i++)
					{
						string[] str_PropsAmount =  str_PropsIdArray[int_i].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
						GlobalClass.GameClass.str_PropsId[int_i] = str_PropsAmount[0];
						GlobalClass.GameClass.str_PropsAmount[int_i] = str_PropsAmount[1];
					}
				}
				
				gameClass.isUpdatePropsAmount = true;
				
				break;
			case "152":
				// Field 4 is a result code mapped to an error cause for the props tip. Only "0"
				// also copies the current scores into the last scores, or zeros them when no
				// current total is known. Codes outside 0 to 3 keep the previous cause, and every
				// code requests a props and money refresh.
				if(str_strArray[4]=="0")
				{
					gameClass.str_errorCause = "23";

					if (GlobalClass.UserInfo.str_Game_currentTotalScore != string.Empty)
					{
						GlobalClass.UserInfo.str_Game_lastTodayScore = GlobalClass.UserInfo.str_Game_currentTodayScore;
						GlobalClass.UserInfo.str_Game_lastTotalScore = GlobalClass.UserInfo.str_Game_currentTotalScore;
					}
					else
					{
						GlobalClass.UserInfo.str_Game_lastTodayScore = "0";
						GlobalClass.UserInfo.str_Game_lastTotalScore = "0";
					}
				}
				else if(str_strArray[4]=="1")
				{
					gameClass.str_errorCause = "24";
				}
				else if(str_strArray[4]=="2")
				{
					gameClass.str_errorCause = "25";
				}
				else if(str_strArray[4]=="3")
				{
					gameClass.str_errorCause = "36";
				}
				JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_PROPS);
				JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);

				gameClass.isShowPropsTips = true;
				break;
			case "153":
				// Field 3 codes 0 to 6 map to error causes, and only code 0 refreshes the props.
				// Any other code keeps the previous cause but still raises the tip.
				if(str_strArray[3]=="0")
				{
					gameClass.str_errorCause ="19";
					JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_PROPS);
				}
				else if(str_strArray[3]=="1")
				{
					gameClass.str_errorCause = "20";
				}
				else if(str_strArray[3] =="2")
				{
					gameClass.str_errorCause ="21";
				}
				else if(str_strArray[3] =="3")
				{
					gameClass.str_errorCause = "22";
				}
				else if(str_strArray[3] == "4")
				{
					gameClass.str_errorCause = "26";
				}
				else if(str_strArray[3] == "5")
				{
					gameClass.str_errorCause = "27";
				}
				else if(str_strArray[3] == "6")
				{
					gameClass.str_errorCause = "29";
				}
				
				gameClass.isShowPropsTips = true;
				break;
			case "154":
				// Every broadcast text is queued in LoudSpeakerList_StrGame. A type "2" broadcast
				// from this user's own account opens the win broadcast instead of the normal one.
				gameClass.str_LoudSpeaker_userName = str_strArray[2];
				gameClass.str_LoudSpeaker = str_strArray[3];
				LoudSpeakerList_StrGame.Add(str_strArray[3]);
				gameClass.str_LoudSpeaker_Color = str_strArray[4];
				gameClass.str_LoudSpeaker_type = str_strArray[5];
				gameClass.str_LoudSpeaker_VIPorNO = str_strArray[6];

				if(gameClass.str_LoudSpeaker_userName == GlobalClass.UserInfo.str_UserAccount
				   && gameClass.str_LoudSpeaker_type=="2")
				{
					gameClass.isLoudSpeaker = false;
					gameClass.isOpenWinLoudSpeaker = true;
				}
				else
				{
					gameClass.isLoudSpeaker = true;
				}
				break;
			case "158":
				// Only status "1" carries a day count in field 3. Any other value sets the status
				// to "0" and keeps the old day count.
				if (str_strArray[2] == "1")
				{
					GlobalClass.TaskClass.str_VIPStatus = "1";
					GlobalClass.TaskClass.str_VIPDays = str_strArray[3];
				}
				else
				{
					GlobalClass.TaskClass.str_VIPStatus = "0";
				}
				break;
			case "160":
				// Each ';' item is "id,name,price" and fills the three parallel arrays at the same
				// index.
				GlobalClass.TaskClass.str_VIPInfo_Group = str_strArray[2].Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
				GlobalClass.TaskClass.str_VIPID_Group = new string[GlobalClass.TaskClass.str_VIPInfo_Group.Length];
				GlobalClass.TaskClass.str_VIPName_Group = new string[GlobalClass.TaskClass.str_VIPInfo_Group.Length];
				GlobalClass.TaskClass.str_VIPPrice = new string[GlobalClass.TaskClass.str_VIPInfo_Group.Length];

				int int_GroupLength = GlobalClass.TaskClass.str_VIPInfo_Group.Length;
				for (int int_i = 0; int_i < int_GroupLength; int_i++)
				{
					string[] str_temp = GlobalClass.TaskClass.str_VIPInfo_Group[int_i].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);

					GlobalClass.TaskClass.str_VIPID_Group[int_i] = str_temp[0];
					GlobalClass.TaskClass.str_VIPName_Group[int_i] = str_temp[1];
					GlobalClass.TaskClass.str_VIPPrice[int_i] = str_temp[2];
				}
				break;
			//排行
			case "170":
				// Field 4 holds "rank,lessCount,cp" for this player. Field 3 holds the rows or the
				// text "null". For "null", isCreatRanklistInfo is left as it was and the row group
				// keeps its previous value.
				GlobalClass.Ranklist.str_Ranklist_Type = str_strArray[2];

				GlobalClass.Ranklist.str_MyRanklistInfo = str_strArray[4].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
				GlobalClass.Ranklist.str_Ranklist_MyRanklist = GlobalClass.Ranklist.str_MyRanklistInfo[0];
				GlobalClass.Ranklist.str_Ranklist_MyLessCount = GlobalClass.Ranklist.str_MyRanklistInfo[1];
				GlobalClass.Ranklist.str_Ranklist_MyCP = GlobalClass.Ranklist.str_MyRanklistInfo[2];

				if (str_strArray[3] != null
				    && str_strArray[3] != "null")
				{
					GlobalClass.Ranklist.str_RanklistInfo_Group = str_strArray[3].Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
					GlobalClass.Ranklist.isCreatRanklistInfo = true;
				}
				break;
			//收取
			case "172":
				// Type "0" reports the claim state, and only "2" sets isReceive to true, which
				// lets CreateRanklistInfo enable the claim button. Any other type is stored as
				// "1", clears isReceive and maps field 3 to error causes 50 to 53.
				GlobalClass.Ranklist.str_ReceiveType = str_strArray[2];
				if (GlobalClass.Ranklist.str_ReceiveType == "0")
				{
					if (str_strArray[3] == "0")
					{
						GlobalClass.Ranklist.isReceive = false;
					}
					else if (str_strArray[3] == "1")
					{
						GlobalClass.Ranklist.isReceive = false;
					}
					else if (str_strArray[3] == "2")
					{
						GlobalClass.Ranklist.isReceive = true;
					}
				}
				else
				{
					GlobalClass.Ranklist.str_ReceiveType = "1";
					GlobalClass.Ranklist.isReceive = false;
					
					if (str_strArray[3] == "0")
					{
						gameClass.str_errorCause = "50";
					}
					else if (str_strArray[3] == "1")
					{
						gameClass.str_errorCause = "51";
					}
					else if (str_strArray[3] == "2")
					{
						gameClass.str_errorCause = "52";
					}
					else
					{
						gameClass.str_errorCause = "53";
					}
				}
				gameClass.isShowRecieveRanklistCount = true;
				break;
			//赞、踩
			case "173":
				// The first comma field of each ';' item is a user ID that this player has already
				// rated, and CreateRanklistInfo reads these to lock buttons. A reply without a
				// non-empty field 2 leaves the previous IDs in place.
				if (str_strArray.Length > 2)
				{
					if (str_strArray[2] != null
					    && str_strArray[2] != string.Empty)
					{
						GlobalClass.Ranklist.str_LikeOrUnLike_Group = str_strArray[2].Split(new char[] {';'},StringSplitOptions.RemoveEmptyEntries);
						int int_count = GlobalClass.Ranklist.str_LikeOrUnLike_Group.Length;
						GlobalClass.Ranklist.str_MyLikeOrUnLikeID = new string[int_count];

						for (int int_i = 0; int_i < int_count; int_i++)
						{
							string[] str_temp = GlobalClass.Ranklist.str_LikeOrUnLike_Group[int_i].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);

							GlobalClass.Ranklist.str_MyLikeOrUnLikeID[int_i] = str_temp[0];
						}
					}
				}
				break;
			case "180":
				JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
				break;
			case "186":
				GameUI.Go_VedioTip1.SetActive(true);
				break;
			case "188":
				// Copies every field after the first two, in order, so a reply of five fields
				// stores three.
				int int_Lenth = str_strArray.Length - 2;
				GlobalClass.GameClass.str_Newbie_102Data = new string[int_Lenth];
				for (int int_i = 0; int_i < int_Lenth; int_i ++)
				{
					GlobalClass.GameClass.str_Newbie_102Data[int_i] = str_strArray[2 + int_i];
				}
				break;
			case "10002":
				// Shows a notice that the account has logged in elsewhere, with a confirm button;
				// nothing else is reset here.
				TipsUI.TipsPanel.SetActive(true);
				TipsUI.Label_Tips.text = "本账号已在其他地方登录，如果不是本人操作，请及时修改密码并保护账号信息。";
				TipsUI.Btn_TipsSure.SetActive(true);
				break;
			}
		}
	}
	#endregion
}
