/*
 * On click, stores the score item's ID from GameClass.str_listData2 row int_index, plus its price
 * and money amount, marks a score purchase and opens the payment choice panel.
 */
using UnityEngine;

public class BuyScoreController_Phone : MonoBehaviour {
    public int int_index;
    public string str_prices;
    public string str_PropsId;
    public string str_Money;

	void OnClick () {
        int i = int_index;
        GlobalClass.GameClass.str_ScoreIDindex = GlobalClass.GameClass.str_listData2[i][0];
        GlobalClass.GameClass.str_ScoreIDprices = str_prices;
        GlobalClass.GameClass.str_RealMoney = str_Money;
        GlobalClass.GameClass.isBuyScore = true;
        PayChoicePanel.PayChoiceUI.PayChoicePanel.SetActive(true);
	}
}
