using Client.UIScript;

namespace DiceGame
{
	/// <summary>
	/// The dice lobby: create a room, join one by its number, or go back to the hall.
	/// </summary>
	public class Win_Login : UIBaseWindow
	{
		public override void OnCreate (string winName)
		{
			base.OnCreate (winName);

			// Panels of this window load from the skin's Login folder.
			WinUIPath = SkinConfig.getInstance().GetDiceGameSkinPath() + "Login/";
		}

		public override void OnResume ()
		{
			base.OnResume ();

			GetUIPanel<Panel_JoinPrivateRoom>().Show();
		}
	}
}
