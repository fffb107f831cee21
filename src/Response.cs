using UnityEngine;

/// <summary>
/// The message router: SocketWork hands it each frame from the game server on the main thread.
/// The message goes once to the handler of the loaded scene (ServerMsg in 0_Awake/1_Login, the scene's
/// controller in the hall and the games, plus VedioPanel for 182-187 in 3_BSFB), to BindingPanel for
/// 191-195, and to the EventMgr listeners of its MainID.
/// </summary>
public static class Response
{
	public static void OnExtensionResponse(SocketClass.MessageStruct msg)
	{
		int id = msg.MainID;
		switch (Application.loadedLevelName)
		{
			case "0_Awake":
			case "1_Login":
				if (ServerMsg.serverMsg != null)
				{
					ServerMsg.serverMsg.OnExtensionResponse(msg);
				}
				break;
			case "2_Hall":
				if (HallPanelController_Phone.hallpanelcontroller != null)
				{
					HallPanelController_Phone.hallpanelcontroller.OnExtensionResponse(msg);
				}
				break;
			case "3_BSFB":
				if (GamePanelController_Phone.gamepanelcontroller != null)
				{
					GamePanelController_Phone.gamepanelcontroller.OnExtensionResponse(msg);
				}
				if (id >= 182 && id <= 187 && VedioPanel.vedioPanel != null)
				{
					VedioPanel.vedioPanel.OnExtensionResponse(msg);
				}
				break;
			case "4_LZTB":
				if (SearchPanelController_Phone.searchpanelcontroller != null)
				{
					SearchPanelController_Phone.searchpanelcontroller.OnExtensionResponse(msg);
				}
				break;
			case "5_Stone":
				if (StoneController_Phone.stonecontroller != null)
				{
					StoneController_Phone.stonecontroller.OnExtensionResponse(msg);
				}
				break;
			case "6_WXHH":
				if (FivePanelController_Phone.fivepanelcontroller != null)
				{
					FivePanelController_Phone.fivepanelcontroller.OnExtensionResponse(msg);
				}
				break;
		}
		if (id >= 191 && id <= 195 && BindingPanel.bindingPanel != null)
		{
			BindingPanel.bindingPanel.OnExtensionResponse(msg);
		}
		Singleton<EventMgr>.Instance.SendEvent(id.ToString(), msg);
	}
}
