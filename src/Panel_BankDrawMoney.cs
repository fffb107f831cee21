/*
 * Panel for moving bank points back to the wallet behind a password. Show fills the labels from
 * the totals cached in GlobalClass.Bank and applies the lock state. It then restores the
 * remember-password checkbox and the password from GlobalClass.Bank.BankCode, and it opens the
 * help overlay once for each new user. ShowOnly is a variant that hides the deposit switch and
 * requests fresh totals; the enter-bank reply then restores the password. OK sends
 * MSG_BANK_QUTPOINTS with the MD5 of the password after confirmation. Hide and Close write the
 * checkbox state and password back to BankCode as "flag%password".
 */
using Client.UIScript;
using System;
using System.Text;
using UnityEngine;
using DataCtrl;

public class Panel_BankDrawMoney : Client.UIScript.UIPanel
{
    UIInfo uiInfo = new UIInfo();
 
    public Panel_BankDrawMoney(UIBaseWindow window, string path = "")
        : base(window, path)
    {
        GameObjectExtend.AssignAssetsInChildren(this.View, uiInfo);

        // A single listener on the whole view dispatches on the clicked object's name, so each
        // case string must match a child's name.
        this.View.SetOnClickListener((GameObject btn)
            =>
        {
            switch (btn.name)
            {
                case "AllMoneyBtn":

                    AllMoneyBtnHandler();
                    break;

                case "CloseBtn":
                    

                    // Saves the remember state explicitly here before the window is destroyed;
                    // Hide also saves it.
                    SavePlayerPrefs();
					UIMgr.GetInstance().DestroyWindow(this.Window);
                    break;

                case "DepositToggle":

                    // Hide saves the remember state before the deposit panel is shown, so
                    // switching panels keeps it.
                    Hide();
					Window.GetUIPanel<Panel_BankDeposit>(string.Empty).Show();

                    break;

                case "HelpBtn":

                    HelpBtnHandler();
                    break;

                case "InputPoints":

                    InputPointsHandler();
                    break;

                case "ModifyPassWordBtn":

                    window.GetUIPanel<Panel_BankModifyCode>(string.Empty).Show();
                    break;

                case "OKBtn":
                    OkBtnHandler();
                    break;
               
                default:

                    break;
            }
        });

        // Tips starts hidden, and a tap on BG hides it again.
        uiInfo.Tips.SetActive(false);

        // Tapping the help overlay closes it; HelpBtnHandler and the first-visit check in
        // ReadPlayerPrefs open it.
        UIEventListener.Get(uiInfo.HelpTips).onClick = (GameObject go)=>
        {
            if (uiInfo.HelpTips.activeSelf)
            {
                uiInfo.HelpTips.SetActive(false);
            }
        };

        // A tap on the background clears both the Tips object and the error tip under the password
        // field.
        UIEventListener.Get(uiInfo.BG).onClick = (GameObject go)=>
        {
            if (uiInfo.Tips.activeSelf)
            {
                uiInfo.Tips.SetActive(false);
            }

            ShowPassWordErrorTip(false, string.Empty);
        };

        // Every edit clears the error tip and cuts the text to 21 characters.
        uiInfo.InputPassWord.Input.onChange.Add(new EventDelegate(InputPassWordChange));
    }

    /// <summary>
    /// 显示界面时刷新当前点数数据
    /// </summary>
    public override void Show()
    {
        base.Show();


        // Show sends no request, so the totals come from the last enter-bank reply, which may be
        // one that Panel_BankDeposit received.
        uiInfo.InputPassWord.InputValue = string.Empty;

        uiInfo.InputPoints.transform.FindChild("Num").GetComponent<UILabel>().text = string.Empty;

        // Show does not re-enable PasteBtn or DepositToggle, so after ShowOnly they stay hidden on
        // this instance.
        uiInfo.PasteBtn2.SetActive(false);

        SetBankPoints(GlobalClass.Bank.BankPoints.ToString());

        SetWalletPoints(GlobalClass.Bank.WalletPoints.ToString());

        SetPassError(GlobalClass.Bank.bLock);

        // Runs last so that a remembered password can refill the input that was just cleared.
        ReadPlayerPrefs();
    }

    //用作只取出界面
    public void ShowOnly()
    {
        // Unlike Show, this requests fresh totals and does not call ReadPlayerPrefs itself;
        // EnterBankMsgReply calls it when the reply arrives.
        uiInfo.PasteBtn.SetActive(false);

        uiInfo.DepositToggle.SetActive(false);

        uiInfo.PasteBtn2.SetActive(true);

        base.Show();

        uiInfo.InputPassWord.InputValue = string.Empty;

        uiInfo.InputPoints.transform.FindChild("Num").GetComponent<UILabel>().text = string.Empty;

		JsonEvent.getInstance().SendJsonMsg("userid", GlobalClass.UserInfo.str_UserID, MessageMainID.MSG_BANK_ENTERBANK);

        // Disabling the collider stops the toggle from taking clicks even if it is activated
        // again; the call throws if the object has no BoxCollider.
        uiInfo.DepositToggle.GetComponent<BoxCollider>().enabled = false;
    }

