/*
 * Clicking records this toggle's positionID as the club's selected position.
 */
using UnityEngine;

public class Tg_PositionSetting : MonoBehaviour {

	public string positionID;

	void OnClick () {
		GlobalClass.ClubClass.str_PositionID = positionID;
	}
}
