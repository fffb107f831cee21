/*
 * Clicking stores this member's ID and position ID, then opens the position-setting panel.
 */
using UnityEngine;

public class Btn_ClubMemberInfo : MonoBehaviour {

	public string ID;//户ID
	public string str_PositionID;//职位ID
	void OnClick () {
		GlobalClass.ClubClass.str_MemberSettingID = ID;
		GlobalClass.ClubClass.str_PositionSettingID = str_PositionID;
		ClubPanel.clubPanel.ShowPostionSettingPanel ();
	}
}
