/*
 * Drives one button that acts as an activity entry or a bulletin entry, depending on whether the
 * GameObject is named "Btn_ReceiveActivity" or "Button". The string fields must be filled before
 * Start, which sets the activity's look. OnClick then sends the server request or shows a bulletin
 * already held locally.
 */
using UnityEngine;

public class Btn_Activity_Bulletin : MonoBehaviour {

	public string str_Activity_ID;
	public string str_Activity_isTopID;//如果为1，则活动是置顶，否则活动不是置顶
	public string str_Activity_isReceiveID;
	public string str_Activity_HasReceiveID;
	public string str_Bulletin_ID;

	public bool isSendBulletinMsg = false;
	public int int_ToggleID = 0;
	// Use this for initialization
	void Start () {
		if(name == "Btn_ReceiveActivity")//如果是活动
		{
			//判断如果是置顶则播放动画
			if(str_Activity_isTopID == "1")
			{
				transform.Find("Sprite_Hot").gameObject.SetActive(true);
				transform.Find("Sprite_Hot2").gameObject.SetActive(true);
				// sharedMaterial changes the material itself, so the raised render queue applies
				// to every renderer that shares it.
				transform.Find("Sprite_Hot").GetComponent<Renderer>().sharedMaterial.renderQueue = 3100;
			}
			
			if(str_Activity_HasReceiveID == "1")
			{
				GetComponent<UIButton>().isEnabled = false;
				transform.GetComponent<UIButton>().disabledSprite = "Task_ylq_04";
				transform.Find("Background").GetComponent<UISprite>().spriteName = "Task_ylq_04";
			}
			// An activity that can't be received stays disabled even if it was never received.
			if(str_Activity_isReceiveID == "0")
			{
				GetComponent<UIButton>().isEnabled = false;
			}
		}
	}
	
	void OnClick()
	{
        if (name == "Btn_ReceiveActivity" && str_Activity_ID != string.Empty)
        {
            Debug.Log("活动ID————" + str_Activity_ID);
            JsonEvent.getInstance().SendJsonMsg("KEY", str_Activity_ID, MsgID.HALL.ACTIVITY_AWARD);//活动点击消息
        }

        if (name == "Button" && str_Bulletin_ID != string.Empty)
        {
            // Bulletins already in HallPanelController_Phone.LabelBulletinDictionary are shown
            // from there through the TaskClass flags; others are requested from the server by ID.
            if (!HallPanelController_Phone.LabelBulletinDictionary.ContainsKey(str_Bulletin_ID))//如果本地没有公告
            {
                Debug.Log("公告————" + str_Bulletin_ID);
                JsonEvent.getInstance().SendJsonMsg("KEY", str_Bulletin_ID, MsgID.HALL.BULLETIN_DETAL);//查询公告信息消息
            }
            else//如果本地有此公告就显示此公告
            {
                GlobalClass.TaskClass.str_InputBulletinID = str_Bulletin_ID;
                GlobalClass.TaskClass.isShowBulletinInfo = true;
            }
        }
	}
}
