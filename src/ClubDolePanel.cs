/*
 * Drives the club dole panel, where a player donates to or draws from the club's shared dole fund.
 * Awake stores the instance in a static field and fills the static ClubDoleUI with child
 * references before any other method uses them. Start then hides the panel and subscribes to the
 * ContributionDole and ReceiveDole server messages. Each button opens the shared ReceiveClubPanel
 * confirm dialog and records which action it is for in GlobalClass.ClubClass.int_ReceiveType.
 * Server replies come back through HandleEvent, which updates the GlobalClass club fields and the
 * labels, then asks for a money refresh.
 */
using UnityEngine;
using LitJson;
using static UIElement_Phone;

public class ClubDolePanel : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Static handle set in Awake so other panels can call ShowClubDolePanel without holding a
    /// reference.
    /// </summary>
    public static ClubDolePanel clubDolePanel;
    public static ClubElement ClubDoleUI = new ClubElement();

    void Awake()
    {
        clubDolePanel = this;
        // Must run before AddUIEventListener, which reads the button fields this step fills.
        UIFindDeepChild();
        AddUIEventListener();
    }

    public void UIFindDeepChild()
    {
        ClubDoleUI.ClubDolePanel = gameObject;
        ClubDoleUI.Btn_CloseClubDole = GameUtility.UItool.FindDeepChild(ClubDoleUI.ClubDolePanel, "Btn_CloseClubDole").gameObject;
        ClubDoleUI.Btn_Contribution = GameUtility.UItool.FindDeepChild(ClubDoleUI.ClubDolePanel, "Btn_Contribution").gameObject;
        ClubDoleUI.Btn_Receive = GameUtility.UItool.FindDeepChild(ClubDoleUI.ClubDolePanel, "Btn_Receive").gameObject;
		ClubDoleUI.Btn_ReceiveAll = GameUtility.UItool.FindDeepChild(ClubDoleUI.ClubDolePanel, "Btn_ReceiveAll").gameObject;
        ClubDoleUI.Lb_ClubDole = GameUtility.UItool.FindDeepChild<UILabel>(ClubDoleUI.ClubDolePanel, "Lb_ClubDole");
        ClubDoleUI.Lb_Contribution = GameUtility.UItool.FindDeepChild<UILabel>(ClubDoleUI.ClubDolePanel, "Lb_Contribution");
        ClubDoleUI.Lb_ReceiveDole = GameUtility.UItool.FindDeepChild<UILabel>(ClubDoleUI.ClubDolePanel, "Lb_ReceiveDole");
		ClubDoleUI.Lb_ReceiveDoleTimes = GameUtility.UItool.FindDeepChild<UILabel>(ClubDoleUI.ClubDolePanel, "Lb_ReceiveDoleTimes");
		ClubDoleUI.Lb_MyPoint = GameUtility.UItool.FindDeepChild<UILabel>(ClubDoleUI.ClubDolePanel, "Lb_MyPoint");
	}

    public void AddUIEventListener()
    {
        UIEventListener.Get(ClubDoleUI.Btn_CloseClubDole).onClick = OnBtn_CloseClubDoleClick;
        UIEventListener.Get(ClubDoleUI.Btn_Contribution).onClick = OnBtn_ContributionClick;
        UIEventListener.Get(ClubDoleUI.Btn_Receive).onClick = OnBtn_ReceiveClick;
		UIEventListener.Get(ClubDoleUI.Btn_ReceiveAll).onClick = OnBtn_ReceiveAllClick;
    }

	/// <summary>
	/// MyPointStr defaults to empty, which leaves Lb_MyPoint showing whatever text it already had.
	/// </summary>
	public void ShowClubDolePanel(string MyPointStr = "")
	{
        ClubDoleUI.ClubDolePanel.SetActive(true);
        // Shown as current over limit, e.g. ClubDole 300 and DolelLimit 1000 give "300/1000".
        ClubDoleUI.Lb_ClubDole.text = GlobalClass.ClubClass.ClubDole + "/" + GlobalClass.ClubClass.DolelLimit;
		ClubDoleUI.Lb_Contribution.text = GlobalClass.ClubClass.Json_PositionInfo[GlobalClass.ClubClass.MyPosition][4].ToString();
		ClubDoleUI.Lb_ReceiveDole.text = GlobalClass.ClubClass.Json_PositionInfo[GlobalClass.ClubClass.MyPosition][3].ToString();
        // A stored receive count of "-1" is shown as "0"; any other string is shown unchanged.
        ClubDoleUI.Lb_ReceiveDoleTimes.text = GlobalClass.ClubClass.str_ReceiveTimes == "-1" ? "0" : GlobalClass.ClubClass.str_ReceiveTimes;

		if (MyPointStr != string.Empty)
		{
			ClubDoleUI.Lb_MyPoint.text = MyPointStr;
		}

        // The donate button is enabled only when the loaded scene is named 2_Hall and disabled in
        // any other scene.
        if (Application.loadedLevelName != "2_Hall")
        {
            //桌面进入时屏蔽捐献按钮
            ClubDoleUI.Btn_Contribution.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            //大厅进入时捐献按钮可使用
            ClubDoleUI.Btn_Contribution.GetComponent<UIButton>().isEnabled = true;
        }
    
    }

    void Start()
    {
        // The panel starts hidden, and the listeners stay registered while it is hidden, so
        // replies still reach HandleEvent.
        ClubDoleUI.ClubDolePanel.SetActive(false);
        RegisterListen();
    }

    void OnDestroy()
    {
        RemoveListen();
    }

    void OnBtn_CloseClubDoleClick(GameObject _go)
    {
        ClubDoleUI.ClubDolePanel.SetActive(false);
    }


    void OnBtn_ContributionClick(GameObject _go)
    {
		ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(true);
		ReceiveClubPanel.ReceiveClubUI.Lb_Receive_Contribution.text = "确认捐入" + ClubDoleUI.Lb_Contribution.text + "点数?\n\r（身上必须保留" + GlobalClass.HallClass.str_Hall_IntLevel[3] + "点数）\n\r此为公会公用救济金，捐入后不可随意领取";
        // 0 marks the shared confirm dialog as opened for a donation; the receive buttons set 1
        // and 2.
        GlobalClass.ClubClass.int_ReceiveType = 0;   
    }

    void OnBtn_ReceiveClick(GameObject _go)
    {
        // Lb_ReceiveDole was filled from the player's position row in ShowClubDolePanel, so "0"
        // there blocks the claim with a tip instead of opening the dialog.
        if (ClubDoleUI.Lb_ReceiveDole.text == "0")
        {
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel("亲，你的职位太低！无法领取救济金哦，快去让会长级的大大们提拔你吧！");
        }
        else
        {
			ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(true);
			ReceiveClubPanel.ReceiveClubUI.Lb_Receive_Contribution.text = "确认领取" + ClubDoleUI.Lb_ReceiveDole.text + "救济金?";
			GlobalClass.ClubClass.int_ReceiveType = 1;

        }
    }

	void OnBtn_ReceiveAllClick(GameObject _go)
	{
		// Uses the same position check as the single-receive button; only the dialog text and type
		// 2 differ.
		if (ClubDoleUI.Lb_ReceiveDole.text == "0")
		{
			ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel("亲，你的职位太低！无法领取救济金哦，快去让会长级的大大们提拔你吧！");
		}
		else
		{
			ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(true);
			ReceiveClubPanel.ReceiveClubUI.Lb_Receive_Contribution.text = "确认领取所有救济金?";
			GlobalClass.ClubClass.int_ReceiveType = 2;
		}
	}	
	
    
    #region 消息处理

    //注册事件监听
    protected void RegisterListen()
    {
        // Message ids are registered as their integer value turned to a string, and RemoveListen
        // must use the same keys.
        Singleton<EventMgr>.Instance.AddListener(this, ((int)MsgTypeFromClient.ContributionDole).ToString());
        Singleton<EventMgr>.Instance.AddListener(this, ((int)MsgTypeFromClient.ReceiveDole).ToString());

    }
    //取消事件监听
    protected void RemoveListen()
    {
        // The HaveInstance check keeps teardown from requesting the EventMgr singleton when none
        // exists.
        if (Singleton<EventMgr>.HaveInstance())
        {
            Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MsgTypeFromClient.ContributionDole).ToString());
            Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MsgTypeFromClient.ReceiveDole).ToString());
        }
    }

    //处理event事件
    public bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null)
    {

        // The raw socket message arrives in eventData1, and its Data bytes hold a JSON reply.
        SocketClass.MessageStruct msgStruct = (SocketClass.MessageStruct)eventData1;


        string tempstr = ComClass.ByteToString(msgStruct.Data);
        Debug.Log(this.GetType().Name + ": " + tempstr);

        JsonData jsonData = JsonMapper.ToObject(tempstr);
        int result = int.Parse(jsonData["code"].ToString());

        int mainID = msgStruct.MainID;
        // The replies are dispatched only when the loaded scene is not 2_Hall; otherwise the
        // message is logged and dropped.
        if (Application.loadedLevelName != "2_Hall")
        {
            switch (mainID)
            {
                case (int)MsgTypeFromClient.ContributionDole:
                    ContributionDoleMsg(jsonData);
                    break;
                case (int)MsgTypeFromClient.ReceiveDole:
                    ReceiveDoleMsg(jsonData);
                    break;

                default:
                    break;
            }
        }
        // Returns false in every case, whatever the message id.
        return false;
    }

    #region 返回处理

    //捐献救济金返回
    public void ContributionDoleMsg(JsonData jsonData)
    {
        string ret = jsonData["ret"].ToString();
        // The reply's info.desc is parsed as an integer and handed to the tips panel's integer
        // overload.
        int info = int.Parse(jsonData["info"]["desc"].ToString());

        // The tip is shown and the confirm dialog is closed before ret is checked, so both happen
        // on failure too.
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(info);
        ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(false);

        // Only "1" changes any state; "0" and any other value leave the fund and labels as they
        // were.
        switch (ret)
        {
            //捐入失败
            case "0":
                break;
            //捐入成功
            case "1":
                // The new fund total replaces the stored value, and the label shows it without the
                // "/limit" suffix that ShowClubDolePanel adds.
                GlobalClass.ClubClass.ClubDole = jsonData["info"]["totalDole"].ToString();

                ClubDoleUI.Lb_ClubDole.text = GlobalClass.ClubClass.ClubDole;
                if(Application.loadedLevelName == "2_Hall")
                {
                    ClubPanel.ClubUI.Go_MyClubMemberInfo.transform.Find("Lb_Donated").GetComponent<UILabel>().text
                        = jsonData["info"]["point"].ToString();                
                }

                // Asks the server for the player's updated money after a successful donation.
                JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
                break;
        }
    }

    //领取救济金返回
    public void ReceiveDoleMsg(JsonData jsonData)
    {
        string ret = jsonData["ret"].ToString();
        int info = int.Parse(jsonData["info"]["desc"].ToString());

        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(info);

        ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(false);
        // Handled like the donation reply: tip and dialog closing first, and state changes only
        // when ret is "1".
        switch (ret)
        {
            //领取失败
            case "0":
                break;
            //领取成功
            case "1":
                GlobalClass.ClubClass.ClubDole = jsonData["info"]["totalDole"].ToString();
                // The remaining claim count comes from the reply and keeps the "-1" shown as "0"
                // rule used in ShowClubDolePanel.
                GlobalClass.ClubClass.str_ReceiveTimes = jsonData["info"]["remainTimes"].ToString();
                
                ClubDoleUI.Lb_ClubDole.text = GlobalClass.ClubClass.ClubDole;
                ClubDoleUI.Lb_ReceiveDoleTimes.text = GlobalClass.ClubClass.str_ReceiveTimes == "-1" ? "0" : GlobalClass.ClubClass.str_ReceiveTimes;

                if (Application.loadedLevelName == "2_Hall")
                {
                    ClubPanel.ClubUI.Go_MyClubMemberInfo.transform.Find("Lb_Received").GetComponent<UILabel>().text
                        = jsonData["info"]["point"].ToString();                
                }
                // Asks the server for the player's updated money after a successful claim.
                JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
                break;
        }
    }
    #endregion

    #endregion

}
