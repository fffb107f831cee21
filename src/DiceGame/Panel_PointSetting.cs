/*
 * Lets a player type a room's point stake on a twelve-key on-screen keypad, sends the confirmed
 * value to the server and caps each keystroke at the player's points minus
 * GlobalClass.DiceGameClass.GuaranteePoint. Show loads the current RoomScore and marks the next
 * digit as replacing it. Every keypad press goes through KeyBoardBtnHandler, chosen by the pressed
 * clone's numeric name. The all-in toggle, the clear key and typed keys share
 * GlobalClass.DiceGameClass.allIn and the PassWord label text as state. Holding the clear key for
 * 0.8 seconds wipes the whole entry.
 */
using System.Linq;
using UnityEngine;
using Client.UIScript;
using Framework.Util.LitMsg;

namespace DiceGame
{
	public class Panel_PointSetting : Client.UIScript.UIPanel
	{
		/// <summary>
		/// Set by Show and cleared by the first digit or zero key, so that keystroke replaces the
		/// preloaded room score instead of appending to it.
		/// </summary>
		private bool 							isFirstInput = false;
		
		private UIInfo uiInfo = new UIInfo();
		public	class UIInfo
		{
			public UIItem						PassWord;
			public GameObject					KeyBoard;
			public UIItem						AllIn_Label;
			public GameObject					ClearBtn;
		}
		
		private struct Button
		{
			public const string CloseBtn		= "CloseBtn";
			public const string AllInBtn		= "AllInBtn";
			public const string ClearBtn		= "ClearBtn";
		}
		
		public Panel_PointSetting (UIBaseWindow window, string path = "")
			: base (window, path)
		{
			//赋值
			this.View.AssignAssetsInChildren(uiInfo);

			//Button
			this.View.SetOnClickListener(delegate(GameObject btn){
				switch (btn.name)
				{
				case Button.CloseBtn:
					CloseBtnHandler();
					break;
				case Button.AllInBtn:
					AllInBtnHandler();
					break;
				case Button.ClearBtn:
					ClearBtnHandler();
					break;
				}
			});
			
			// Pressing starts a 0.8 second timer and releasing cancels it, so only a press held
			// that long reaches WaitForTimer and clears the whole entry.
			UIEventListener.Get(uiInfo.ClearBtn).onPress = delegate(GameObject btn, bool isPressed){
				if (isPressed)
				{
					Singleton<TimerMgr>.Instance.AddTimer(0.8f, WaitForTimer);
				}
				else
				{
					Singleton<TimerMgr>.Instance.CancelAll("WaitForTimer");
				}
			};

			CreateNumBtn();
		}
		
		void WaitForTimer()
		{
			Singleton<TimerMgr>.Instance.CancelAll("WaitForTimer");
			
			//清除
			uiInfo.PassWord.text = string.Empty;
		}
		
		public override void Show()
		{
			base.Show();
			
			isFirstInput = true;
			GetNumPointInRoom();

			uiInfo.AllIn_Label.Content.SetActive(GlobalClass.DiceGameClass.allIn);
		}

		void ClearFirstInputContent()
		{
			if (isFirstInput)
			{
				uiInfo.PassWord.text = string.Empty;
			}
			isFirstInput = false;
		}
		
