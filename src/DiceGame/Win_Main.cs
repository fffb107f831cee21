/*
 * Window whose UI assets load from the dice-game skin's "Main/" folder and which shows Panel_Main
 * each time it resumes.
 */
using UnityEngine;
using Client.UIScript;

namespace DiceGame
{
	public class Win_Main : UIBaseWindow
	{
		public override void OnCreate (string winName)
		{
			base.OnCreate (winName);

			WinUIPath = SkinConfig.getInstance().GetDiceGameSkinPath() + "Main/";
		}

		public override void OnResume ()
		{
			base.OnResume ();

			GetUIPanel<Panel_Main>().Show();
		}
	}
}
