using UnityEngine;
using Client.UIScript;

namespace DiceGame
{
	/// <summary>
	/// The dice scene's controller. It opens the lobby (Win_Login), or the room (Win_Main) when the
	/// player logged in again into a running game (ServerMsg set offLine and filled DiceGameClass from
	/// the 410 reply). Escape (EventID.QuitDiceGame) does what the open window's Back button does.
	/// </summary>
	public class DiceGameController : MonoBehaviour, IEventListener
	{
		public static DiceGameController Instance;

		void Awake()
		{
			Instance = this;
		}

		void Start()
		{
			Singleton<EventMgr>.Instance.AddListener(this, EventID.QuitDiceGame.ToString());
			if (GlobalClass.DiceGameClass.offLine)
			{
				UIMgr.GetInstance().StartWindow(new Intent(typeof(Win_Main)));
			}
			else
			{
				UIMgr.GetInstance().StartWindow(new Intent(typeof(Win_Login)));
			}
		}

		void OnDestroy()
		{
			if (Singleton<EventMgr>.HaveInstance())
			{
				Singleton<EventMgr>.Instance.RemoveListener(this, EventID.QuitDiceGame.ToString());
			}
			// The room's rebuild after a result must not run on a closed room.
			if (Singleton<TimerMgr>.HaveInstance())
			{
				Singleton<TimerMgr>.Instance.CancelAll("Init");
			}
			// UIMgr outlives the scene: its windows are closed here, so their panels stop listening.
			UIMgr mgr = UIMgr.GetInstance();
			while (mgr.GetCurrentWindow() != null)
			{
				mgr.DestroyWindow(mgr.GetCurrentWindow());
			}
			if (Instance == this)
			{
				Instance = null;
			}
		}

		/// <summary>
		/// Escape: the room asks whether to leave, the lobby goes back to the hall.
		/// </summary>
		public bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null)
		{
			UIBaseWindow win = UIMgr.GetInstance().GetCurrentWindow();
			Transform back = win == null ? null : GameUtility.UItool.FindDeepChild(win.WinParent, "BackBtn");
			if (back != null && UIEventListener.Get(back.gameObject).onClick != null)
			{
				UIEventListener.Get(back.gameObject).onClick(back.gameObject);
			}
			return false;
		}

		/// <summary>
		/// The text of a dice reply's reasonType. "1000" is the one whose dialog leads back to the login
		/// scene.
		/// </summary>
		public string GetDescription(string reasonType)
		{
			string str = "未知错误";
			switch (reasonType)
			{
				case "1000":
					str = "登录已失效，请重新登录";
					break;
				case "1001":
					str = "房间不存在，请检查房间号";
					break;
				case "1002":
					str = "房间人数已满";
					break;
				case "1003":
					str = "点数不足";
					break;
				case "1004":
					str = "叫骰必须大于上一次叫骰";
					break;
				case "1005":
					str = "还没有轮到您";
					break;
				case "1006":
					str = "游戏进行中，请稍后";
					break;
				case "1007":
					str = "只有房主可以修改对局点数";
					break;
				case "1008":
					str = "对局点数不符合规则";
					break;
				case "1009":
					str = "请前往连环夺宝放弃点数";
					break;
			}
			return str;
		}

		/// <summary>
		/// Leaves the dice game for the login scene.
		/// </summary>
		public void GotoLoginScene(object obj)
		{
			GlobalClass.LoginClass.isclearEdit = true;
			Application.LoadLevel("1_Login");
		}

		/// <summary>
		/// The connection dropped: the player is told and sent back to log in.
		/// </summary>
		public void TestConnection()
		{
			UIBaseWindow win = UIMgr.GetInstance().GetCurrentWindow();
			if (win == null)
			{
				return;
			}
			Panel_DialogBox pb = win.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
			pb.SetTipsPanel(null, "您已断线，请重新登陆", 0, 1, GotoLoginScene);
		}
	}
}
