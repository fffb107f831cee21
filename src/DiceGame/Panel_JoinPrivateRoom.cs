/*
 * Taps become server requests, and the JSON replies become either a dialog or a change of room or
 * scene. All clicks reach one shared listener on View, which tells buttons apart by name. Replies
 * come back through EventMgr under the request's own MainID, which is why RegisterListen keys on
 * the _SEND ids. A successful create or join writes all of GlobalClass.DiceGameClass in EnterRoom
 * before Win_Main starts. A refusal goes through ShowReason with DiceGameController's texts.
 */
using UnityEngine;
using Client.UIScript;
using LitJson;

namespace DiceGame
{
	/// <summary>
	/// The lobby panel: create a room (403), join a room by its number (405), back to the hall (412).
	/// The server's reply to 403 or 405 opens the room.
	/// </summary>
	public class Panel_JoinPrivateRoom : Client.UIScript.UIPanel
	{
		/// <summary>
		/// AssignAssetsInChildren fills each field from the child of the same name; if a field or
		/// child is renamed, the field stays null without any error.
		/// </summary>
		public class UIInfo
		{
			public UIItem RoomNumInput;
			public GameObject CreateRoomBtn;
			public GameObject JoinRoomBtn;
			public GameObject PasteBtn;
			public GameObject BackBtn;
		}

		/// <summary>
		/// These constants must equal the GameObject names, because the click switch compares
		/// btn.name.
		/// </summary>
		struct Button
		{
			public const string CreateRoomBtn = "CreateRoomBtn";
			public const string JoinRoomBtn = "JoinRoomBtn";
			public const string PasteBtn = "PasteBtn";
			public const string BackBtn = "BackBtn";
		}

		UIInfo uiInfo = new UIInfo();

		public Panel_JoinPrivateRoom(UIBaseWindow window, string path = "") : base(window, path)
		{
			View.AssignAssetsInChildren(uiInfo);

			// SetOnClickListener wires every descendant, so clicks on children that are not
			// buttons also arrive here and match no case.
			View.SetOnClickListener(delegate (GameObject btn) {
				switch (btn.name)
				{
					case Button.CreateRoomBtn:
						// Only the user id is sent; the room's number and settings come back in
						// the reply.
						JsonEvent.getInstance().SendJsonMsg("id", GlobalClass.UserInfo.str_UserID, MsgID.DiceGame.CREATEROOM_SEND);
						break;
					case Button.JoinRoomBtn:
						JoinRoomBtnHandler();
						break;
					// The launcher answers with the clipboard's text through GlobalPanel.GetRoomNum.
					case Button.PasteBtn:
						PluginsSDK.ExecutePluginsEvent(PluginsSDK.PluginsEvent.GETTEXT, string.Empty);
						break;
					case Button.BackBtn:
						JsonEvent.getInstance().SendJsonMsg("id", GlobalClass.UserInfo.str_UserID, MsgID.DiceGame.GOTOHALL_SEND);
						break;
				}
			});
		}

