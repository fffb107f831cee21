/*
 * On click, stores the VIP ID and price, marks a VIP purchase and opens the payment choice panel.
 */
using UnityEngine;

public class BuyVIPController_Phone : MonoBehaviour {

    public string str_VIPId;
    public string str_VIPPrice;
	void OnClick () {
        GlobalClass.TaskClass.str_VIPID = str_VIPId;
        Debug.Log("VIPID__" + str_VIPId);
        GlobalClass.GameClass.isBuyVip = true;
        GlobalClass.TaskClass.str_VIP_Price = str_VIPPrice;
        PayChoicePanel.PayChoiceUI.PayChoicePanel.SetActive(true);
	}
}
