using UnityEngine;

public class AccountController : MonoBehaviour {
	int i;
	UILabel this_label;
	private Transform _transform;
	// Use this for initialization
	void Awake () {
		i = 1;
		this_label = transform.GetComponent<UILabel>();
		_transform = transform.parent.Find("Btn_BuyProps_Score");
        _transform.GetComponent<BuyPropsController_Phone>().int_Account = i;
	}
	
	/// <summary>
	/// 添加道具数量
	/// </summary>
	public void AddAccount()
	{
		if(i > 0)
		{
			i++;
			this_label.text = i.ToString();
            _transform.GetComponent<BuyPropsController_Phone>().int_Account = i;
		}
	}
	/// <summary>
	/// 减少道具
	/// </summary>
	public void MinusAccount()
	{
		if(i > 1)
		{
			i--;
			this_label.text = i.ToString();
            _transform.GetComponent<BuyPropsController_Phone>().int_Account = i;
		}
		
	}
}
