/*
 * Controls one row in the shared video list. If no video is already showing, a play click marks
 * one as showing, shows str_VedioSharer as the sharer, disables the close button and requests the
 * video by str_VedioID.
 */
using UnityEngine;

public class PublicVedioInfo : MonoBehaviour {

	public string str_VedioID;
	public GameObject Btn_PlayVedio;
	public string str_VedioSharer;
	public GamePanelController_Phone gamePanelController;
	// Use this for initialization
	void Awake () {
		Btn_PlayVedio = transform.Find ("Btn_PlayVedio").gameObject;
		UIEventListener.Get (Btn_PlayVedio).onClick = OnBtn_PlayVedioClick;
	}

	void Start()
	{
		gamePanelController = GameObject.Find("UI Root").GetComponent<GamePanelController_Phone>();
	}

	private void OnBtn_PlayVedioClick(GameObject go){
		Debug.Log ("播放视频OnBtn_PlayVedioClick1111111111");
		if (!GlobalClass.GameClass.isShowPlay) {
			Debug.Log ("播放视频OnBtn_PlayVedioClick222222222");
			GlobalClass.GameClass.isShowPlay = true;
			VedioPanel.vedioPanel.VedioUI.Label_ShareVedioByPeople.gameObject.SetActive(true);
			VedioPanel.vedioPanel.VedioUI.Label_ShareVedioByPeople.text = str_VedioSharer;
			VedioPanel.vedioPanel.VedioUI.Btn_CloseVedio.GetComponent<UIButton> ().isEnabled = false;//属于获得金币两个条件之1
			// The video data isn't held on the row, so it is fetched from the server with
			// GET_VEDIOCODE.
			JsonEvent.getInstance().SendJsonMsg("VedioID",str_VedioID,MsgID.BSFB.GET_VEDIOCODE);//播放视频协议
		}
	}
}