		void KeyBoardBtnHandler(GameObject obj)
		{
			// CreateNumBtn names the keys "1" to "12": 1 to 9 append that digit, 10 appends four
			// zeros, 11 appends a zero and 12 confirms.
			int intObj = int.Parse(obj.name);
			if (intObj < 10)
			{
				//添加数字
				if (GlobalClass.DiceGameClass.allIn)
				{
					// Typing after all-in empties the text, so the digit starts a fresh entry
					// rather than extending the all-in amount.
					ClearAllInStatus();
				}
				ClearFirstInputContent();

				// With a cap of 150000 and text "15000", pressing 1 tests 150001, which fails, and
				// CheckInputValidate replaces the text with "150000".
				if (CheckInputValidate(long.Parse(uiInfo.PassWord.text + intObj)))
				{
					uiInfo.PassWord.text += intObj.ToString();
				}
			}
			else if (intObj == 11)
			{
				//添0
				if (GlobalClass.DiceGameClass.allIn)
				{
					ClearAllInStatus();
				}
				ClearFirstInputContent();
				
				if (CheckInputValidate(long.Parse(uiInfo.PassWord.text + "0")))
				{
					uiInfo.PassWord.text += "0";
				}
			}
			else if (intObj == 10)
			{
				//添加1万
				if (GlobalClass.DiceGameClass.allIn)
				{
					ClearAllInStatus();
				}
				
				// This branch skips ClearFirstInputContent, so right after Show it multiplies the
				// preloaded score by 10000; on an empty entry it does nothing.
				if (!string.IsNullOrEmpty(uiInfo.PassWord.text))
				{
					if (CheckInputValidate(long.Parse(uiInfo.PassWord.text + "0000")))
					{
						uiInfo.PassWord.text += "0000";
					}
				}
			}
			else
			{
				Debug.Log("++++++++++++++++ Length: " + uiInfo.PassWord.text.Length);
				if (!string.IsNullOrEmpty(uiInfo.PassWord.text))
				{
					//确定
					long resultToServer = long.Parse(uiInfo.PassWord.text);
					long ownerKongTouPoint = Panel_Main.GetOwnerUsedPoint();
					long opponentKongTouPoint = Panel_Main.GetOpponentUsedPoint();

					// The checks run in this order: at least the guarantee, no more than the
					// smaller used point of owner and opponent, owner's used point at least the
					// guarantee, then the opponent's if one has joined. The first failure shows a
					// tip and keeps the panel open.
					if (resultToServer < GlobalClass.DiceGameClass.GuaranteePoint)
					{
						Panel_DialogBox MyDlg = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
						MyDlg.SetTipsPanel(null, "设置点数不能小于50000，请检查！", PromptType.Star, 0);
						return;
					}

					if (resultToServer > System.Math.Min(ownerKongTouPoint, opponentKongTouPoint))
					{
						Panel_DialogBox MyDlg = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
						MyDlg.SetTipsPanel(null, "设置点数不能大于房主或挑战者可用点数，请检查！", PromptType.Star, 0);
						return;
					}

					if (ownerKongTouPoint < GlobalClass.DiceGameClass.GuaranteePoint)
					{
						Panel_DialogBox MyDlg = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
						MyDlg.SetTipsPanel(null, "房主可用点数不足，请检查！", PromptType.Star, 0);
						return;
					}

					if (GlobalClass.DiceGameClass.opponentIsJoin && opponentKongTouPoint < GlobalClass.DiceGameClass.GuaranteePoint)
					{
						Panel_DialogBox MyDlg = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
						MyDlg.SetTipsPanel(null, "挑战者可用点数不足，请检查！", PromptType.Star, 0);
						return;
					}
                    
					// Sending happens only after every check above passes.
					SetNumPointInRoom(resultToServer);
					Hide();
				}
			}
		}

		void CloseBtnHandler()
		{
			Hide();
		}
		
		void AllInBtnHandler()
		{
			GlobalClass.DiceGameClass.allIn = !GlobalClass.DiceGameClass.allIn;
			// The text gets the smaller of the two players' points minus the guarantee whichever
			// way the flag flips, e.g. owner 300000, opponent 120000, guarantee 50000 gives 70000.
			uiInfo.AllIn_Label.Content.SetActive(GlobalClass.DiceGameClass.allIn);
			
			//此局AllIn
			uiInfo.PassWord.text = 
				System.Math.Min(GlobalClass.DiceGameClass.ownerPoint - GlobalClass.DiceGameClass.GuaranteePoint, 
				          GlobalClass.DiceGameClass.opponentPoint - GlobalClass.DiceGameClass.GuaranteePoint).ToString();
		}

