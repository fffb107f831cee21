/*
 * Sends a buy-props request on click: the quantity from int_Account, the price, and the prop ID
 * from GameClass.str_listData row int_index, column 0, not from str_PropsId.
 */
using UnityEngine;

public class BuyPropsController_Phone : MonoBehaviour {
	public int int_index;
	public int int_Account;
	public string str_PropsId;
	public double double_PropsPrie;
	void OnClick () {
			int i = int_index;
			GlobalClass.GameClass.int_Accountindex = int_Account;
			GlobalClass.GameClass.double_PropsPrices = double_PropsPrie;
			GlobalClass.GameClass.str_PropsIDindex = GlobalClass.GameClass.str_listData[i][0];
			JsonEvent.getInstance().SendJsonMsg("PropsID","Account",GlobalClass.GameClass.str_PropsIDindex,GlobalClass.GameClass.int_Accountindex.ToString(),MsgID.USER.BUY_PROPS);	
	}
}
