using UnityEngine;
using Client.UIScript;

namespace DiceGame
{
	/// <summary>
	/// The bid menu. AddBtn and SubBtn set the count (Count); a tap on a face (Faces/1 to Faces/6) bids
	/// that many of it, as count*10+face. Panel_Help's rule holds: the count is not below the last bid's,
	/// and at the same count the face is higher.
	/// </summary>
	public class Panel_CallDice : Client.UIScript.UIPanel
	{
		public class UIInfo
		{
			public UIItem Count;
			public GameObject Faces;
			public GameObject AddBtn;
			public GameObject SubBtn;
			public GameObject CloseBtn;
		}

		struct Button
		{
			public const string AddBtn = "AddBtn";
			public const string SubBtn = "SubBtn";
			public const string CloseBtn = "CloseBtn";
		}

		// Both players' five dice.
		const int MaxCount = 10;

		UIInfo uiInfo = new UIInfo();
		int count;
		/// <summary>
		/// First-hand mode: the pick is the owner's preset opening bid, handed to Panel_Main instead of
		/// sent.
		/// </summary>
		bool firstHand;

		public Panel_CallDice(UIBaseWindow window, string path = "") : base(window, path)
		{
			View.AssignAssetsInChildren(uiInfo);

			View.SetOnClickListener(delegate (GameObject btn) {
				switch (btn.name)
				{
					case Button.AddBtn:
						SetCount(count + 1);
						break;
					case Button.SubBtn:
						SetCount(count - 1);
						break;
					case Button.CloseBtn:
						Hide();
						break;
				}
			});

			// Wired after the panel's listener, so a face's click bids.
			for (int i = 1; i <= 6; i++)
			{
				UIEventListener.Get(uiInfo.Faces.transform.FindChild(i.ToString()).gameObject).onClick = FaceBtnHandler;
			}
			Hide();
		}

		/// <summary>
		/// Opens at the lowest count that still has a higher bid.
		/// </summary>
		public override void Show()
		{
			base.Show();
			firstHand = false;
			int last = LastBid();
			SetCount(last % 10 == 6 ? last / 10 + 1 : last / 10);
		}

		public void FirstCallDiceShow()
		{
			Show();
			firstHand = true;
		}

		/// <summary>
		/// The voice of a bid, "count_face" in the local player's voice folder.
		/// </summary>
		public static void PlaySound(string count, string face)
		{
			string dir = GlobalClass.DiceGameClass.isRoomOwner ? "Sound/putong/man/" : "Sound/putong/wom/";
			SoundMgr.Instance.PlayOneShot(Vector3.zero, dir, count + "_" + face);
		}

		/// <summary>
		/// The last bid on the table. Bids only rise, so it is the higher of the two players' codes
		/// (count*10+face orders by count, then face). Init sets both to 2 x 1 before a round; after a
		/// return (410) with no bid yet they hold the protocol's 1 x 1, so 2 x 1 is the floor.
		/// </summary>
		static int LastBid()
		{
			return System.Math.Max(21, System.Math.Max(
				GlobalClass.DiceGameClass.ownerPlayerCallDiceCount * 10 + GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber,
				GlobalClass.DiceGameClass.opponentPlayerCallDiceCount * 10 + GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber));
		}

		void SetCount(int value)
		{
			count = System.Math.Min(System.Math.Max(value, LastBid() / 10), MaxCount);
			uiInfo.Count.text = count.ToString();
		}

		void FaceBtnHandler(GameObject btn)
		{
			int bid = count * 10 + int.Parse(btn.name);
			int last = LastBid();
			if (bid <= last)
			{
				Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
				pb.SetTipsPanel(null, "叫骰必须大于上一次叫骰：" + last / 10 + " 个 " + last % 10, 2, 0);
				return;
			}

			if (firstHand)
			{
				Window.GetUIPanel<Panel_Main>().ShowFirstDiceTips(bid.ToString());
				Hide();
				return;
			}
			JsonEvent.getInstance().SendJsonMsg("rid", "id", "bid", GlobalClass.DiceGameClass.RoomNum,
				GlobalClass.UserInfo.str_UserID, bid.ToString(), MsgID.DiceGame.CALLDICE_SEND);
		}
	}
}