		void ClearAllInStatus()
		{
			GlobalClass.DiceGameClass.allIn = false;
			uiInfo.AllIn_Label.Content.SetActive(false);
			uiInfo.PassWord.text = string.Empty;
		}

		void ClearBtnHandler()
		{
			if (GlobalClass.DiceGameClass.allIn)
			{
				GlobalClass.DiceGameClass.allIn = false;
				uiInfo.AllIn_Label.Content.SetActive(false);
			}
			
			//清除一个
			string str = uiInfo.PassWord.text;
			// A text of length 0 or 1 ends empty; Substring runs only for two or more characters.
			if ((str.Length - 1) > 0)
			{
				uiInfo.PassWord.text = str.Substring(0, str.Length - 1);
			}
			else
			{
				uiInfo.PassWord.text = string.Empty;
			}
		}
		
		void CreateNumBtn()
		{
			// The child named "Sprite" is the template cloned for each of the 12 keys, and each
			// clone's name later drives KeyBoardBtnHandler's int.Parse.
			GameObject cloneObj = uiInfo.KeyBoard.transform.FindChild("Sprite").gameObject;
			for (int i = 1; i <= 12; i++)
			{
				string name = i.ToString();
				GameObject clone = Object.Instantiate(cloneObj) as GameObject;
				clone.SetActive(true);
				clone.transform.parent = uiInfo.KeyBoard.transform;
				clone.transform.localScale = Vector3.one;
				
				if (i == 11)
				{
					clone.transform.GetChild(0).GetComponent<UILabel>().text = "0";
				}
				else if (i == 10)
				{
					clone.GetComponent<UISprite>().spriteName = "num_btn_1";
                    clone.GetComponent<UIButton>().normalSprite = "num_btn_1";
					clone.transform.GetChild(0).GetComponent<UILabel>().text = "万";
				}
				else if (i == 12)
				{
					clone.GetComponent<UISprite>().spriteName = "num_btn_1";
                    clone.GetComponent<UIButton>().normalSprite = "num_btn_1";
					clone.transform.GetChild(0).GetComponent<UILabel>().text = "确定";
				}
				else
				{
					clone.transform.GetChild(0).GetComponent<UILabel>().text = name;
				}
				clone.name = name;

				UIEventListener.Get(clone).onClick = KeyBoardBtnHandler;
			}
			
			// Makes the UIGrid lay out the clones that were just parented under it.
			uiInfo.KeyBoard.GetComponent<UIGrid>().repositionNow = true;
		}
        
		void GetNumPointInRoom()
		{
			uiInfo.PassWord.text = GlobalClass.DiceGameClass.RoomScore.ToString();
		}
		
		void SetNumPointInRoom(long points)
		{
			Debug.Log("result: " + points + "roomNum: " + GlobalClass.DiceGameClass.RoomNum + " userID: " + GlobalClass.UserInfo.str_UserID);
			// Sends room number, user ID and the new points under MODIFYROOMSCORE_SEND; RoomScore
			// itself is not changed here.
			JsonEvent.getInstance().SendJsonMsg("rid","id","newP",GlobalClass.DiceGameClass.RoomNum,GlobalClass.UserInfo.str_UserID, points.ToString(),MsgID.DiceGame.MODIFYROOMSCORE_SEND);
		}

		bool CheckInputValidate(long origiValue)
		{
			long maxValue = 0;
			// The cap depends on role: the owner uses ownerPoint, anyone else uses opponentPoint.
			if (GlobalClass.DiceGameClass.isRoomOwner)
			{
				maxValue = GlobalClass.DiceGameClass.ownerPoint - GlobalClass.DiceGameClass.GuaranteePoint;
			}
			else
			{
				maxValue = GlobalClass.DiceGameClass.opponentPoint - GlobalClass.DiceGameClass.GuaranteePoint;
			}
			
			if (origiValue > maxValue)
			{
				// Over-cap input is clamped: the text is overwritten with the cap, and the false
				// return stops the caller from appending.
				uiInfo.PassWord.text = maxValue.ToString();
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
