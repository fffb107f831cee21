/*
 * Gives one ranking row a like button and an unlike button; each changes the user's charm value on
 * screen by 10 and sends the vote. The vote count in GlobalClass.Ranklist is shared by all rows,
 * and once it reaches 3, every button in GamePanelController_Phone.Btn_MyLikeOrUnLikeList is
 * disabled.
 */
using UnityEngine;
using System.Collections;

public class Ranklist_LikeOrUnLike : MonoBehaviour {
	private GameObject Go_Btn_Like;
	private GameObject Go_Btn_UnLike;
	private UILabel Label_ChangeCP;
	private UILabel Label_UserCP;
	public string str_UserID;
	public string str_UserCP;
	// Use this for initialization
	void Start () {
		Go_Btn_Like = transform.Find ("Btn_Like").gameObject;
		Go_Btn_UnLike = transform.Find ("Btn_UnLike").gameObject;
		Label_ChangeCP = transform.Find ("Label_ChangeCP").GetComponent<UILabel> ();
		Label_UserCP = transform.Find ("Label_UserCP").GetComponent<UILabel> ();
		UIEventListener.Get (Go_Btn_Like).onClick = OnBtn_LikeClick;
		UIEventListener.Get (Go_Btn_UnLike).onClick = OnBtn_UnLikeClick;
	}
	
	private void OnBtn_LikeClick(GameObject _go){
		GlobalClass.Ranklist.int_MyLikeOrUnLikeTime += 1;
		Label_ChangeCP.text = "+10";
		Label_ChangeCP.gameObject.SetActive (true);
		// The label must hold an integer, or int.Parse throws; "120" becomes "130".
		Label_UserCP.text = (int.Parse (Label_UserCP.text) + 10).ToString ();
		Debug.Log ("赞————玩家ID" + str_UserID);
		// Type "1" marks a like and "0" an unlike.
		JsonEvent.getInstance().SendJsonMsg("UserID","Type",str_UserID,"1",MsgID.BSFB.LIKE_UNLIKE);//点赞消息
		// One vote disables both buttons of this row.
		Go_Btn_Like.GetComponent<UIButton> ().isEnabled = false;
		Go_Btn_UnLike.GetComponent<UIButton> ().isEnabled = false;
		// The coroutine is started by name, so renaming ChangeCP leaves the "+10" label showing.
		StartCoroutine ("ChangeCP");
		// The third vote in total, counted across rows, disables all the listed buttons.
		if (GlobalClass.Ranklist.int_MyLikeOrUnLikeTime >= 3) {
			foreach (GameObject go in GamePanelController_Phone.Btn_MyLikeOrUnLikeList)
			{
				go.GetComponent<UIButton>().isEnabled = false;
			}
		}
	}
	
	private void OnBtn_UnLikeClick(GameObject _go){
		GlobalClass.Ranklist.int_MyLikeOrUnLikeTime += 1;
		Label_ChangeCP.text = "-10";
		Label_ChangeCP.gameObject.SetActive (true);
		Label_UserCP.text = (int.Parse (Label_UserCP.text) - 10).ToString ();
		Debug.Log ("踩————玩家ID" + str_UserID);
		JsonEvent.getInstance().SendJsonMsg("UserID","Type",str_UserID,"0",MsgID.BSFB.LIKE_UNLIKE);//点赞消息
		Go_Btn_Like.GetComponent<UIButton> ().isEnabled = false;
		Go_Btn_UnLike.GetComponent<UIButton> ().isEnabled = false;
		StartCoroutine ("ChangeCP");
		if (GlobalClass.Ranklist.int_MyLikeOrUnLikeTime >= 3) {
			foreach (GameObject go in GamePanelController_Phone.Btn_MyLikeOrUnLikeList)
			{
				go.GetComponent<UIButton>().isEnabled = false;
			}
		}
	}

	/// <summary>
	/// 展示魅力值的改变程序
	/// </summary>
	/// <returns>The CP.</returns>
	private IEnumerator ChangeCP(){
		// The change label stays visible for one second.
		yield return new WaitForSeconds (1f);
		Label_ChangeCP.gameObject.SetActive (false);
	}
}
