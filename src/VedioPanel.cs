/*
 * Runs the video panel. Awake looks up its child widgets, wires their click handlers and hides the
 * panel. InitOpenVedioPanel then shows the public tab, asks the server for the first page of
 * public videos and comments, and builds the personal list from saved data. Server replies come
 * back through OnExtensionResponse, which splits each reply on '%', fills shared GlobalClass
 * arrays and adds rows or comment text. Page counters and created rows stay in this instance until
 * the close button resets the counters and destroys the rows.
 */
using LitJson;
using System;
using System.Collections.Generic;
using static UIElement_Phone;
using UnityEngine;

public class VedioPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; holds the most recently awakened instance.
    /// </summary>
    public static VedioPanel vedioPanel;

    /// <summary>
    /// Page numbers last requested for public videos and for comments; both are reset to 0 on
    /// close.
    /// </summary>
    private int int_Page;
    private int int_CommentPage;
    /// <summary>
    /// Running counts used only to name new rows; close leaves them as they are, so after 5 rows a
    /// reopened list names its next row 1006.
    /// </summary>
    private int int_PublicVedio;
    private int int_MyVedio;

    /// <summary>
    /// Rows cloned from the templates; close destroys each one and clears both lists.
    /// </summary>
    public List<GameObject> MyVedioList = new List<GameObject>();
    public List<GameObject> PublicVedioList = new List<GameObject>();

    public VedioPanelElement VedioUI = new VedioPanelElement();

    void Awake()
    {
        // UI_InitScene has to run before AddButtonEnvent, which attaches handlers to the objects
        // it finds; the panel is hidden only after both.
        vedioPanel = this;
        UI_InitScene();
        AddButtonEnvent();
        VedioUI.Go_VedioPanel.SetActive(false);
    }

    void Start ()
    {
        // The shared value must parse as an integer; at 0 or below, the tip label keeps the text
        // it has in the scene.
        if (int.Parse(GlobalClass.HallClass.str_UnBindingTips) > 0)
        {
            VedioUI.Label_VedioCommentTips.text = "发送一次评论需要消耗" + GlobalClass.HallClass.str_UnBindingTips + "个喇叭";
        }
    }

    void UI_InitScene()
    {
        // All lookups are paths under this object; the load-more button sits inside the public
        // grid, and Tg_PublicVedioInfo and Tg_MyVedioInfo are the templates that rows are cloned
        // from.
        VedioUI.Go_VedioPanel = this.gameObject;

        VedioUI.PublicVedio = VedioUI.Go_VedioPanel.transform.Find("Vedio/PublicVedio");
        VedioUI.PublicVedioPanel = VedioUI.PublicVedio.transform.Find("PublicVedioPanel/Grid");
        VedioUI.Tg_PublicVedioInfo = VedioUI.PublicVedio.transform.Find("Tg_PublicVedioInfo");

        VedioUI.MyVedio = VedioUI.Go_VedioPanel.transform.Find("Vedio/MyVedio");
        VedioUI.MyVedioPanel    = VedioUI.MyVedio.transform.Find("MyVedioPanel/Grid");
        VedioUI.Tg_MyVedioInfo  = VedioUI.MyVedio.transform.Find("Tg_MyVedioInfo");

        VedioUI.Btn_LoadMorePublicVedio = VedioUI.PublicVedioPanel.transform.Find("Btn_LoadMorePublicVedio");

        VedioUI.Input_Comment = VedioUI.Go_VedioPanel.transform.Find("Comment/Input_Comment").GetComponent<UIInput>();
        VedioUI.CommentPanel = VedioUI.Go_VedioPanel.transform.Find("Comment/CommentPanel/Grid");
        VedioUI.Lb_CommentLabel = VedioUI.CommentPanel.transform.Find("Lb_CommentLabel").GetComponent<UILabel>();
        VedioUI.Label_VedioCommentTips  = VedioUI.Go_VedioPanel.transform.Find("Comment/Label_VedioCommentTips").GetComponent<UILabel>();

        VedioUI.Tg_MyVedio       = VedioUI.Go_VedioPanel.transform.Find("Button/Tg_MyVedio").gameObject;
        VedioUI.Tg_PublicVedio   = VedioUI.Go_VedioPanel.transform.Find("Button/Tg_PublicVedio").gameObject;
        VedioUI.Btn_CloseVedio   = VedioUI.Go_VedioPanel.transform.Find("Button/Btn_CloseVedio").gameObject;
        VedioUI.Btn_Send         = VedioUI.Go_VedioPanel.transform.Find("Button/Btn_Send").gameObject;
        VedioUI.Btn_LoadMoreComment = VedioUI.Go_VedioPanel.transform.Find("Button/Btn_LoadMoreComment").gameObject;

        VedioUI.Label_ShareVedioByPeople = VedioUI.Go_VedioPanel.transform.Find("Label_ShareVedioByPeople").GetComponent<UILabel>();
    }

    void AddButtonEnvent()
    {
        // Each handler is assigned with =, replacing any handler the listener already had.
        UIEventListener.Get(VedioUI.Tg_MyVedio).onClick = this.OnTg_MyVedioClick;
        UIEventListener.Get(VedioUI.Tg_PublicVedio).onClick = this.OnTg_PublicVedioClick;
        UIEventListener.Get(VedioUI.Btn_CloseVedio).onClick = this.OnBtn_CloseVedioClick;
        UIEventListener.Get(VedioUI.Btn_Send).onClick = OnBtn_SendClick;
        UIEventListener.Get(VedioUI.Btn_LoadMoreComment).onClick = this.OnBtn_LoadMoreCommentClick;
        UIEventListener.Get(VedioUI.Btn_LoadMorePublicVedio.gameObject).onClick = this.OnBtn_LoadMorePublicVedioClick;
    }

    public void InitOpenVedioPanel()
    {
        // Relies on both counters being 0, as they are after Awake or close, so the two requests
        // ask for page 1 and re-enable their buttons.
        OnTg_PublicVedioClick(null);
        OnBtn_LoadMorePublicVedioClick(null);
        OnBtn_LoadMoreCommentClick(null);
        CreatMyVedioData();
    }

    private void OnBtn_LoadMorePublicVedioClick(GameObject go)
    {
        // The page number is advanced before sending, so it always names the page being requested
        // next. It is reset to 0 only on close. Page 1 starts the list again, so the button comes back.
        int_Page++;
        if (int_Page == 1)
        {
            VedioUI.Btn_LoadMorePublicVedio.GetComponent<UIButton>().isEnabled = true;
            VedioUI.Btn_LoadMorePublicVedio.transform.Find("Label").GetComponent<UILabel>().text = "加载更多";
        }
        JsonEvent.getInstance().SendJsonMsg("Page", int_Page.ToString(), 182);
    }

    private void OnBtn_CloseVedioClick(GameObject go)
    {
        // Close resets the page counters so the next InitOpenVedioPanel starts again from page 1,
        // and removes all rows so reopening does not duplicate them.
        VedioUI.Go_VedioPanel.SetActive(false);
        VedioUI.Label_ShareVedioByPeople.gameObject.SetActive(true);
        int_CommentPage = 0;
        int_Page = 0;

        GamePanelController_Phone.gamepanelcontroller.CloseVedioPanel();

        if (MyVedioList.Count != 0)
        {
            foreach (GameObject row in MyVedioList)
            {
                Destroy(row);
            }
            MyVedioList.Clear();
        }

        if (PublicVedioList.Count != 0)
        {
            foreach (GameObject row in PublicVedioList)
            {
                Destroy(row);
            }
            PublicVedioList.Clear();
        }

        if (GamePanelController_Phone.gamepanelcontroller.GameUI.Go_Slot.activeSelf)
        {
            GamePanelController_Phone.gamepanelcontroller.GameUI.Go_Slot.SetActive(false);
        }
    }

    private void OnBtn_SendClick(GameObject go)
    {
        // Sends the comment text from the input field with fixed values for the other fields; the
        // reply arrives as UPLOAD_VEDIOCOMMENTS in OnExtensionResponse.
        JsonEvent.getInstance().SendJsonMsg(
            "VedioID", "VedioComments", "666666", VedioUI.Input_Comment.value, 
            MsgID.BSFB.UPLOAD_VEDIOCOMMENTS);
    }

    private void OnBtn_LoadMoreCommentClick(GameObject go)
    {
        // Reply 187 clears the label only when this counter equals 1, so later pages append to the
        // comments already shown. Page 1 starts the comments again, so the button comes back.
        int_CommentPage++;
        if (int_CommentPage == 1)
        {
            VedioUI.Btn_LoadMoreComment.GetComponent<UIButton>().isEnabled = true;
            VedioUI.Btn_LoadMoreComment.transform.Find("Label").GetComponent<UILabel>().text = "加载更多评论";
        }
        JsonEvent.getInstance().SendJsonMsg("Page", int_CommentPage.ToString(), 187);
    }

    private void OnTg_PublicVedioClick(GameObject go)
    {
        // The two tab handlers show one list and hide the other; neither sends a request.
        debug.Log("公共视频按钮");

        VedioUI.MyVedio.gameObject.SetActive(false);
        VedioUI.PublicVedio.gameObject.SetActive(true);
    }
    private void OnTg_MyVedioClick(GameObject go)
    {
        debug.Log("个人视频");

        VedioUI.MyVedio.gameObject.SetActive(true);
        VedioUI.PublicVedio.gameObject.SetActive(false);
    }

    /// <summary>
    /// 创建公共视频Object
    /// </summary>
    private void CreatPublicVedioData()
    {
        // Reads the shared arrays that the VEDIO_ITEMS reply has just filled; they hold only the
        // latest page, so each call adds that page's rows alongside the ones already in the grid.
        int count = GlobalClass.GameClass.str_VedioInfo_Group.Length;
        for (int i = 0; i < count; i++)
        {
            // Clones are placed at the template's local position, then reparented to the grid, and
            // localScale is reset to one after reparenting.
            GameObject aVedioData = (GameObject)Instantiate(VedioUI.Tg_PublicVedioInfo.gameObject, VedioUI.Tg_PublicVedioInfo.transform.localPosition, Quaternion.identity);

            aVedioData.GetComponent<PublicVedioInfo>().str_VedioID = GlobalClass.GameClass.str_VedioID_Group[i];
            aVedioData.GetComponent<PublicVedioInfo>().str_VedioSharer = GlobalClass.GameClass.str_VedioNickName_Group[i];

            aVedioData.transform.Find("Label_NickName").GetComponent<UILabel>().text = "分享者：" + GlobalClass.GameClass.str_VedioNickName_Group[i];
            aVedioData.transform.Find("Label_Title").GetComponent<UILabel>().text = "标题：" + GlobalClass.GameClass.str_VedioTitle_Group[i];
            aVedioData.transform.Find("Label_PlayTime").GetComponent<UILabel>().text = "播放次数：" + GlobalClass.GameClass.str_VedioPlayTimes_Group[i];

            aVedioData.transform.parent = VedioUI.PublicVedioPanel;
            aVedioData.transform.localScale = Vector3.one;

            int_PublicVedio++;
            // Names run 1001, 1002 and on, taken from the running count.
            aVedioData.name = (int_PublicVedio + 1000).ToString();
            PublicVedioList.Add(aVedioData);
        }
        // The grid is enabled only after every new row is under it.
        VedioUI.PublicVedioPanel.GetComponent<UIGrid>().enabled = true;
    }

    /// <summary>
    /// 创建个人视频Object
    /// </summary>
    private void CreatMyVedioData()
    {
        // The value saved under the account name plus "MyVedioKey" is a list of further keys
        // joined by '&'; empty pieces are dropped, so "k1&&k2" gives two rows.
        string[] str_MyVediodate = SaveDate.GetString(GlobalClass.UserInfo.str_lastUserAccount + "MyVedioKey").Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < str_MyVediodate.Length; i++)
        {
            GameObject aMyVedioData = (GameObject)Instantiate(VedioUI.Tg_MyVedioInfo.gameObject, VedioUI.Tg_MyVedioInfo.transform.localPosition, Quaternion.identity);

            aMyVedioData.GetComponent<MyVedioInfo>().str_VedioDate = SaveDate.GetString(str_MyVediodate[i]);
            aMyVedioData.GetComponent<MyVedioInfo>().str_DataKey = str_MyVediodate[i];

            // An empty saved value leaves the template's time text in place.
            if (SaveDate.GetString(str_MyVediodate[i]) != string.Empty)
            {
                if (SaveDate.GetString(str_MyVediodate[i]).Contains("@"))
                {
                    // With empty pieces dropped, "clip@12345" gives ["clip", "12345"], and 12345
                    // is read as DateTime ticks.
                    string[] splitStr = SaveDate.GetString(str_MyVediodate[i]).Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                    System.DateTime dateTime = new System.DateTime(Int64.Parse(splitStr[1]));
                    aMyVedioData.transform.Find("Label_Time").GetComponent<UILabel>().text = dateTime.ToString("MM月dd日 HH:mm:ss");
                }
                else
                {
                    aMyVedioData.transform.Find("Label_Time").GetComponent<UILabel>().text = "未知时间";
                }
            }

            aMyVedioData.transform.parent = VedioUI.MyVedioPanel;
            aMyVedioData.transform.localScale = Vector3.one;

            int_MyVedio++;
            aMyVedioData.name = (int_MyVedio + 1000).ToString();
            MyVedioList.Add(aMyVedioData);
        }

        VedioUI.MyVedioPanel.GetComponent<UIGrid>().enabled = true;
    }

    /// <summary>
    /// 和服务器通讯
    /// </summary>
    /// <param name="dataObj"></param>
    public void OnExtensionResponse(SocketClass.MessageStruct dataObj)
    {
        // Replies without a '%' are ignored; the rest are split on '%' with empty fields dropped,
        // so an empty field shifts every later index down by one.
        string str_Object = ComClass.ByteToString(dataObj.Data);

        if (str_Object.Contains("%"))
        {
            string[] str_ReceiveGroup = str_Object.Split(new char[] { '%' }, System.StringSplitOptions.RemoveEmptyEntries);
            switch (dataObj.MainID)
            {
                case MsgID.BSFB.VEDIO_ITEMS://公共视频列表
                    debug.Log("处理182Length" + str_ReceiveGroup.Length);
                    // Field 1 below zero marks the last page: the load-more button is disabled and
                    // labelled as at the bottom, while any videos in field 2 are still shown.
                    if (int.Parse(str_ReceiveGroup[1]) < 0)
                    {
                        VedioUI.Btn_LoadMorePublicVedio.GetComponent<UIButton>().isEnabled = false;
                        VedioUI.Btn_LoadMorePublicVedio.transform.Find("Label").GetComponent<UILabel>().text = "已到底部";
                    }
                    if (str_ReceiveGroup.Length > 2)
                    {
                        // Field 2 holds records split by ';', each with ID, nickname, title and
                        // play count split by '#'; "7#Ann#Hi#3;8#Bo#Yo#5" fills each of the four
                        // arrays, which are replaced on every reply, with two entries and adds two
                        // rows.
                        GlobalClass.GameClass.str_VedioInfo_Group = str_ReceiveGroup[2].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        int count = GlobalClass.GameClass.str_VedioInfo_Group.Length;
                        GlobalClass.GameClass.str_VedioID_Group = new string[count];
                        GlobalClass.GameClass.str_VedioNickName_Group = new string[count];
                        GlobalClass.GameClass.str_VedioTitle_Group = new string[count];
                        GlobalClass.GameClass.str_VedioPlayTimes_Group = new string[count];
                        for (int i = 0; i < count; i++)
                        {
                            string[] str_VedioInfo = GlobalClass.GameClass.str_VedioInfo_Group[i].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);

                            GlobalClass.GameClass.str_VedioID_Group[i] = str_VedioInfo[0];
                            GlobalClass.GameClass.str_VedioNickName_Group[i] = str_VedioInfo[1];
                            GlobalClass.GameClass.str_VedioTitle_Group[i] = str_VedioInfo[2];
                            GlobalClass.GameClass.str_VedioPlayTimes_Group[i] = str_VedioInfo[3];
                        }
                        CreatPublicVedioData();
                    }
                    break;
                case MsgID.BSFB.GET_VEDIOCODE://播放视频
                    // Field 2 equal to "-1" sets str_errorCause to "65" and isShowPropsTips,
                    // clears GlobalClass.GameClass.isShowPlay and re-enables the close button; any
                    // other value is stored with isPlayPublicVedio set, and nothing in this class
                    // reads either back.
                    if (str_ReceiveGroup[2] == "-1")
                    {
                        GamePanelController_Phone.gamepanelcontroller.gameClass.str_errorCause = "65";
                        GamePanelController_Phone.gamepanelcontroller.gameClass.isShowPropsTips = true;
                        GlobalClass.GameClass.isShowPlay = false;
                        VedioUI.Btn_CloseVedio.GetComponent<UIButton>().isEnabled = true;
                    }
                    else
                    {
                        GlobalClass.GameClass.str_PublicVedioDataBy102 = str_ReceiveGroup[2];
                        GlobalClass.GameClass.isPlayPublicVedio = true;
                    }
                    break;
                case MsgID.BSFB.UPLOAD_VEDIOCODE://上传视频
                    // Field 2 equal to "0" hides the uploading panel; in every case field 3 is
                    // stored and str_errorCause "67" is shown, so the reply needs at least four
                    // non-empty fields.
                    if (str_ReceiveGroup[2] == "0")
                    {
                        GamePanelController_Phone.gamepanelcontroller.UpLoadingUI.Go_UpLoadingPanel.SetActive(false);
                    }
                    GlobalClass.GameClass.str_VedioReturn = str_ReceiveGroup[3];
                    GamePanelController_Phone.gamepanelcontroller.gameClass.str_errorCause = "67";
                    GamePanelController_Phone.gamepanelcontroller.gameClass.isShowPropsTips = true;
                    break;
                case MsgID.BSFB.UPLOAD_VEDIOCOMMENTS://上传视频评论
                    // Stores field 1 and shows str_errorCause "67", then resets the comment
                    // counter to 0 and requests page 1, so the list reloads from the start with
                    // the new comment; a props update request follows.
                    GlobalClass.GameClass.str_VedioReturn = str_ReceiveGroup[1];
                    GamePanelController_Phone.gamepanelcontroller.gameClass.str_errorCause = "67";
                    GamePanelController_Phone.gamepanelcontroller.gameClass.isShowPropsTips = true;
                    int_CommentPage = 0;
                    OnBtn_LoadMoreCommentClick(null);
                    JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_PROPS);
                    break;
                case MsgID.BSFB.PUBLICVEDIOCOMMENTS://视频评论列表
                    // The counter was advanced when the request was sent, so it reads 1 while the
                    // first page's reply is handled.
                    if (int_CommentPage == 1)
                    {
                        VedioUI.Lb_CommentLabel.text = string.Empty;
                    }
                    if (str_ReceiveGroup.Length > 2)
                    {
                        // Each ';' record is split on '#' and fields 1 and 2 are written as name
                        // and text in NGUI colour tags; "5#Ann#hi" appends
                        // "[2cecee]Ann[-][ffea00]:hi[-]" and a line break.
                        string[] str_CommentInfoGroup = str_ReceiveGroup[2].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        int count = str_CommentInfoGroup.Length;
                        debug.Log(count);
                        for (int i = 0; i < count; i++)
                        {
                            string[] str_Comment = str_CommentInfoGroup[i].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);

                            VedioUI.Lb_CommentLabel.text += "[2cecee]" + str_Comment[1] + "[-]" + "[ffea00]:" + str_Comment[2] + "[-]" + "\n\r";
                        }
                    }
                    else
                    {
                        // A reply with no list field means no more comments, so the button is
                        // disabled and labelled as at the bottom.
                        VedioUI.Btn_LoadMoreComment.GetComponent<UIButton>().isEnabled = false;
                        VedioUI.Btn_LoadMoreComment.transform.Find("Label").GetComponent<UILabel>().text = "已到底部";
                    }
                    break;
            }
        }
    }
}
