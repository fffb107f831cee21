/*
 * Drives a guild (club) screen built from NGUI widgets. It finds every child panel, button and
 * label once, wires their clicks, and turns the server's replies into screen changes. Most button
 * handlers send a JSON request tagged with a wsGuildReq code, and OnExtensionResponse routes each
 * reply by its "code" field to one handler per code, so most panels open only after the matching
 * reply arrives. Club data shared between handlers lives in the static GlobalClass.ClubClass
 * fields (club ID, own position, position tables, verify type), and widget references live in the
 * static ClubUI holder. ClubTipsEnum maps server desc codes to message text, which EnumUtility
 * reads by reflection.
 */
using System.ComponentModel;
using System.Linq;
using UnityEngine;
using LitJson;
using SocketClass;
using System.Reflection;
using System;

/// <summary>
/// 功能描述：MD-公会系统
/// </summary>
public class ClubPanel : MonoBehaviour
{
	/// <summary>
	/// 公会界面的静态
	/// </summary>
	public static ClubPanel clubPanel;
	
    #region 变量

    /// <summary>
    /// 公会面板元素
    /// </summary>
    public static UIElement_Phone.ClubElement ClubUI = new UIElement_Phone.ClubElement ();
    #endregion
	/// <summary>
	/// 唤醒
	/// </summary>
	void Awake()
	{
		// Static handle set here so other components can reach this instance; each Awake
		// overwrites it, so the last ClubPanel to wake is the one stored.
		clubPanel = this;
		// The root must be stored before the lookup, because every search in UIFindDeepChild
		// starts from it or from a panel found under it.
		ClubUI.ClubPanel = this.gameObject;
	    // Lookup runs before AddUIEventListener because the bindings pass these found objects to
	    // UIEventListener.Get; in the other order those fields would still be unset.
	    UIFindDeepChild();
	    AddUIEventListener();
	}

