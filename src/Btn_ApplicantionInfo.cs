/*
 * Shows one guild join application with accept and reject buttons and sends the decision for
 * applyID. Awake finds the children and wires the clicks, then Start lays them out from Validate,
 * so Validate must be set before Start.
 */
using UnityEngine;
using static UIElement_Phone;

public class Btn_ApplicantionInfo : MonoBehaviour {

	public string applyID;//申请加入公会的玩家ID
	public int Validate;
	private GameObject Btn_No;
	private GameObject Btn_Yes;
	private UILabel Lb_Tips;
	private int isAgree;

	void Awake()
	{
		Btn_No = transform.gameObject.transform.Find ("Btn_No").gameObject;
		Btn_Yes = transform.gameObject.transform.Find ("Btn_Yes").gameObject;
		Lb_Tips = transform.gameObject.transform.Find ("Lb_Tips").GetComponent<UILabel> ();
		UIEventListener.Get (Btn_No).onClick = OnBtn_NoClick;
		UIEventListener.Get (Btn_Yes).onClick = OnBtn_YesClick;
	}

	// Use this for initialization
	void Start () {
		// 0 is pending and keeps both buttons; 1 and 2 show the approved or rejected label
		// instead; other values leave the children as they are.
		switch (Validate) {
		case 0:
			Btn_No.SetActive (true);
			Btn_Yes.SetActive (true);
			Lb_Tips.gameObject.SetActive (false);
			break;
		case 1:
			Btn_No.SetActive (false);
			Btn_Yes.SetActive (false);
			Lb_Tips.gameObject.SetActive (true);
			Lb_Tips.text = "已通过";
			break;
		case 2:
			Btn_No.SetActive (false);
			Btn_Yes.SetActive (false);
			Lb_Tips.gameObject.SetActive (true);
			Lb_Tips.text = "已拒绝";
			break;
		}
	}
	//申请同意按钮 
	private void OnBtn_YesClick(GameObject go)
	{
		isAgree = 1;
		// Message 1015 carries the club ID, applyID and isAgree, which is 1 here and 0 for reject.
		JsonEvent.getInstance ().SendJsonMsg ("guildID", "applyID", "isAgree", GlobalClass.ClubClass.ClubID, this.applyID, isAgree.ToString (), 1015);

	}
	//申请拒绝按钮 
	private void OnBtn_NoClick(GameObject go)
	{
		isAgree = 0;
		JsonEvent.getInstance ().SendJsonMsg ("guildID", "applyID", "isAgree", GlobalClass.ClubClass.ClubID, this.applyID, isAgree.ToString (), 1015);
	}
}
