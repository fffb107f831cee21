using Client.UIScript;

namespace DiceGame
{
	/// <summary>
	/// Pay results in the dice scene (GlobalPanel's pay callbacks while DiceGame is loaded).
	/// </summary>
	public class PayController
	{
		public static void PayError(string msg)
		{
			UIBaseWindow win = UIMgr.GetInstance().GetCurrentWindow();
			if (win == null)
			{
				return;
			}
			Panel_DialogBox pb = win.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
			pb.SetTipsPanel(null, msg, 2, 0);
		}
	}
}