    /// <summary>
    /// 查找UI物件
    /// </summary>
    public void UIFindDeepChild()
    {
        #region 公会
        // Sub-panels are found first from the root; the button and label lookups below search
        // inside these panels, so this block has to come before them.
        ClubUI.ClubChoicePanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "ClubChoicePanel").gameObject;
        ClubUI.CreatClubPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "CreatClubPanel").gameObject;
        ClubUI.SearchClubPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "SearchClubPanel").gameObject;
        ClubUI.ClubInfoPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "ClubInfoPanel").gameObject;
        ClubUI.ClubUpgradePanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "ClubUpgradePanel").gameObject;
        ClubUI.ClubTaskPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "ClubTaskPanel").gameObject;
        ClubUI.SignOutClubPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "SignOutClubPanel").gameObject;
        ClubUI.JurisdictionPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "JurisdictionPanel").gameObject;
        ClubUI.PostionSettingPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubPanel, "PostionSettingPanel").gameObject;

        ClubUI.Btn_CloseClubChoice = GameUtility.UItool.FindDeepChild(ClubUI.ClubChoicePanel, "Btn_CloseClubChoice").gameObject;
        ClubUI.Btn_CreatClub = GameUtility.UItool.FindDeepChild(ClubUI.ClubChoicePanel, "Btn_CreatClub").gameObject;
        ClubUI.Btn_SearchClub = GameUtility.UItool.FindDeepChild(ClubUI.ClubChoicePanel, "Btn_SearchClub").gameObject;

        ClubUI.Btn_CloseCreatClub = GameUtility.UItool.FindDeepChild(ClubUI.CreatClubPanel, "Btn_CloseCreatClub").gameObject;
        ClubUI.Btn_CloseCreatClub2 = GameUtility.UItool.FindDeepChild(ClubUI.CreatClubPanel, "Btn_CloseCreatClub2").gameObject;
        ClubUI.Btn_CreatMyClub = GameUtility.UItool.FindDeepChild(ClubUI.CreatClubPanel, "Btn_CreatMyClub").gameObject;
        ClubUI.Lb_CreatClubCost = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.CreatClubPanel, "Lb_CreatClubCost");
        ClubUI.Lb_CreatClubLevel = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.CreatClubPanel, "Lb_CreatClubLevel");
        ClubUI.Input_ClubName = GameUtility.UItool.FindDeepChild<UIInput>(ClubUI.CreatClubPanel, "Input_ClubName");

        ClubUI.Btn_CloseSearchClub = GameUtility.UItool.FindDeepChild(ClubUI.SearchClubPanel, "Btn_CloseSearchClub").gameObject;
        ClubUI.Btn_CloseSearchClub2 = GameUtility.UItool.FindDeepChild(ClubUI.SearchClubPanel, "Btn_CloseSearchClub2").gameObject;
        ClubUI.Btn_JoinClub = GameUtility.UItool.FindDeepChild(ClubUI.SearchClubPanel, "Btn_JoinClub").gameObject;
        ClubUI.Btn_Search = GameUtility.UItool.FindDeepChild(ClubUI.SearchClubPanel, "Btn_Search").gameObject;
        ClubUI.Lb_ClubName = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.SearchClubPanel, "Lb_ClubName");
        ClubUI.Input_ClubID = GameUtility.UItool.FindDeepChild<UIInput>(ClubUI.SearchClubPanel, "Input_ClubID");

        ClubUI.Btn_Upgrade = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Btn_Upgrade").gameObject;
        ClubUI.Btn_CloseClubInfo = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Btn_CloseClubInfo").gameObject;
        ClubUI.Btn_ClubDole = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Btn_ClubDole").gameObject;
        ClubUI.Btn_ClubTask = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Btn_ClubTask").gameObject;
        ClubUI.Btn_Jurisdiction = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Btn_Jurisdiction").gameObject;
        ClubUI.Btn_ApplicantionInfo = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Btn_ApplicantionInfo").gameObject;
        ClubUI.Btn_ClubSignOut = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Btn_ClubSignOut").gameObject;
        // These two are searched under the applications button itself, not under the info panel;
        // the label's text doubles as the mode flag read in OnBtn_ApplicantionInfoClick.
        ClubUI.Lb_ApplicantionInfo = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.Btn_ApplicantionInfo, "Lb_ApplicantionInfo");
        ClubUI.Go_ApplyNum = GameUtility.UItool.FindDeepChild(ClubUI.Btn_ApplicantionInfo, "Go_ApplyNum").gameObject;
        // Paths with a slash name a parent/child chain under the panel rather than a single child
        // name.
        ClubUI.Lb_MyClubName = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.ClubInfoPanel, "Label/Lb_MyClubName");
        ClubUI.Lb_MyClubID = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.ClubInfoPanel, "Label/Lb_MyClubID");
        ClubUI.Lb_MyClubMemberCount = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.ClubInfoPanel, "Label/Lb_MyClubMemberCount");
        ClubUI.Lb_MyClubLevel = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.ClubInfoPanel, "Label/Lb_MyClubLevel");
        // Grid objects are the containers that rows get cloned into; ClubMemberInfo and
        // ClubJoinInfo below are the row templates that are copied.
        ClubUI.MyClubPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "MyClubPanel/Grid").gameObject;
        ClubUI.ClubMemberInfo = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "ClubMemberInfo").gameObject;
        ClubUI.Go_ClubListInfo = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Go_ClubListInfo").gameObject;
        ClubUI.Go_ClubJoinMsg = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "Go_ClubJoinMsg").gameObject;
        ClubUI.ClubJoinPanel = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "ClubJoinPanel/Grid").gameObject;
        ClubUI.ClubJoinInfo = GameUtility.UItool.FindDeepChild(ClubUI.ClubInfoPanel, "ClubJoinInfo").gameObject;

        ClubUI.Btn_CloseClubUpgrade = GameUtility.UItool.FindDeepChild(ClubUI.ClubUpgradePanel, "Btn_CloseClubUpgrade").gameObject;
        ClubUI.Btn_UpgradeClub = GameUtility.UItool.FindDeepChild(ClubUI.ClubUpgradePanel, "Btn_UpgradeClub").gameObject;
        ClubUI.Lb_NextLevel = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.ClubUpgradePanel, "Lb_NextLevel");
        ClubUI.Lb_ClubNum = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.ClubUpgradePanel, "Lb_ClubNum");
        ClubUI.Lb_UpgradeCost = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.ClubUpgradePanel, "Lb_UpgradeCost");
        ClubUI.Lb_MyScore = GameUtility.UItool.FindDeepChild<UILabel>(ClubUI.ClubUpgradePanel, "Lb_MyScore");
        ClubUI.Go_UpgradeInfoList = GameUtility.UItool.FindDeepChild(ClubUI.ClubUpgradePanel, "Go_UpgradeInfoList").gameObject;
        // Go_UpgradeInfo is a template row and Go_UpgradeInfoList the parent that holds the copies
        // made in UpdateClubInfoMsg.
        ClubUI.Go_UpgradeInfo = GameUtility.UItool.FindDeepChild(ClubUI.ClubUpgradePanel, "Go_UpgradeInfo").gameObject;

        ClubUI.Btn_CloseClubTask = GameUtility.UItool.FindDeepChild(ClubUI.ClubTaskPanel, "Btn_CloseClubTask").gameObject;
        ClubUI.Btn_CloseClubTask2 = GameUtility.UItool.FindDeepChild(ClubUI.ClubTaskPanel, "Btn_CloseClubTask2").gameObject;

        ClubUI.Btn_CloseSignOut = GameUtility.UItool.FindDeepChild(ClubUI.SignOutClubPanel, "Btn_CloseSignOut").gameObject;
        ClubUI.Btn_CloseSignOut2 = GameUtility.UItool.FindDeepChild(ClubUI.SignOutClubPanel, "Btn_CloseSignOut2").gameObject;
        ClubUI.Btn_SignOutClub = GameUtility.UItool.FindDeepChild(ClubUI.SignOutClubPanel, "Btn_SignOutClub").gameObject;

        ClubUI.Btn_CloseJurisdictionPanel = GameUtility.UItool.FindDeepChild(ClubUI.JurisdictionPanel, "Btn_CloseJurisdictionPanel").gameObject;
        ClubUI.Btn_Setting = GameUtility.UItool.FindDeepChild(ClubUI.JurisdictionPanel, "Btn_Setting").gameObject;
        // Template row and grid parent for the permission list, which OnBtn_JurisdictionClick
        // fills.
        ClubUI.JurisdictionInfo = GameUtility.UItool.FindDeepChild(ClubUI.JurisdictionPanel, "JurisdictionInfo").gameObject;
        ClubUI.JurisdictionInfoPanel = GameUtility.UItool.FindDeepChild(ClubUI.JurisdictionPanel, "JurisdictionInfoPanel/Grid").gameObject;
        ClubUI.UIP_JurisdictionControl = GameUtility.UItool.FindDeepChild<UIPopupList>(ClubUI.JurisdictionPanel, "UIP_JurisdictionControl");

        ClubUI.Btn_ClosePostionSetting = GameUtility.UItool.FindDeepChild(ClubUI.PostionSettingPanel, "Btn_ClosePostionSetting").gameObject;
        ClubUI.Btn_PostionSetting = GameUtility.UItool.FindDeepChild(ClubUI.PostionSettingPanel, "Btn_PostionSetting").gameObject;
        ClubUI.Btn_MemberSignOut = GameUtility.UItool.FindDeepChild(ClubUI.PostionSettingPanel, "Btn_MemberSignOut").gameObject;
        // Template row and grid for the position list that ShowPostionSettingPanel rebuilds.
        ClubUI.PostionSettingInfo = GameUtility.UItool.FindDeepChild(ClubUI.PostionSettingPanel, "PostionSettingInfo").gameObject;
        ClubUI.PostionPanel = GameUtility.UItool.FindDeepChild(ClubUI.PostionSettingPanel, "PostionPanel/Grid").gameObject;
        #endregion
    }
	/// <summary>
	/// 开始
	/// </summary>
	void Start()
	{
		// Start runs after every Awake, so all references exist here; the whole screen starts
		// hidden and is shown later by ClubMsg or by a button.
		ClubUI.ClubPanel.SetActive(false);
        ClubUI.ClubChoicePanel.SetActive(false);
		ClubUI.CreatClubPanel.SetActive(false);
		ClubUI.SearchClubPanel.SetActive(false);
        ClubUI.ClubInfoPanel.SetActive(false);
        ClubUI.ClubUpgradePanel.SetActive(false);
        ClubUI.ClubTaskPanel.SetActive(false);
        ClubUI.SignOutClubPanel.SetActive(false);
        ClubUI.JurisdictionPanel.SetActive(false);
        ClubUI.PostionSettingPanel.SetActive(false);
	}

    /// <summary>
    /// 添加UI物件绑定函数
    /// </summary>
    public void AddUIEventListener()
    {
        #region 公会
        // Each assignment replaces any earlier onClick delegate on that object rather than adding
        // to it, so each button keeps exactly the one handler set here.
        UIEventListener.Get(ClubUI.Btn_CloseClubChoice).onClick = OnBtn_CloseClubChoiceClick;
        UIEventListener.Get(ClubUI.Btn_CreatClub).onClick = OnBtn_CreatClubClick;
        UIEventListener.Get(ClubUI.Btn_SearchClub).onClick = OnBtn_SearchClubClick;

        UIEventListener.Get(ClubUI.Btn_CloseCreatClub).onClick = OnBtn_CloseCreatClubClick;
        // Both close buttons on a sub-panel share one handler, so a change to the close behaviour
        // covers both.
        UIEventListener.Get(ClubUI.Btn_CloseCreatClub2).onClick = OnBtn_CloseCreatClubClick;
        UIEventListener.Get(ClubUI.Btn_CreatMyClub).onClick = OnBtn_CreatMyClubClick;

        UIEventListener.Get(ClubUI.Btn_CloseSearchClub).onClick = OnBtn_CloseSearchClubClick;
        UIEventListener.Get(ClubUI.Btn_CloseSearchClub2).onClick = OnBtn_CloseSearchClubClick;
        UIEventListener.Get(ClubUI.Btn_JoinClub).onClick = OnBtn_JoinClubClick;
        UIEventListener.Get(ClubUI.Btn_Search).onClick = OnBtn_SearchClick;

        UIEventListener.Get(ClubUI.Btn_Upgrade).onClick = OnBtn_UpgradeClick;
        UIEventListener.Get(ClubUI.Btn_CloseClubInfo).onClick = OnBtn_CloseClubInfoClick;
        UIEventListener.Get(ClubUI.Btn_ClubDole).onClick = OnBtn_ClubDoleClick;
        UIEventListener.Get(ClubUI.Btn_ClubTask).onClick = OnBtn_ClubTaskClick;
        UIEventListener.Get(ClubUI.Btn_Jurisdiction).onClick = OnBtn_JurisdictionClick;
        UIEventListener.Get(ClubUI.Btn_ApplicantionInfo).onClick = OnBtn_ApplicantionInfoClick;
        UIEventListener.Get(ClubUI.Btn_ClubSignOut).onClick = OnBtn_ClubSignOutClick;

        UIEventListener.Get(ClubUI.Btn_CloseClubUpgrade).onClick = OnBtn_CloseClubUpgradeClick;
        UIEventListener.Get(ClubUI.Btn_UpgradeClub).onClick = OnBtn_UpgradeClubClick;

        UIEventListener.Get(ClubUI.Btn_CloseClubTask).onClick = OnBtn_CloseClubTaskClick;
        UIEventListener.Get(ClubUI.Btn_CloseClubTask2).onClick = OnBtn_CloseClubTaskClick;

        UIEventListener.Get(ClubUI.Btn_CloseSignOut).onClick = OnBtn_CloseSignOutClick;
        UIEventListener.Get(ClubUI.Btn_CloseSignOut2).onClick = OnBtn_CloseSignOutClick;
        UIEventListener.Get(ClubUI.Btn_SignOutClub).onClick = OnBtn_SignOutClubClick;

        UIEventListener.Get(ClubUI.Btn_CloseJurisdictionPanel).onClick = OnBtn_CloseJurisdictionPanelClick;
        UIEventListener.Get(ClubUI.Btn_Setting).onClick = OnBtn_SettingClick;
        UIEventListener.Get(ClubUI.Btn_ClosePostionSetting).onClick = OnBtn_ClosePostionSettingClick;
        UIEventListener.Get(ClubUI.Btn_PostionSetting).onClick = OnBtn_PostionSettingClick;
        UIEventListener.Get(ClubUI.Btn_MemberSignOut).onClick = OnBtn_MemberSignOutClick;
        // The close button of the join-request view is looked up here, at binding time, rather
        // than stored in ClubUI.
        UIEventListener.Get(GameUtility.UItool.FindDeepChild(ClubUI.Go_ClubJoinMsg, "Btn_CloseClubJoin").gameObject).onClick = OnBtn_CloseClubJoinClick;
        // EventDelegate.Add appends to the popup's onChange list, so ChangeVerifyType runs
        // whenever the selected verify option changes.
        EventDelegate.Add(ClubUI.UIP_JurisdictionControl.onChange, ChangeVerifyType);
        #endregion
    }

    #region UI回调函数
    /// <summary>
    /// 搜索公会按键回调
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_SearchClubClick(GameObject go)
    {
        // Opens the search panel without hiding the choice panel, unlike the create path, which
        // swaps the two panels.
        ClubUI.SearchClubPanel.SetActive(true);
    }
    /// <summary>
    /// 选择创建公会界面回调
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_CreatClubClick(GameObject go)
    {
        // Swaps the choice panel for the create panel and shows the cost and minimum level that
        // ClubMsg cached when the server reported no club; "点数" and "级" are appended as units.
        ClubUI.ClubChoicePanel.SetActive(false);
        ClubUI.CreatClubPanel.SetActive(true);
        ClubUI.Lb_CreatClubCost.text = GlobalClass.ClubClass.CreatClubCost + "点数";
        ClubUI.Lb_CreatClubLevel.text = GlobalClass.ClubClass.CreatClubLevel + "级";
    }
    /// <summary>
    /// 关闭选择界面按键回调
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_CloseClubChoiceClick(GameObject go)
    {
        ClubUI.ClubPanel.SetActive(false);
    }

    //======创建公会======
    /// <summary>
    /// 创建公会按钮回调
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_CreatMyClubClick(GameObject go)
    {
        // Only an empty or null name is rejected locally; any other check is left to the server,
        // whose numeric desc comes back through CreatClubMsg.
        if (string.IsNullOrEmpty(ClubUI.Input_ClubName.value))
        {
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel("公会名称不能为空");
            return;
        }
        // The reply arrives later with code guildCreateReq and is handled by CreatClubMsg; nothing
        // on screen changes here.
        JsonEvent.getInstance().SendJsonMsg("guildName", ClubUI.Input_ClubName.value, (int)NetWorkDefine.wsGuildReq.guildCreateReq);
    }
    /// <summary>
    /// 关闭创建界面按键回调
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_CloseCreatClubClick(GameObject go)
    {
        ClubUI.ClubChoicePanel.SetActive(true);
        ClubUI.CreatClubPanel.SetActive(false);
    }
    //======搜索公会======
    /// <summary>
    /// 加入公会按键回调
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_JoinClubClick(GameObject go)
    {
        // The ID box content is sent as typed, with no local empty check; JoinClubMsg handles the
        // reply.
        JsonEvent.getInstance().SendJsonMsg("guildID", ClubUI.Input_ClubID.value, (int)NetWorkDefine.wsGuildReq.guildJoinReq);
    }
    /// <summary>
    /// 关闭查找按键回调
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_CloseSearchClubClick(GameObject go)
    {
        ClubUI.SearchClubPanel.SetActive(false);
    }
    /// <summary>
    /// 搜索公会按键回调
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_SearchClick(GameObject _go)
    {
        // Search reuses the join ID input; SearchClubMsg writes the found club name into
        // Lb_ClubName.
        JsonEvent.getInstance().SendJsonMsg("guildID", ClubUI.Input_ClubID.value, (int)NetWorkDefine.wsGuildReq.guildSearchReq);
    }
    /// <summary>
    /// 公会升级按键回调
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_UpgradeClick(GameObject _go)
    {
        // This only requests upgrade details; UpdateClubInfoMsg opens the upgrade panel when they
        // arrive.
        JsonEvent.getInstance().SendJsonMsg("guildID", GlobalClass.ClubClass.ClubID, (int)NetWorkDefine.wsGuildReq.guildUpdateReq);
    }
    /// <summary>
    /// 关闭公会界面
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_CloseClubInfoClick(GameObject _go)
    {
        // Closing the info view also hides the root, so the whole guild screen disappears.
        ClubUI.ClubInfoPanel.SetActive(false);
        ClubUI.ClubPanel.SetActive(false);
    }
    /// <summary>
    /// 关闭加入界面
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_CloseClubJoinClick(GameObject _go)
    {
        // Switches the info panel back from the application list to the member list;
        // ApplicantionClubMsg performs the reverse switch.
        ClubUI.ClubJoinPanel.SetActive(false);
        ClubUI.MyClubPanel.SetActive(true);
        ClubUI.Go_ClubJoinMsg.SetActive(false);
        ClubUI.Go_ClubListInfo.SetActive(true);
    }
    /// <summary>
    /// 进入公会救济金
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_ClubDoleClick(GameObject _go)
    {
        // Requests totals, then opens the dole panel immediately with an empty string, without
        // waiting for the reply.
        JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildTotalReq);
        ClubDolePanel.clubDolePanel.ShowClubDolePanel(string.Empty);
    }
    /// <summary>
    /// 进入公会任务界面
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_ClubTaskClick(GameObject _go)
    {
        ClubUI.ClubTaskPanel.SetActive(true);
    }
    /// <summary>
    /// 进入权限设置
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_JurisdictionClick(GameObject _go)
    {
        // Old rows are removed before rebuilding so that reopening the panel does not stack
        // duplicates.
        GameObjectExtend.ClearAllChild(ClubUI.JurisdictionInfoPanel);
        ClubUI.JurisdictionPanel.SetActive(true);
        UnityEngine.Debug.Log("int_VerifyType" + GlobalClass.ClubClass.int_VerifyType);
        // Maps the cached numeric verify type to the popup's option text: 0 is "禁止申请", 1 is
        // "需要审核", 2 is "直接通过", and any other value falls back to the text for 1. ChangeVerifyType
        // applies the inverse mapping.
        switch (GlobalClass.ClubClass.int_VerifyType)
        {
            case 0:ClubUI.UIP_JurisdictionControl.value = "禁止申请";break;
            case 1: ClubUI.UIP_JurisdictionControl.value = "需要审核"; break;
            case 2: ClubUI.UIP_JurisdictionControl.value = "直接通过"; break;
            default: ClubUI.UIP_JurisdictionControl.value = "需要审核"; break;
        }
        // One row per position in Json_PositionDefine; both tables are read with the same index m,
        // so row m of the info table is shown as belonging to position m.
        for (int i = GlobalClass.ClubClass.Json_PositionDefine.Count, m = 0; m < i; m++)
        {
            GameObject tempobj = (GameObject)UnityEngine.Object.Instantiate(ClubUI.JurisdictionInfo);
            // Column 2 of a position-info row is a times value, and "-1" is shown as "0"; a row
            // [3,10,-1,50] therefore shows times 0 and each-get 50.
            tempobj.transform.Find("Lb_Times").GetComponent<UILabel>().text = GlobalClass.ClubClass.Json_PositionInfo[m][2].ToString() == "-1" ? "0" : GlobalClass.ClubClass.Json_PositionInfo[m][2].ToString();
            tempobj.transform.Find("Lb_EachGet").GetComponent<UILabel>().text = GlobalClass.ClubClass.Json_PositionInfo[m][3].ToString();
            // Column 1 of a position definition is its display name, which is followed by the
            // fixed label text.
            tempobj.transform.Find("Lb_Position").GetComponent<UILabel>().text = GlobalClass.ClubClass.Json_PositionDefine[m][1].ToString() + "每月可领救济金次数:";
            // Reparenting and then resetting local position and scale puts the clone under the
            // grid at unit scale; the grid reflow below sets the final layout.
            tempobj.transform.parent = ClubUI.JurisdictionInfoPanel.transform;
            tempobj.transform.localPosition = Vector3.zero;
            tempobj.transform.localScale = Vector3.one;
        }
        // repositionNow tells the grid to lay out its children again, which places the clones
        // added above.
        ClubUI.JurisdictionInfoPanel.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// 成员列表/入会审核
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_ApplicantionInfoClick(GameObject _go)
    {
        // The button's own label text decides the action: "成员列表" reloads members via 1001, and
        // "入会审核" loads the application list via 1009. UpdateMemberInfo and ApplicantionClubMsg
        // switch the label between these two texts, so the label acts as the view state.
        if (ClubUI.Lb_ApplicantionInfo.text == "成员列表")
        {
            JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildMemberInfoReq);
        }
        else if (ClubUI.Lb_ApplicantionInfo.text == "入会审核")
        {
            JsonEvent.getInstance().SendJsonMsg("guildID", GlobalClass.ClubClass.ClubID, (int)NetWorkDefine.wsGuildReq.guildApplicantionReq);
            // Hides the pending-application badge once the list is requested.
            if (ClubUI.Go_ApplyNum.activeSelf) { ClubUI.Go_ApplyNum.SetActive(false); }
        }
    }
    /// <summary>
    /// 退出公会按键
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_ClubSignOutClick(GameObject _go)
    {
        ClubUI.SignOutClubPanel.SetActive(true);
    }
    /// <summary>
    /// 关闭升级
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_CloseClubUpgradeClick(GameObject _go)
    {
        ClubUI.ClubUpgradePanel.SetActive(false);
    }
    /// <summary>
    /// 升级按键回调
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_UpgradeClubClick(GameObject _go)
    {
        // Reuses the confirm box owned by ReceiveClubPanel and sets its text to an upgrade
        // question; UpgradeClubMsg hides that box when the upgrade reply arrives.
        ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(true);
        ReceiveClubPanel.ReceiveClubUI.Lb_Receive_Contribution.text = "确定升级吗？";
    }
    /// <summary>
    /// 关闭公会任务
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_CloseClubTaskClick(GameObject _go)
    {
        ClubUI.ClubTaskPanel.SetActive(false);
    }
    /// <summary>
    /// 关闭退出公会界面
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_CloseSignOutClick(GameObject _go)
    {
        ClubUI.SignOutClubPanel.SetActive(false);
    }
    /// <summary>
    /// 退出公会按键回调
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_SignOutClubClick(GameObject _go)
    {
        // SignOutClubMsg handles the reply and closes the panels on success.
        JsonEvent.getInstance().SendJsonMsg("guildID", GlobalClass.ClubClass.ClubID, (int)NetWorkDefine.wsGuildReq.guildQuitReq);
    }
    /// <summary>
    /// 保存公会入会审核按键回调
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_SettingClick(GameObject _go)
    {
        // Sends the backup value chosen in the popup, not int_VerifyType; the live value changes
        // only after VerifyTypeClubMsg receives success.
        JsonEvent.getInstance().SendJsonMsg("guildID", "verifyType", GlobalClass.ClubClass.ClubID, GlobalClass.ClubClass.int_VerifyTypeBackup.ToString(), (int)NetWorkDefine.wsGuildReq.guildVerifyTypeReq);
    }
    /// <summary>
    /// 关闭按键回调
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_CloseJurisdictionPanelClick(GameObject _go)
    {
        ClubUI.JurisdictionPanel.SetActive(false);
    }
    /// <summary>
    /// 切换入会审核
    /// </summary>
    public void ChangeVerifyType()
    {
        // Option text to number: "直接通过" gives 2, "禁止申请" 0, "需要审核" 1, and any unknown text 1. Only
        // the backup field is written, so closing the panel without saving leaves int_VerifyType
        // unchanged.
        switch (ClubUI.UIP_JurisdictionControl.value)
        {
            case "直接通过": GlobalClass.ClubClass.int_VerifyTypeBackup = 2; break;
            case "禁止申请": GlobalClass.ClubClass.int_VerifyTypeBackup = 0; break;
            case "需要审核": GlobalClass.ClubClass.int_VerifyTypeBackup = 1; break;
            default: GlobalClass.ClubClass.int_VerifyTypeBackup = 1; break;
        }
        debug.Log(ClubUI.UIP_JurisdictionControl.value + "__" + GlobalClass.ClubClass.int_VerifyTypeBackup);
    }

    /// <summary>
    /// 进入职位设置
    /// </summary>
    public void ShowPostionSettingPanel()
    {
        // Called from the position and kick replies; the panel is shown first, then its rows are
        // rebuilt from the cached tables.
        ClubUI.PostionSettingPanel.SetActive(true);
        GameObjectExtend.ClearAllChild(ClubUI.PostionPanel);
        for (int i = GlobalClass.ClubClass.Json_PositionDefine.Count, m = 0; m < i; m++)
        {
            GameObject tempobj = (GameObject)UnityEngine.Object.Instantiate(ClubUI.PostionSettingInfo);
            tempobj.transform.Find("Lb_Position").GetComponent<UILabel>().text = GlobalClass.ClubClass.Json_PositionDefine[m][1].ToString();
            // Columns 0 and 1 of a position-info row are shown as current over limit, so [2,5,...]
            // reads "2/5".
            tempobj.transform.Find("Lb_Num").GetComponent<UILabel>().text = GlobalClass.ClubClass.Json_PositionInfo[m][0].ToString() + "/" + GlobalClass.ClubClass.Json_PositionInfo[m][1].ToString();
            tempobj.transform.Find("Lb_Times").GetComponent<UILabel>().text = GlobalClass.ClubClass.Json_PositionInfo[m][2].ToString() == "-1" ? "0" : GlobalClass.ClubClass.Json_PositionInfo[m][2].ToString();
            // The row's toggle component keeps the position ID that its row stands for.
            tempobj.transform.Find("Tg_PositionSetting").GetComponent<Tg_PositionSetting>().positionID = GlobalClass.ClubClass.Json_PositionDefine[m][0].ToString();
            // Preselects the row whose position ID equals str_PositionSettingID and copies that ID
            // into str_PositionID, the value OnBtn_PostionSettingClick sends if the user confirms
            // without changing the toggle. If no row matches, str_PositionID keeps its earlier
            // value.
            if (GlobalClass.ClubClass.str_PositionSettingID == GlobalClass.ClubClass.Json_PositionDefine[m][0].ToString())
            {
                tempobj.transform.Find("Tg_PositionSetting").GetComponent<UIToggle>().value = true;
                GlobalClass.ClubClass.str_PositionID = GlobalClass.ClubClass.Json_PositionDefine[m][0].ToString();
            }
            tempobj.transform.parent = ClubUI.PostionPanel.transform;
            tempobj.transform.localPosition = Vector3.zero;
            tempobj.transform.localScale = Vector3.one;
        }
        ClubUI.PostionPanel.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// 关闭职位设置
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_ClosePostionSettingClick(GameObject _go)
    {
        ClubUI.PostionSettingPanel.SetActive(false);
    }
    /// <summary>
    /// 职位设置按键回调
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_PostionSettingClick(GameObject _go)
    {
        // Sends the club ID, target member ID and chosen position ID as three named fields;
        // PositionsettingClubMsg handles the reply.
        JsonEvent.getInstance().SendJsonMsg("guildID", "memberID", "position", GlobalClass.ClubClass.ClubID, GlobalClass.ClubClass.str_MemberSettingID, GlobalClass.ClubClass.str_PositionID, (int)NetWorkDefine.wsGuildReq.guildPositionReq);
        
    }
    /// <summary>
    /// 踢出成员按键回调
    /// </summary>
    /// <param name="_go"></param>
    void OnBtn_MemberSignOutClick(GameObject _go)
    {
        // Kick uses the same selected member ID as the position change; SignOutMemberClubMsg
        // handles the reply.
        JsonEvent.getInstance().SendJsonMsg("guildID", "memberID", GlobalClass.ClubClass.ClubID, GlobalClass.ClubClass.str_MemberSettingID, (int)NetWorkDefine.wsGuildReq.guildKickReq);
    }
    #endregion

    /// <summary>
    /// 协议回调
    /// </summary>
    /// <param name="dataObj"></param>
    public void OnExtensionResponse(MessageStruct dataObj)
    {
        // Payload bytes become a string, the string is parsed as JSON, and the numeric "code"
        // field picks the handler. A missing or non-numeric code makes int.Parse throw before any
        // handler runs.
        string data = ComClass.ByteToString(dataObj.Data);
        Debug.Log(this.GetType().Name + ": " + data);
        JsonData jsonMsg = JsonMapper.ToObject(data);
        int _code = int.Parse(jsonMsg["code"].ToString());
        switch (_code)
        {
            case (int)NetWorkDefine.wsGuildReq.guildMemberInfoReq://获取公会数据1001
                ClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildCreateReq://创建公会1002
                CreatClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildSearchReq://搜索公会1003
                SearchClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildJoinReq://加入公会1004
                JoinClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildUpdateReq://公会升级信息1005
                UpdateClubInfoMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildUpgradeReq://公会升级1006
                UpgradeClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildTaskListReq://公会任务列表1007
                ClubTaskListMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildQuitReq://退出公会1008
                SignOutClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildApplicantionReq://公会入会申请1009
                ApplicantionClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildVerifyTypeReq://修改入会审核条件1010
                VerifyTypeClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildDonateReq://贡献公会点数1011
                ContributionDoleMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildDrawReq://领取公会点数1012
                ReceiveDoleMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildPositionReq://职位设置界面1013
                PositionsettingClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildKickReq://成员离开公会1014
                SignOutMemberClubMsg(jsonMsg);
                break;
            case (int)NetWorkDefine.wsGuildReq.guildApplyResultReq://成员入会申请审批1015
                MemberApplyMsg(jsonMsg);
                break;
            // Codes not listed here, such as replies to guildTotalReq, are ignored by this panel.
            default: break;
        }
    }
    /// <summary>
    /// 1001
    /// </summary>
    /// <param name="jsonData"></param>
    public void ClubMsg(JsonData jsonData)
    {
        // The first 1001 reply only fills data and leaves the screen hidden, then clears the flag;
        // every later 1001 reply opens the root panel before its contents are set.
        if (GlobalClass.ClubClass.isFirstSendClubMsg)
        {
            GlobalClass.ClubClass.isFirstSendClubMsg = false;
        }
        else
        {
            ClubUI.ClubPanel.SetActive(true);
        }
        // "ret" is cached as a string: "1" means the player is in a club, "0" means not, and a
        // negative number shows a tip. Any other positive value changes nothing beyond the root
        // panel.
        GlobalClass.ClubClass.str_ClubMsgRet = jsonData["ret"].ToString();
        if (GlobalClass.ClubClass.str_ClubMsgRet == "1")//如果返回正常
        {
            // Own position is kept as a string because it serves as a key into Json_PositionDefine
            // and, once parsed, in the rank comparison in UpdateMemberInfo.
            GlobalClass.ClubClass.MyPosition = jsonData["info"]["position"].ToString();
            GlobalClass.ClubClass.str_ReceiveTimes = jsonData["info"]["leftTimes"].ToString();
            GlobalClass.ClubClass.ClubID = jsonData["info"]["details"]["id"].ToString();
            GlobalClass.ClubClass.ClubDole = jsonData["info"]["details"]["pool"].ToString();
            GlobalClass.ClubClass.DolelLimit = jsonData["info"]["details"]["DolelLimit"].ToString();
            ClubUI.Lb_MyClubName.text = jsonData["info"]["details"]["name"].ToString();
            ClubUI.Lb_MyClubLevel.text = jsonData["info"]["details"]["level"].ToString();
            ClubUI.Lb_MyClubID.text = jsonData["info"]["details"]["id"].ToString();
            ClubUI.Lb_MyClubMemberCount.text = jsonData["info"]["details"]["num"].ToString() + "/" + jsonData["info"]["details"]["maxnum"].ToString();

            // The position tables must be stored before UpdateMemberInfo runs, because it indexes
            // them by MyPosition and by each member's position.
            GlobalClass.ClubClass.Json_PositionDefine = jsonData["info"]["details"]["positionDefine"];
            GlobalClass.ClubClass.Json_PositionInfo = jsonData["info"]["details"]["positionInfo"];
            GlobalClass.ClubClass.int_VerifyType = int.Parse(jsonData["info"]["details"]["VerifyType"].ToString());
            GlobalClass.ClubClass.int_applyNum = int.Parse(jsonData["info"]["details"]["applyNum"].ToString());

            JsonData jsonDataMember = jsonData["info"]["members"];
            UpdateMemberInfo(jsonDataMember);
            // The badge shows the pending application count only when that count is above zero.
            if (GlobalClass.ClubClass.int_applyNum <= 0)
            {
                ClubUI.Go_ApplyNum.SetActive(false);
            }
            else
            {
                ClubUI.Go_ApplyNum.SetActive(true);
                ClubUI.Go_ApplyNum.transform.Find("Label").GetComponent<UILabel>().text = GlobalClass.ClubClass.int_applyNum.ToString();
            }
            // Resets the info panel to the member-list view and hides the choice panel, whatever
            // view was open before.
            ClubUI.Go_ClubListInfo.SetActive(true);
            ClubUI.Go_ClubJoinMsg.SetActive(false);
            ClubUI.MyClubPanel.SetActive(true);
            ClubUI.ClubJoinPanel.SetActive(false);
            ClubUI.ClubInfoPanel.SetActive(true);
            ClubUI.ClubChoicePanel.SetActive(false);
        }
        else if (GlobalClass.ClubClass.str_ClubMsgRet == "0")//没有公会
        {
            // Creation cost and level are cached here so that OnBtn_CreatClubClick can display
            // them.
            GlobalClass.ClubClass.CreatClubCost = jsonData["info"]["config"]["cost"].ToString();
            GlobalClass.ClubClass.CreatClubLevel = jsonData["info"]["config"]["minLevel"].ToString();
            ClubUI.ClubInfoPanel.SetActive(false);
            ClubUI.ClubChoicePanel.SetActive(true);
        }
        else if (int.Parse(GlobalClass.ClubClass.str_ClubMsgRet) < 0)
        {
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel("无法进入公会");
        }
    }
    /// <summary>
    /// Rebuilds the member list from rows of [id, nickname, positionID, donated, received], then
    /// decides which management buttons show from the player's own position flags.
    /// Json_PositionDefine and MyPosition must be set before this runs.
    /// </summary>
    public void UpdateMemberInfo(JsonData _jsonDataMember)
    {
        GameObjectExtend.ClearAllChild(ClubUI.MyClubPanel);
        // Position definitions are read with the player's position ID as key: column 3 is a flag
        // for seeing every member's donated and received figures, column 2 a flag for management
        // rights, and both are compared with "1".
        string _IsdonatePoint = GlobalClass.ClubClass.Json_PositionDefine[GlobalClass.ClubClass.MyPosition][3].ToString();
        string _CanManage = GlobalClass.ClubClass.Json_PositionDefine[GlobalClass.ClubClass.MyPosition][2].ToString();
        for (int i = _jsonDataMember.Count, m = 0; m < i; m++)
        {
            GameObject tempobj = (GameObject)UnityEngine.Object.Instantiate(ClubUI.ClubMemberInfo);
            tempobj.transform.Find("Lb_ID").GetComponent<UILabel>().text = _jsonDataMember[m][0].ToString();
            // The player's own row gets a tinted background and is stored in Go_MyClubMemberInfo,
            // which the donate and receive replies write to later. If no row matches the user ID,
            // the field keeps the row stored before.
            if (_jsonDataMember[m][0].ToString() == GlobalClass.UserInfo.str_UserID)
            {
                tempobj.transform.Find("Bg").GetComponent<UISprite>().color = new Color(0.86f, 0.66f, 0.5f, 0.58f);
                ClubUI.Go_MyClubMemberInfo = tempobj;
            }
            tempobj.transform.Find("Lb_NickName").GetComponent<UILabel>().text = _jsonDataMember[m][1].ToString();
            tempobj.transform.Find("Lb_Position").GetComponent<UILabel>().text = GlobalClass.ClubClass.Json_PositionDefine[_jsonDataMember[m][2].ToString()][1].ToString();
            // The modify button stores the member's ID and position ID.
            tempobj.transform.Find("Btn_Modify").GetComponent<Btn_ClubMemberInfo>().ID = _jsonDataMember[m][0].ToString();
            tempobj.transform.Find("Btn_Modify").GetComponent<Btn_ClubMemberInfo>().str_PositionID = _jsonDataMember[m][2].ToString();
            // Figures are filled for every row when the visibility flag is "1", otherwise only for
            // the player's own row; other rows keep the template's text.
            if ((_IsdonatePoint == "1") || (tempobj.transform.Find("Lb_ID").GetComponent<UILabel>().text == GlobalClass.UserInfo.str_UserID))
            {
                tempobj.transform.Find("Lb_Donated").GetComponent<UILabel>().text = _jsonDataMember[m][3].ToString();
                tempobj.transform.Find("Lb_Received").GetComponent<UILabel>().text = _jsonDataMember[m][4].ToString();
            }
            if (_CanManage == "1")
            {
                // A larger position number ranks lower. A manager at position "1" gets an active
                // modify button for a member at "3" (3 > 1), but only the plain label for another
                // member at "1".
                if (int.Parse(_jsonDataMember[m][2].ToString()) > int.Parse(GlobalClass.ClubClass.MyPosition))
                {
                    tempobj.transform.Find("Btn_Modify").gameObject.SetActive(true);
                    tempobj.transform.Find("Lb_Modify").gameObject.SetActive(false);
                }
                else
                {
                    tempobj.transform.Find("Btn_Modify").gameObject.SetActive(false);
                    tempobj.transform.Find("Lb_Modify").gameObject.SetActive(true);
                }
            }
            else
            {
                tempobj.transform.Find("Btn_Modify").gameObject.SetActive(false);
                tempobj.transform.Find("Lb_Modify").gameObject.SetActive(true);
            }
            tempobj.transform.parent = ClubUI.MyClubPanel.transform;
            tempobj.transform.localPosition = Vector3.zero;
            tempobj.transform.localScale = Vector3.one;
        }
        ClubUI.MyClubPanel.GetComponent<UIGrid>().repositionNow = true;
        // Restores the applications button to its "入会审核" mode in white, undoing the red "成员列表"
        // state that ApplicantionClubMsg sets.
        ClubUI.Lb_ApplicantionInfo.text = "入会审核";
        ClubUI.Lb_ApplicantionInfo.color = Color.white;
        // Buttons follow the management flag. "1" shows upgrade, permissions and applications, and
        // hides sign-out only for position "1". "0" and any other value show only sign-out, dole
        // and task.
        switch (_CanManage)
        {
            case "0":
                ClubUI.Btn_Upgrade.SetActive(false);
                ClubUI.Btn_Jurisdiction.SetActive(false);
                ClubUI.Btn_ApplicantionInfo.SetActive(false);
                ClubUI.Btn_ClubSignOut.SetActive(true);
                ClubUI.Btn_ClubDole.SetActive(true);
                ClubUI.Btn_ClubTask.SetActive(true);
                break;
            case "1":
                if (GlobalClass.ClubClass.MyPosition == "1")
                {
                    ClubUI.Btn_ClubSignOut.SetActive(false);
                }
                else
                {
                    ClubUI.Btn_ClubSignOut.SetActive(true);
                }
                ClubUI.Btn_Upgrade.SetActive(true);
                ClubUI.Btn_Jurisdiction.SetActive(true);
                ClubUI.Btn_ApplicantionInfo.SetActive(true);
                ClubUI.Btn_ClubDole.SetActive(true);
                ClubUI.Btn_ClubTask.SetActive(true);
                break;
            default:
                ClubUI.Btn_Upgrade.SetActive(false);
                ClubUI.Btn_Jurisdiction.SetActive(false);
                ClubUI.Btn_ApplicantionInfo.SetActive(false);
                ClubUI.Btn_ClubSignOut.SetActive(true);
                ClubUI.Btn_ClubDole.SetActive(true);
                ClubUI.Btn_ClubTask.SetActive(true);
                break;
        }
        // Reflows the button grid so that hidden buttons leave no gaps.
        ClubUI.ClubInfoPanel.transform.Find("Button/Grid").GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 1002
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreatClubMsg(JsonData jsonData)
    {
        // On success, only the create panel closes and a tip shows. On "0", the numeric desc
        // becomes the tip.
        string _ret = jsonData["ret"].ToString();
        if (_ret == "1")//创建成功
        {
            ClubUI.CreatClubPanel.SetActive(false);
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel("恭喜您！创建公会成功！");
        }
        else if (_ret == "0")//创建失败
        {
            string _desc = jsonData["info"]["desc"].ToString();
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(int.Parse(_desc));
        }
    }
    /// <summary>
    /// 1003
    /// </summary>
    /// <param name="jsonData"></param>
    public void SearchClubMsg(JsonData jsonData)
    {
        // Fills the club name label on success; "0" shows the server's desc code as a tip, and any
        // other ret is ignored.
        string _ret = jsonData["ret"].ToString();
        if (_ret == "1")//搜索成功
        {
            ClubUI.Lb_ClubName.text = jsonData["info"]["name"].ToString();
        }
        else if (_ret == "0")//搜索失败
        {
            int _desc = int.Parse(jsonData["info"]["desc"].ToString());
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        }
    }
    /// <summary>
    /// 1004
    /// </summary>
    /// <param name="jsonData"></param>
    public void JoinClubMsg(JsonData jsonData)
    {
        // Desc is parsed and the tip shown before ret is checked, for success and failure alike,
        // so a reply without a numeric desc throws here.
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        if (_ret == "0")//加入失败
        {
        }
        else if (_ret == "1")//加入成功
        {
            // On success, the search inputs are cleared, both entry panels are closed, and a fresh
            // 1001 request reloads the club view.
            ClubUI.Input_ClubID.value = string.Empty;
            ClubUI.Lb_ClubName.text = string.Empty;
            ClubUI.SearchClubPanel.SetActive(false);
            ClubUI.ClubChoicePanel.SetActive(false);
            JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildMemberInfoReq);
        }
    }
    /// <summary>
    /// 1005
    /// </summary>
    /// <param name="jsonData"></param>
    public void UpdateClubInfoMsg(JsonData jsonData)
    {
        // Old upgrade rows are removed before ret is checked, so a failure leaves the list empty.
        GameObjectExtend.ClearAllChild(ClubUI.Go_UpgradeInfoList);
        string _ret = jsonData["ret"].ToString();
        if (_ret == "1")//获取升级信息成功
        {
            ClubUI.ClubUpgradePanel.SetActive(true);
            ClubUI.Lb_NextLevel.text = jsonData["info"]["level"].ToString();
            ClubUI.Lb_ClubNum.text = jsonData["info"]["maxnum"].ToString();
            ClubUI.Lb_UpgradeCost.text = jsonData["info"]["cost"].ToString();
            // One row per entry in position_config, labelled with the position name at the same
            // index of the cached definition table; the columns are count, times ("-1" shown as
            // "0") and each-get.
            for (int i = jsonData["info"]["position_config"].Count, m = 0; m < i; m++)
            {
                GameObject tempobj = (GameObject)UnityEngine.Object.Instantiate(ClubUI.Go_UpgradeInfo);
                tempobj.transform.Find("Lb_UpgradeName").GetComponent<UILabel>().text = GlobalClass.ClubClass.Json_PositionDefine[m][1].ToString();
                tempobj.transform.Find("Lb_UpgradeNum").GetComponent<UILabel>().text = jsonData["info"]["position_config"][m][0].ToString();
                tempobj.transform.Find("Lb_Times").GetComponent<UILabel>().text = jsonData["info"]["position_config"][m][1].ToString()=="-1" ? "0" : jsonData["info"]["position_config"][m][1].ToString();
                tempobj.transform.Find("Lb_EachGetPoint").GetComponent<UILabel>().text = jsonData["info"]["position_config"][m][2].ToString();
                tempobj.transform.parent = ClubUI.Go_UpgradeInfoList.transform;
                // Rows are stacked by hand 30 units apart: m = 0 sits at y 60, m = 1 at 30, m = 2
                // at 0, m = 3 at -30.
                tempobj.transform.localPosition = new Vector2(0, 60 - m * 30);
                tempobj.transform.localScale = Vector3.one;
            }
        }
        else if (_ret == "0")//获取升级信息失败
        {
            // "0" is treated as the top level reached, and the server's desc is shown as a tip.
            ClubUI.Lb_NextLevel.text = "已到达最高级";
            int _desc = int.Parse(jsonData["info"]["desc"].ToString());
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        }
    }
    /// <summary>
    /// 1006
    /// </summary>
    /// <param name="jsonData"></param>
    public void UpgradeClubMsg(JsonData jsonData)
    {
        // Closes the confirm box opened by OnBtn_UpgradeClubClick first, whatever the result.
        ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(false);
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        if (_ret == "1")//升级成功
        {
            // Success refreshes three things: totals, the member view (1001) and the upgrade
            // details (1005), so the upgrade panel is rebuilt with the new figures.
            JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildTotalReq);
            JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildMemberInfoReq);
            JsonEvent.getInstance().SendJsonMsg("guildID", GlobalClass.ClubClass.ClubID, (int)NetWorkDefine.wsGuildReq.guildUpdateReq);
        }
        else if (_ret == "0")//升级失败
        {

        }
    }
    /// <summary>
    /// 1007
    /// </summary>
    /// <param name="jsonData"></param>
    public void ClubTaskListMsg(JsonData jsonData)
    {
        // Shows the panel and logs the "apply" field; neither ret branch does anything more.
        ClubUI.ClubTaskPanel.SetActive(true);
        string _ret = jsonData["ret"].ToString();
        Debug.Log(jsonData["info"]["apply"].ToString());
        if (_ret == "0")//获取失败
        {

        }
        else if (_ret == "1")//获取成功
        {

        }
    }
    /// <summary>
    /// 1008
    /// </summary>
    public void SignOutClubMsg(JsonData jsonData)
    {
        // The tip shows for both results. Success closes the sign-out and info panels and requests
        // 1001 again, and when that reply has ret "0", ClubMsg shows the choice panel.
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        if (_ret == "0")//退出失败
        {

        }
        else if (_ret == "1")//退出成功
        {
            ClubUI.SignOutClubPanel.SetActive(false);
            ClubUI.ClubInfoPanel.SetActive(false);
            JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildMemberInfoReq);
        }
    }
    /// <summary>
    /// 1009
    /// </summary>
    public void ApplicantionClubMsg(JsonData jsonData)
    {
        // Previous application rows are cleared before the result is checked.
        GameObjectExtend.ClearAllChild(ClubUI.ClubJoinPanel);
        string _ret = jsonData["ret"].ToString();
        if (_ret == "0")//申请列表获取失败
        {
            int _desc = int.Parse(jsonData["info"]["desc"].ToString());
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        }
        else if (_ret == "1")//申请列表获取成功
        {
            // Success switches the info panel from the member view to the application view and
            // turns the toggle button into a red "成员列表", so the next press reloads members.
            ClubUI.Go_ClubListInfo.SetActive(false);
            ClubUI.Go_ClubJoinMsg.SetActive(true);
            ClubUI.MyClubPanel.SetActive(false);
            ClubUI.ClubJoinPanel.SetActive(true);
            ClubUI.Lb_ApplicantionInfo.text = "成员列表";
            ClubUI.Lb_ApplicantionInfo.color = Color.red;
            // Each application row is [id, nickname, time, validate]; the id goes both into the
            // label and into the row's Btn_ApplicantionInfo.
            for (int i = jsonData["info"]["apply"].Count, m = 0; m < i; m++)
            {
                GameObject tempobj = (GameObject)UnityEngine.Object.Instantiate(ClubUI.ClubJoinInfo);
                tempobj.transform.Find("Lb_ID").GetComponent<UILabel>().text = jsonData["info"]["apply"][m][0].ToString();
                tempobj.GetComponent<Btn_ApplicantionInfo>().applyID = jsonData["info"]["apply"][m][0].ToString();
                tempobj.transform.Find("Lb_NickName").GetComponent<UILabel>().text = jsonData["info"]["apply"][m][1].ToString();
                // The start point is midnight on 1 January 1970 converted to local time, so adding
                // the elapsed span gives a local timestamp.
                System.DateTime startdDateTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
                // Seconds become ticks by appending seven zeros, since one second is 10,000,000
                // ticks of 100 ns; a time of 1500 gives "15000000000" ticks. Convert.ToInt32 first
                // rounds the parsed double to an int.
                long lTime = long.Parse(System.Convert.ToInt32(double.Parse(jsonData["info"]["apply"][m][2].ToString())) + "0000000");
                System.TimeSpan toNowOfTimes = new System.TimeSpan(lTime);
                tempobj.transform.Find("Lb_Time").GetComponent<UILabel>().text = startdDateTime.Add(toNowOfTimes).ToString("yyyy-MM-dd HH:mm:ss");
                // Column 3 is stored as an integer on the row component.
                tempobj.GetComponent<Btn_ApplicantionInfo>().Validate = int.Parse(jsonData["info"]["apply"][m][3].ToString());
                tempobj.transform.parent = ClubUI.ClubJoinPanel.transform;
                // Rows get a manual y position as in the upgrade list (60, 30, 0, …), and the grid
                // reflow below then sets the final layout.
                tempobj.transform.localPosition = new Vector2(0, 60 - m * 30);
                tempobj.transform.localScale = Vector3.one;
            }
            ClubUI.ClubJoinPanel.GetComponent<UIGrid>().repositionNow = true;
        }
    }
    /// <summary>
    /// 1010
    /// </summary>
    /// <param name="jsonData"></param>
    public void VerifyTypeClubMsg(JsonData jsonData)
    {
        // Desc is parsed for both results, but the tip shows only on success; a failure just
        // closes the permissions panel.
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        if (_ret == "0")//设置失败
        {
            ClubUI.JurisdictionPanel.SetActive(false);
        }
        else if (_ret == "1")//设置成功
        {
            // On success, the server's verifyType becomes the live value, so the next opening of
            // the permissions panel preselects it.
            GlobalClass.ClubClass.int_VerifyType = int.Parse(jsonData["info"]["verifyType"].ToString());
            ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        }
    }
    /// <summary>
    /// 1011
    /// </summary>
    /// <param name="jsonData"></param>
    public void ContributionDoleMsg(JsonData jsonData)
    {
        // The tip shows and the confirm box closes for every result. On success, totalDole updates
        // the cached pool and the dole label, and "point" goes into the Donated label of the row
        // that UpdateMemberInfo stored as Go_MyClubMemberInfo.
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(false);
        if (_ret == "0")//筹码不足
        {

        }
        else if (_ret == "1")//筹码充足
        {
            JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildTotalReq);
            GlobalClass.ClubClass.ClubDole = jsonData["info"]["totalDole"].ToString();
            ClubDolePanel.ClubDoleUI.Lb_ClubDole.text = GlobalClass.ClubClass.ClubDole;
            ClubUI.Go_MyClubMemberInfo.transform.Find("Lb_Donated").GetComponent<UILabel>().text = jsonData["info"]["point"].ToString();

        }
    }
    /// <summary>
    /// 1012
    /// </summary>
    /// <param name="jsonData"></param>
    public void ReceiveDoleMsg(JsonData jsonData)
    {
        // Same shape as the donate reply, plus the remaining-times count, where "-1" is shown as
        // "0".
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        ReceiveClubPanel.ReceiveClubUI.Receive_ContributionClubPanel.SetActive(false);
        if (_ret == "0")//筹码不足
        {

        }
        else if (_ret == "1")//筹码充足
        {
            JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildTotalReq);
            GlobalClass.ClubClass.ClubDole = jsonData["info"]["totalDole"].ToString();
            GlobalClass.ClubClass.str_ReceiveTimes = jsonData["info"]["remainTimes"].ToString();
            ClubDolePanel.ClubDoleUI.Lb_ClubDole.text = GlobalClass.ClubClass.ClubDole;
            ClubDolePanel.ClubDoleUI.Lb_ReceiveDoleTimes.text = GlobalClass.ClubClass.str_ReceiveTimes == "-1" ? "0" : GlobalClass.ClubClass.str_ReceiveTimes;
            ClubUI.Go_MyClubMemberInfo.transform.Find("Lb_Received").GetComponent<UILabel>().text = jsonData["info"]["point"].ToString();
        }
    }
    /// <summary>
    /// 1013
    /// </summary>
    /// <param name="jsonData"></param>
    public void PositionsettingClubMsg(JsonData jsonData)
    {
        // On success, the new position table is stored first, since both ShowPostionSettingPanel
        // and UpdateMemberInfo read it; the member list is rebuilt from this reply's members
        // without another request.
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        if (_ret == "0")//设置失败
        {

        }
        else if (_ret == "1")//设置成功
        {
            GlobalClass.ClubClass.Json_PositionInfo = jsonData["info"]["positionInfo"];
            ShowPostionSettingPanel();
            JsonData jsonDataMember = jsonData["info"]["members"];
            UpdateMemberInfo(jsonDataMember);
        }
    }
    /// <summary>
    /// 1014
    /// </summary>
    /// <param name="jsonData"></param>
    public void SignOutMemberClubMsg(JsonData jsonData)
    {
        // On success, the position panel is rebuilt from the new table, and the member list is
        // reloaded through a fresh 1001 request rather than from this reply.
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        if (_ret == "0")//踢出失败
        {

        }
        else if (_ret == "1")//踢出成功
        {
            GlobalClass.ClubClass.Json_PositionInfo = jsonData["info"]["positionInfo"];
            ShowPostionSettingPanel();
            JsonEvent.SendJsonMsg((int)NetWorkDefine.wsGuildReq.guildMemberInfoReq);
        }
    }
    /// <summary>
    /// 1015
    /// </summary>
    /// <param name="jsonData"></param>
    public void MemberApplyMsg(JsonData jsonData)
    {
        // Whatever the result, the tip shows and the application list is requested again, so the
        // list is refreshed through the 1009 reply.
        string _ret = jsonData["ret"].ToString();
        int _desc = int.Parse(jsonData["info"]["desc"].ToString());
        ClubTipsPanel.clubTipsPanel.ShowClubTipsPanel(_desc);
        JsonEvent.getInstance().SendJsonMsg("guildID", GlobalClass.ClubClass.ClubID, (int)NetWorkDefine.wsGuildReq.guildApplicantionReq);
        if (_ret == "0")
        {

        }
        else if (_ret == "1")
        {
        }
    }



    /// <summary>
    /// 公会提示消息
    /// </summary>
    public enum ClubTipsEnum
    {
        /// <summary>
        /// Values must match the numeric desc codes the server sends; ClubTipsPanel shows
        /// the Description text for a code.
        /// </summary>
        [Description("找不到此公会")]
        NOT_FIND_GUILD = 5001,
        [Description("找不到此成员")]
        NOT_FIND_MEMBER = 5002,
        [Description("成员加入失败")]
        ADD_USER_MONEY_ERROR = 5003,
        [Description("没有此成员")]
        NOT_THIS_GUILD_MEMBER = 5004,
        [Description("点数不足")]
        NOT_ENOUGH_MONEY = 5005,
        [Description("未知错误...")]
        ARG_ERROR = 5006,
        [Description("创建失败,含有非法字符")]
        HAS_ILLEGAL_WORDS = 5007,
        [Description("公会名字太短")]
        GUILD_NAME_TOO_SHORT = 5008,
        [Description("公会名字太长")]
        GUILD_NAME_TOO_LONG = 5009,
        [Description("等级不够")]
        LEVEL_NOT_ENOUGH = 5010,
        /// <summary>
        /// Success texts sit in this enum beside errors (5011, 5015, 5024, 5054, 5064 and others),
        /// so a tip shown for every ret can read as a confirmation.
        /// </summary>
        [Description("已发送申请,等待会长审核")]
        APPLY_JOIN_SUCCESS = 5011,
        [Description("该用户已经加入公会")]
        USER_HAS_JOINED_GUILD = 5012,
        [Description("对不起,该公会目前已禁止申请加入")]
        FORBIDDEN_JOIN = 5013,
        [Description("公会名额已满")]
        GUILD_FULL = 5014,
        [Description("恭喜你,加入公会成功")]
        JOIN_SUCCESS = 5015,
        /// <summary>
        /// Values jump from 5015 to 5021 here and leave further gaps below; only the listed numbers
        /// resolve to a member, so any other code has no name.
        /// </summary>
        [Description("公会已经最高等级")]
        GUILD_IS_MAX_LEVEL = 5021,
        [Description("不是此公会会长")]
        NOT_IS_THE_OWNER = 5022,
        [Description("升级公会点数不足")]
        UPGRADE_MONEY_NOT_ENOUGH = 5023,
        [Description("升级公会成功")]
        UPGRADE_GUILD_SUCCESS = 5024,
        [Description("成功离开公会")]
        LEAVE_GUILD_SUCCESS = 5031,
        [Description("会长不能退出公会")]
        OWNER_CANT_LEAVE = 5032,
        [Description("没有申请信息")]
        NOT_APPLY_INFO = 5033,
        [Description("您没有此权限")]
        NOT_THE_GUILD_MANAGER = 5034,
        [Description("验证方式没有变化")]
        EQUAL_OLD_VERIFY_TYPE = 5041,
        [Description("入会申请条件修改成功")]
        SET_GUILD_VERIFY_TYPE = 5042,
        [Description("无法捐赠点数")]
        CANT_DONATE_POINT = 5051,
        [Description("捐赠点数失败")]
        DONATE_POINT_ERROR = 5052,
        [Description("捐赠点数已达限制")]
        DONATE_POINT_LIMIT = 5053,
        [Description("捐赠成功")]
        DONATE_SUCCESS = 5054,
        [Description("捐赠次数不足")]
        DONATE_LEFT_TIMES_NOT_ENOUGH = 5055,
        [Description("无法领取点数")]
        CANT_RECEIVE_POINT = 5061,
        [Description("救济金不够领取")]
        DOLE_NOT_ENOUGH = 5062,
        [Description("剩余领取次数不足")]
        LEFT_TIMES_NOT_ENOUGH = 5063,
        [Description("领取成功")]
        RECEIVE_SUCCESS = 5064,
        [Description("没有公会成员信息")]
        NOT_MEMBER_INFO = 5071,
        [Description("公会ID错误")]
        GUILD_ID_ERROR = 5072,
        [Description("职位信息无法获取")]
        POSITION_ARG_ERROR = 5073,
        [Description("职位没有变化")]
        EQUAL_OLD_POSITION = 5074,
        [Description("权限不足")]
        AUTHORITY_ERROR = 5075,
        [Description("该职位已满")]
        THIS_POSITION_FULL = 5076,
        [Description("成功设置职位")]
        SET_POSITION_SUCCESS = 5077,
        [Description("无法设置职位")]
        CANT_SET_POSITION = 5078,
        [Description("成功踢出成员")]
        KICK_MEMBER_SUCCESS = 5079,
        [Description("不存在该玩家")]
        USER_NOT_EXISTS = 5081,
        [Description("公会名称已存在")]
        GUILD_NAME_EXISTS = 5082,
        [Description("该玩家已加入公会")]
        USER_JOINED_GUILD = 5083,
        [Description("申请信息不存在")]
        NOT_THIS_APPLY_INFO = 5084,
        [Description("处理成功")]
        PROCESS_SUCCESS = 5085,
        [Description("通知修改成功")]
        MODIFY_NOTICE_SUCCESS = 5086,
        [Description("请前往连环夺宝放弃点数")]
        NEED_GIVEUP_POINT = 5090,
        [Description("邮件不存在")]
        MAIL_NOT_EXISTS = 5091,
        [Description("未知错误。")]
        MAIL_ID_ERROR = 5092,
        [Description("邮件为空")]
        ENPTY_MAIL_LIST = 5093,
        [Description("成功操作")]
        OPTION_SUCCESS = 5094,
    }
    /// <summary>
    /// Turns an enum value into display text using its Description attribute, returning "UNKNOWN"
    /// on failure instead of throwing.
    /// </summary>
    public static class EnumUtility
    {
        /// <summary>
        /// Enum.GetName returns null for a value with no member rather than throwing; the catch
        /// covers other failures, such as a type that is not an enum or a value of the wrong type.
        /// </summary>
        private static string GetName(Type t, object v)
        {
            try
            {
                return Enum.GetName(t, v);
            }
            catch
            {
                return "UNKNOWN";
            }
        }

        /// <summary>
        /// Looks up the name first, then the field with that name, then its Description; value 5001
        /// gives the name NOT_FIND_GUILD and the text "找不到此公会". A value without a member, such as
        /// 5016, gives a null name, GetField(null) throws, and the result is "UNKNOWN".
        /// </summary>
        public static string GetDescription(Type t, object v)
        {
            try
            {
                FieldInfo fi = t.GetField(GetName(t, v));
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                // A member with no Description attribute returns its name instead.
                return attributes.Length > 0 ? attributes[0].Description : GetName(t, v);
            }
            catch
            {
                return "UNKNOWN";
            }
        }
    }
}
