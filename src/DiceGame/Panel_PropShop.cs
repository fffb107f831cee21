using Client.UIScript;

namespace DiceGame
{
	/// <summary>
	/// The shop of the room: the global PropsPanel on its score page, opened as the hall opens it.
	/// </summary>
	public class Panel_PropShop : Client.UIScript.UIPanel
	{
		public Panel_PropShop(UIBaseWindow window, string path = "") : base(window, path)
		{
			Hide();
		}

		public override void Show()
		{
			// Raised above the room's panels, as the guild fund is.
			global::UIPanel panel = PropsPanel.PropsUI.Go_PropsPanel.GetComponent<global::UIPanel>();
			if (panel != null)
			{
				panel.depth = UIMgr.GetInstance().UpDateCurrentLayerNum();
			}
			PropsPanel.PropsUI.Go_PropsPanel.SetActive(true);
			PropsPanel.PropsUI.Toggle_GameScore.value = true;
			PropsPanel.OnToggle_GameScoreClick(View);
			PropsPanel.PropsUI.Label_Props_NickName.text = GlobalClass.UserInfo.str_UserNickname;
			PropsPanel.PropsUI.Label_Props_TotalScore.text = GlobalClass.UserInfo.str_Hall_totalScore;
		}

		protected override void RegisterListen()
		{
			Singleton<EventMgr>.Instance.AddListener(this, MsgID.USER.BUY_PROPS.ToString());
		}

		protected override void RemoveListen()
		{
			if (Singleton<EventMgr>.HaveInstance())
			{
				Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.USER.BUY_PROPS.ToString());
			}
		}

		/// <summary>
		/// A prop bought here (152: field 4 is 0 bought, 1 failed, 2 points short) is answered in the room's
		/// dialog; after a buy the balance (113, which Panel_Main shows here too) and the props (151) are asked again.
		/// </summary>
		public override bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null)
		{
			string result = ComClass.ByteToString(((SocketClass.MessageStruct)eventData1).Data).Split('%')[4];
			Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
			pb.SetTipsPanel(null, result == "0" ? "购买成功！" : result == "1" ? "购买失败！" : "点数不足！", 2, 0);
			if (result == "0")
			{
				JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
				JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_PROPS);
			}
			return false;
		}
	}
}
