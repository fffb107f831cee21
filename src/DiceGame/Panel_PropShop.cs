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
	}
}