    public override void Hide()
    {
        base.Hide();

        // Each hide writes the checkbox state and the password into GlobalClass.Bank.BankCode.
        SavePlayerPrefs();


    }

    private void GetInputValueCallBack(object points)
    {
        string point = (string)points;

        uiInfo.InputPoints.transform.FindChild("Num").GetComponent<UILabel>().text = ComClass.ConventCommaStr(point);
    }

    private void ReadPlayerPrefs()
    {
        // BankHelp holds the ID of the last user who saw the help. If it is empty or holds a
        // different ID, the help opens and the current ID is saved, so alternating users A, B, A
        // see the help on every switch.
        var indexID = PlayerPrefs.GetString("BankHelp");

        if (string.IsNullOrEmpty(indexID))
        {
            HelpBtnHandler();
            PlayerPrefs.SetString("BankHelp", GlobalClass.UserInfo.str_UserID);
        }
        else
        {
            if (indexID != GlobalClass.UserInfo.str_UserID)
            {
                HelpBtnHandler();
                PlayerPrefs.SetString("BankHelp", GlobalClass.UserInfo.str_UserID);
            }
        }

		// BankCode has the "flag%password" form written by SavePlayerPrefs; for example, "1%abc"
		// checks the box and fills in abc, while "0%abc" clears both.
		string val = GlobalClass.Bank.BankCode;

        if (!string.IsNullOrEmpty(val))
        {

            // RemoveEmptyEntries turns "1%" into just ["1"], which is why str.Length is checked. A
            // password containing '%' is split further, so "1%ab%c" fills in only "ab".
            string[] str = val.Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);

            if (str[0] == "1")
            {
                uiInfo.Checkbox_Rember.uiToggle.value = true;

                if (str.Length > 1)
                {
                    uiInfo.InputPassWord.InputValue = str[1];    
                }
            }
            else
            {
                uiInfo.Checkbox_Rember.uiToggle.value = false;
                uiInfo.InputPassWord.InputValue = string.Empty;
            }

        }
        else
        {
            uiInfo.Checkbox_Rember.uiToggle.value = false;

            uiInfo.InputPassWord.InputValue = string.Empty;
        }

    }

    private void SavePlayerPrefs()
    {
        // The password text is stored even when the box is unchecked; ReadPlayerPrefs ignores it
        // when the flag is not "1".
        string val = uiInfo.Checkbox_Rember.uiToggle.value ? "1" : "0";

        val += "%" + uiInfo.InputPassWord.InputValue;

		GlobalClass.Bank.BankCode = val;
    }

    protected override void RegisterListen()
    {
		// Listens for enter-bank replies, which are shared with Panel_BankDeposit, and for
		// withdrawal replies.
		Singleton<EventMgr>.Instance.AddListener(this, MessageMainID.MSG_BANK_ENTERBANK.ToString());
        Singleton<EventMgr>.Instance.AddListener(this, MessageMainID.MSG_BANK_QUTPOINTS.ToString());
    }

    protected override void RemoveListen()
    {
        if (Singleton<EventMgr>.HaveInstance())
        {
			Singleton<EventMgr>.Instance.RemoveListener(this, MessageMainID.MSG_BANK_ENTERBANK.ToString());
			Singleton<EventMgr>.Instance.RemoveListener(this, MessageMainID.MSG_BANK_QUTPOINTS.ToString());
        }
    }

    //Socket 返回数据处理
    public override bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null)
    {
        // eventData1 must be a SocketClass.MessageStruct; the cast throws for any other type.
        var arg = (SocketClass.MessageStruct)eventData1;

        string data = ComClass.ByteToString(arg.Data);

        Debug.Log(this.GetType().Name + ": " + data);


        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(data);

        // Dispatch uses arg.MainID; other IDs are ignored, and the method returns false in every
        // case.
        switch (arg.MainID)
        {
            case MessageMainID.MSG_BANK_ENTERBANK:   //进入保险箱

                EnterBankMsgReply(jsonData);
                break;

            case MessageMainID.MSG_BANK_QUTPOINTS:  //取出点数

				DrawMoneyMsgReply(jsonData);
                break;
        }

        return false;
    }

    private void InputPointsHandler()
    {

        // Checks the cached BankPoints, so an empty bank blocks the number pad.
        if (GlobalClass.Bank.BankPoints == 0)
        {
			DiceGame.Panel_DialogBox uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
			uIPanel.SetTipsPanel(null, "保险箱点数为0，无法取出", 1);
			return;
        }

        var panel = Window.GetUIPanel<Panel_BankInputNum>(string.Empty);
        // Passes the label's comma-formatted text as the starting value, and the callback writes
        // the entered result back formatted.
        panel.Show(uiInfo.InputPoints.transform.FindChild("Num").GetComponent<UILabel>().text, GetInputValueCallBack, Panel_BankInputNum.InputType.DrawMoney);

    }

    /// <summary>
    /// A ret "1" reply does the same work as in the deposit panel, then also applies the lock state
    /// and reruns ReadPlayerPrefs; ret "0" reports failure.
    /// </summary>
    private void EnterBankMsgReply(LitJson.JsonData jsonData)
    {
        string result = jsonData["ret"].ToString();

        if (result == "1")
        {
            string protectPoints = jsonData["info"]["bPoint"].ToString();

			GlobalClass.Bank.BankPoints = long.Parse(protectPoints);

            string usedPoints = jsonData["info"]["aPoint"].ToString();

			GlobalClass.Bank.WalletPoints = long.Parse(usedPoints);

            string isLock = jsonData["info"]["isLock"].ToString();

            if (isLock == "1")  //锁定状态
            {
				GlobalClass.Bank.bLock = true;
            }
            else
            {
				GlobalClass.Bank.bLock = false;
            }

            Debug.Log("bankPoints:" + protectPoints + " usedPoints:" + usedPoints + " isLock: " + isLock);

            SetPassError(GlobalClass.Bank.bLock);
            SetBankPoints(protectPoints);
            SetWalletPoints(usedPoints);

            // Runs on every enter-bank reply, so a password typed before the reply arrives is
            // replaced by the remembered one or cleared.
            ReadPlayerPrefs();
        }
        else if (result == "0")
        {
            string reasonType = jsonData["info"]["reasonType"].ToString();

            string strMsg = BankMsgTips.GetDescription(reasonType);

            DiceGame.Panel_DialogBox uIPanel = null;

            uIPanel =   Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);

            // Only code 1001 passes a callback that destroys the window; other codes show a plain
            // tip.
            if (reasonType == "1001")
            {

                uIPanel.SetTipsPanel(null, strMsg, 0, 1, (obj) =>
                {

                    //关闭当前页面  
                    UIMgr.GetInstance().DestroyWindow(this.Window);

                });  
            }
            else
            {
                uIPanel.SetTipsPanel(null, strMsg, 2);
            }
        }
    }

    private void DrawMoneyMsgReply(LitJson.JsonData jsonData)
    {
        string result = jsonData["ret"].ToString();

        if (result == "1")
        {

            string protectPoints = jsonData["info"]["bPoint"].ToString();

			GlobalClass.Bank.BankPoints = long.Parse(protectPoints);

            string usedPoints = jsonData["info"]["aPoint"].ToString();

			GlobalClass.Bank.WalletPoints = long.Parse(usedPoints);


            Debug.Log("bankPoints:" + protectPoints + " usedPoints:" + usedPoints);

            // Sends MSG_MONEY_QUERYPOINT with no fields; this panel does not listen for that
            // reply.
            JsonEvent.SendJsonMsg(MessageMainID.MSG_MONEY_QUERYPOINT);
            
            // Writes the raw aPoint text without commas. If ClubDolePanel.ClubDoleUI is null this
            // throws, and the labels and success tip below are never reached.
            ClubDolePanel.ClubDoleUI.Lb_MyPoint.text = usedPoints;
			
            SetBankPoints(protectPoints);
            SetWalletPoints(usedPoints);

            DiceGame.Panel_DialogBox uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
            uIPanel.SetTipsPanel(null, "取出成功！", 1);
        }
        else if (result == "0")
        {
            string reasonType = jsonData["info"]["reasonType"].ToString();

            Debug.Log("++++++++++++++++++++: " + reasonType);

            // Code 1009 sets the lock flag and swaps BottomInfo for Label_PassError with no
            // dialog. Codes 1002 and 1004 get a fixed warning dialog. Any other code shows its
            // BankMsgTips text under the password field.
            if (reasonType == "1009")
            {

				GlobalClass.Bank.bLock = true;


                SetPassError(true);
            }
            else if (reasonType == "1002" || reasonType == "1004")
            {
                string strMsg = "安全口令错误，一天之内错误5次之后，当天将不可再取出任何点数，请谨慎操作！";

                DiceGame.Panel_DialogBox uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
                uIPanel.SetTipsPanel(null, strMsg, 0, 1);
            }
            else
            {
                string strMsg = BankMsgTips.GetDescription(reasonType);

                ShowPassWordErrorTip(true, strMsg);
            }
        }
    }


    private void AllMoneyBtnHandler()
    {
        Debug.Log("AllMoneyBtnHandler");

        if (GlobalClass.Bank.BankPoints == 0)
        {
			DiceGame.Panel_DialogBox uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
			uIPanel.SetTipsPanel(null, "保险箱点数为0，无法取出！", 1);
			return;
        }

        // Copies the bank label's comma-formatted text, and OkBtnHandler passes it through
        // ConventNumStr before sending.
        uiInfo.InputPoints.transform.FindChild("Num").GetComponent<UILabel>().text = uiInfo.ProtectPoints.text;
    }

    private void HelpBtnHandler()
    {
        Debug.Log("HelpBtnHandler");
        uiInfo.HelpTips.SetActive(true);
    }

    private void OkBtnHandler()
    {
        Debug.Log("OkBtnHandler");
        DiceGame.Panel_DialogBox uIPanel = null;

        // An empty converted amount stops the request before any dialog asks for confirmation.
        string drawMoney = ComClass.ConventNumStr(uiInfo.InputPoints.transform.FindChild("Num").GetComponent<UILabel>().text);

        if (string.IsNullOrEmpty(drawMoney))
        {
            uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
            uIPanel.SetTipsPanel(null, "取出点数不能为空", 1);
            return;
        }
		uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
		// The amount is captured when OK is pressed, but the password is read inside the callback,
		// so it is the input's value at confirmation time.
		uIPanel.SetTipsPanel(null, "确定取出?", 0, 2, (obj) => 
		{
			string userID = GlobalClass.UserInfo.str_UserID;

			// The server receives ToMD5's 32-character hex digest instead of the typed text; an
			// empty password still produces a digest and is sent.
			string passWord = ToMD5.Encrypt(uiInfo.InputPassWord.InputValue);

			Debug.Log("userID：" + userID + " drawMoney:" + drawMoney);

			// Field names come first and their values follow in the same order: userid, passwd,
			// point.
			JsonEvent.getInstance().SendJsonMsg("userid", "passwd", "point", userID, passWord, drawMoney, MessageMainID.MSG_BANK_QUTPOINTS);
        });

    }

    private void SetWalletPoints(string points)
    {
        uiInfo.UsedPoints.text = ComClass.ConventCommaStr(points);
    }

    private void SetBankPoints(string points)
    {
        uiInfo.ProtectPoints.text = ComClass.ConventCommaStr(points);
    }

    /// <summary>
    /// FindChild returns null if Content has no child named Tips, and the next call then throws.
    /// </summary>
    private void ShowPassWordErrorTip(bool isShow, string tips = "")
    {
        var trans = uiInfo.InputPassWord.Content.transform.FindChild("Tips");

        trans.gameObject.SetActive(isShow);

        if (isShow)
        {
            trans.GetComponentInChildren<UILabel>().text = tips;
        }
    }

    /// <summary>
    /// The two objects switch as a pair, so exactly one of BottomInfo and Label_PassError is
    /// active.
    /// </summary>
    public void SetPassError(bool isError)
    {
        if (isError)
        {
            uiInfo.BottomInfo.SetActive(false);

            uiInfo.Label_PassError.SetActive(true);
        }
        else
        {
            uiInfo.BottomInfo.SetActive(true);

            uiInfo.Label_PassError.SetActive(false);
        }
    }

    /// <summary>
    /// UIInput.current is the input that raised the change; a 25-character paste keeps its first 21
    /// characters.
    /// </summary>
    void InputPassWordChange()
    {
        ShowPassWordErrorTip(false, string.Empty);

        string str = UIInput.current.value;
        if (str.Length > 21)
        {
            UIInput.current.value = str.Substring(0, 21);
        }
    }

    /// <summary>
    /// InputPoints is a GameObject whose child label Num holds the withdrawal amount, and
    /// Checkbox_Rember supplies the remember flag that is saved into BankCode.
    /// </summary>
    public class UIInfo
    {
        public UIItem InputPassWord;
        public GameObject InputPoints; 
        public GameObject HelpTips;
        public GameObject Tips;
        public GameObject BG;
        public UIItem ProtectPoints;
        public UIItem UsedPoints;
        public GameObject BottomInfo;
        public GameObject Label_PassError;
        public UIItem Checkbox_Rember;

        public GameObject DepositToggle;

        public GameObject PasteBtn;

        public GameObject PasteBtn2;
    }

    private struct Button
    {
        public const string OKBtn = "OKBtn";
        public const string ModifyPassWordBtn = "ModifyPassWordBtn";
        public const string AllMoneyBtn = "AllMoneyBtn";
        public const string HelpBtn = "HelpBtn";
        public const string DepositToggle = "DepositToggle";
        public const string CloseBtn = "CloseBtn";

        public const string InputPoints = "InputPoints";
    }
}
