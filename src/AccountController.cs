/*
 * Keeps a purchase quantity for a props item, shown on this object's label, and copies every
 * change into the sibling Btn_BuyProps_Score's BuyPropsController_Phone so that a purchase sends
 * the current count.
 */
using UnityEngine;

public class AccountController : MonoBehaviour {
	int int_Account;
	UILabel this_label;
	private Transform _transform;
	// Use this for initialization
	void Awake () {
		int_Account = 1;
		this_label = transform.GetComponent<UILabel>();
		_transform = transform.parent.Find("Btn_BuyProps_Score");
        _transform.GetComponent<BuyPropsController_Phone>().int_Account = int_Account;
	}
	
	/// <summary>
	/// 添加道具数量
	/// </summary>
	public void AddAccount()
	{
		if(int_Account > 0)
		{
			int_Account++;
			this_label.text = int_Account.ToString();
            _transform.GetComponent<BuyPropsController_Phone>().int_Account = int_Account;
		}
	}
	/// <summary>
	/// 减少道具
	/// </summary>
	public void MinusAccount()
	{
		// The count never drops below 1, so at 1 a minus click does nothing.
		if(int_Account > 1)
		{
			int_Account--;
			this_label.text = int_Account.ToString();
            _transform.GetComponent<BuyPropsController_Phone>().int_Account = int_Account;
		}
		
	}
}
