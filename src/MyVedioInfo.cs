/*
 * Controls one row in the player's own list of saved videos, with play, upload and delete buttons.
 * Awake finds the buttons, wires them and gets GamePanelController_Phone from "UI Root".
 * str_VedioDate and str_DataKey must be set on the row for the handlers to act on it.
 */
using UnityEngine;

public class MyVedioInfo : MonoBehaviour {

	public int int_index = 0;
	public string str_VedioDate;
	public string str_DataKey;
	public GameObject Btn_PlayVedio;
	public GameObject Btn_Delete;
	public GameObject Btn_UpLoading;
	public GamePanelController_Phone gamePanelController;
	// Use this for initialization
	void Awake () {
		Btn_PlayVedio = transform.Find ("Btn_PlayVedio").gameObject;
		Btn_Delete = transform.Find ("Btn_Delete").gameObject;
		Btn_UpLoading = transform.Find ("Btn_UpLoading").gameObject;
		UIEventListener.Get (Btn_PlayVedio).onClick = OnBtn_PlayVedioClick;
		UIEventListener.Get (Btn_UpLoading).onClick = OnBtn_UpLoadingClick;
		UIEventListener.Get (Btn_Delete).onClick = OnBtn_DeleteClick;
		gamePanelController = GameObject.Find("UI Root").GetComponent<GamePanelController_Phone>();
	}

	private void OnBtn_DeleteClick(GameObject go){
		//保存
		string[] strArr = SaveDate.GetString (GlobalClass.UserInfo.str_lastUserAccount + "MyVedioKey").Split (new char[]{'&'}, System.StringSplitOptions.RemoveEmptyEntries);
		string str = string.Empty;
		foreach (string strA in strArr) {
			// Every entry equal to this row's key is dropped and each kept entry is followed by
			// '&': deleting "b" from "a&b&c" gives "a&c&".
			if(strA != str_DataKey)
			{
				str = str + strA + "&";
			}
		}
		GlobalClass.GameClass.str_Game_VedioKey = str;
		SaveDate.SetString (GlobalClass.UserInfo.str_lastUserAccount + "MyVedioKey", GlobalClass.GameClass.str_Game_VedioKey);//存储
		Destroy(gameObject);
		// The grid is told to reposition so the remaining rows close the gap.
		VedioPanel.vedioPanel.VedioUI.MyVedioPanel.GetComponent<UIGrid> ().repositionNow = true;//复位
	}

	private void OnBtn_UpLoadingClick(GameObject go){
		gamePanelController.UpLoadingUI.Go_UpLoadingPanel.SetActive (true);
		GlobalClass.GameClass.str_Game_UpDataBy102 = str_VedioDate.Replace ('%', '&');//获得金币的两个条件
	}

	private void OnBtn_PlayVedioClick(GameObject go){
		Debug.Log ("播放视频111");
		// A click while a video is already showing does nothing; otherwise the data is handed
		// over, the close button is disabled and the player's own nickname is shown as the sharer.
		if (!GlobalClass.GameClass.isShowPlay) {
			GlobalClass.GameClass.str_MyVedioData = str_VedioDate;
			Debug.Log ("播放视频222");
			GlobalClass.GameClass.isShowPlay = true;//标志是否播放了视频
			GlobalClass.GameClass.isPlayMyVedio = true;//标志播放的是自己的视频
			VedioPanel.vedioPanel.VedioUI.Btn_CloseVedio.GetComponent<UIButton> ().isEnabled = false;//属于获得金币两个条件之1
			VedioPanel.vedioPanel.VedioUI.Label_ShareVedioByPeople.gameObject.SetActive(true);
			VedioPanel.vedioPanel.VedioUI.Label_ShareVedioByPeople.text = GlobalClass.UserInfo.str_UserNickname;
		}
	}
}