		protected override void RegisterListen()
		{
			// Response raises each reply under its MainID as text, so a reply is only heard when
			// its id equals the request's id.
			Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.CREATEROOM_SEND.ToString());
			Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.JOINPRIVATEROOM_SEND.ToString());
			Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.GOTOHALL_SEND.ToString());
		}

		protected override void RemoveListen()
		{
			// HaveInstance avoids Singleton.Instance, which would create a fresh EventMgr during
			// teardown.
			if (Singleton<EventMgr>.HaveInstance())
			{
				Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.CREATEROOM_SEND.ToString());
				Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.JOINPRIVATEROOM_SEND.ToString());
				Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.GOTOHALL_SEND.ToString());
			}
		}

		/// <summary>
		/// Replies are JSON with code, ret and info; info holds the room as the 410 reply does (pwd,
		/// betP, protectPoint, waitTime, autoTime, oName, oPoint, cName, cPoint), or reasonType when ret
		/// is "0".
		/// </summary>
		public override bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null)
		{
			// The cast assumes Response's MessageStruct; any other eventData1 throws here.
			SocketClass.MessageStruct mssage = (SocketClass.MessageStruct)eventData1;
			string readBuffer = ComClass.ByteToString(mssage.Data);
			Debug.Log(this.GetType().Name + ": " + readBuffer);

			JsonData jsonData = JsonMapper.ToObject(readBuffer);
			// Every ret other than "1" counts as a refusal and must carry info.reasonType. The
			// code is not read in that case, so a refused 412 also shows a reason.
			if (jsonData["ret"].ToString() != "1")
			{
				ShowReason(jsonData["info"]["reasonType"].ToString());
				return false;
			}
			// The action comes from the body's code, not from eventName.
			switch (int.Parse(jsonData["code"].ToString()))
			{
				case MsgID.DiceGame.CREATEROOM_SEND:
					EnterRoom(jsonData["info"], true);
					break;
				case MsgID.DiceGame.JOINPRIVATEROOM_SEND:
					EnterRoom(jsonData["info"], false);
					break;
				case MsgID.DiceGame.GOTOHALL_SEND:
					Application.LoadLevel("2_Hall");
					break;
			}
			return false;
		}

		/// <summary>
		/// The room number from the clipboard.
		/// </summary>
		public void PastRoomNum(string str)
		{
			uiInfo.RoomNumInput.InputValue = str.Trim();
		}

		void JoinRoomBtnHandler()
		{
			// Input of only spaces trims to "" and is treated as empty.
			string roomNum = uiInfo.RoomNumInput.InputValue.Trim();
			if (string.IsNullOrEmpty(roomNum))
			{
				Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
				pb.SetTipsPanel(null, "请输入房间号", 2, 0);
				return;
			}
			// The number is sent as typed, with no digit check; a room that does not exist comes
			// back as a refusal such as 1001.
			JsonEvent.getInstance().SendJsonMsg("rid", "id", roomNum, GlobalClass.UserInfo.str_UserID, MsgID.DiceGame.JOINPRIVATEROOM_SEND);
		}

		void ShowReason(string reasonType)
		{
			string reasonText = DiceGameController.Instance.GetDescription(reasonType);
			Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
			// Only 1000 hands GotoLoginScene to the dialog; every other reason is a plain tip.
			if (reasonType != "1000")
			{
				pb.SetTipsPanel(null, reasonText, 2, 0);
			}
			else
			{
				pb.SetTipsPanel(null, reasonText, 0, 1, DiceGameController.Instance.GotoLoginScene);
			}
		}

		/// <summary>
		/// The room's state for Panel_Main, then the room. The owner waits alone; a challenger joins
		/// the owner.
		/// </summary>
		void EnterRoom(JsonData info, bool isOwner)
		{
			// If any numeric field fails to parse, this throws after the earlier fields are
			// already written, and the room is not opened.
			GlobalClass.DiceGameClass.RoomNum = info["pwd"].ToString();
			GlobalClass.DiceGameClass.RoomScore = long.Parse(info["betP"].ToString());
			GlobalClass.DiceGameClass.GuaranteePoint = int.Parse(info["protectPoint"].ToString());
			GlobalClass.DiceGameClass.waitTime = int.Parse(info["waitTime"].ToString());
			GlobalClass.DiceGameClass.autoTime = int.Parse(info["autoTime"].ToString());
			GlobalClass.DiceGameClass.ownerPlayerName = info["oName"].ToString();
			GlobalClass.DiceGameClass.ownerPoint = long.Parse(info["oPoint"].ToString());
			GlobalClass.DiceGameClass.opponentPlayerName = info["cName"].ToString();
			GlobalClass.DiceGameClass.opponentPoint = long.Parse(info["cPoint"].ToString());
			GlobalClass.DiceGameClass.isRoomOwner = isOwner;
			// The creator waits with no challenger yet; a joiner always finds the owner present.
			GlobalClass.DiceGameClass.opponentIsJoin = !isOwner;
			// Deposits, isRunning and offLine are reset so that nothing from an earlier round or a
			// return carries into this room.
			GlobalClass.DiceGameClass.ownerPlayerDeposit = "0";
			GlobalClass.DiceGameClass.opponentPlayerDeposit = "0";
			GlobalClass.DiceGameClass.isRunning = false;
			GlobalClass.DiceGameClass.offLine = false;
			// The balance is the local player's own: oPoint for the owner, cPoint for a
			// challenger.
			GlobalClass.UserInfo.str_Hall_totalScore = isOwner ? info["oPoint"].ToString() : info["cPoint"].ToString();

			UIMgr.GetInstance().StartWindow(new Intent(typeof(Win_Main)));
		}
	}
}
