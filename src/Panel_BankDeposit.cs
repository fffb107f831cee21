/*
 * Panel for moving wallet points into the bank. Show clears the amount and sends
 * MSG_BANK_ENTERBANK with the user id. HandleEvent parses each JSON reply and dispatches on its
 * MainID: an enter-bank reply stores bPoint, aPoint and isLock in GlobalClass.Bank and updates the
 * labels, and a deposit reply does the same and then requests a money query. The OK button sends
 * MSG_BANK_SENDPOINTS only after a confirmation dialog. GlobalClass.Bank is shared with
 * Panel_BankDrawMoney, which reads these cached totals when it is shown.
 */
using Client.UIScript;
using UnityEngine;
using DataCtrl;

public class Panel_BankDeposit : Client.UIScript.UIPanel
{
    /// <summary>
    /// The constructor passes this object to GameObjectExtend.AssignAssetsInChildren before any
    /// handler reads its fields.
    /// </summary>
    UIInfo uiInfo = new UIInfo();

    public Panel_BankDeposit(UIBaseWindow window, string path = "")
        : base(window, path)
    {
        GameObjectExtend.AssignAssetsInChildren(this.View, uiInfo);
   
        // A single listener on the whole view dispatches on the clicked object's name, so renaming
        // a button in the view requires changing the matching string case.
        this.View.SetOnClickListener((GameObject btn)
            =>
        {
          
            switch (btn.name)
            {
                case "AllMoneyBtn":

                    AllMoneyBtnHandler();
                    break;

                case "DrawToggle":

                    DrawToggleHandler();

                    break;

                case "OKBtn":
                    OkBtnHandler();
                    break;

                case "Input":

                    InputBtnHandler();
                    break;

                case "CloseBtn":

                    // Destroys the whole window, including the drawing panel that shares it.
                    UIMgr.GetInstance().DestroyWindow(this.Window);
                    break;

                default:

                    break;
            }
        });


        // Hidden until an enter-bank reply reports isLock "1".
        uiInfo.Label_PassError.SetActive(false);


    }

    protected override void RegisterListen()
    {
        // Panel_BankDrawMoney subscribes to MSG_BANK_ENTERBANK as well, so while both panels are
        // registered each enter-bank reply reaches both.
        Singleton<EventMgr>.Instance.AddListener(this, MessageMainID.MSG_BANK_ENTERBANK.ToString());
        Singleton<EventMgr>.Instance.AddListener(this, MessageMainID.MSG_BANK_SENDPOINTS.ToString());
    }

    protected override void RemoveListen()
    {
        // Removal is skipped when no EventMgr instance exists.
        if (Singleton<EventMgr>.HaveInstance())
        {
			Singleton<EventMgr>.Instance.RemoveListener(this, MessageMainID.MSG_BANK_ENTERBANK.ToString());
			Singleton<EventMgr>.Instance.RemoveListener(this,MessageMainID.MSG_BANK_SENDPOINTS.ToString());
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

        int code = int.Parse(jsonData["code"].ToString());

        // Dispatch uses arg.MainID rather than eventName; other IDs are ignored, and the method
        // returns false in every case.
        switch (arg.MainID)
        {
            case MessageMainID.MSG_BANK_ENTERBANK:   //进入保险箱

                EnterBankMsgReply(jsonData);
                break;

            case MessageMainID.MSG_BANK_SENDPOINTS:  //存入点数

                 DepositMsgReply(jsonData);
                break;
        }

        return false;
    }



    private void EnterBankMsgReply(LitJson.JsonData jsonData)
    {

        // A reply with ret "1" carries info.bPoint (bank), info.aPoint (wallet) and info.isLock; a
        // reply with ret "0" carries info.reasonType; any other ret value changes nothing.
        string result = jsonData["ret"].ToString();

        if (result == "1")
        {
            string protectPoints = jsonData["info"]["bPoint"].ToString();

			// long.Parse throws on a non-numeric or out-of-range value, and it runs before any
			// label is updated.
			GlobalClass.Bank.BankPoints = long.Parse(protectPoints);
          
            string usedPoints = jsonData["info"]["aPoint"].ToString();

            GlobalClass.Bank.WalletPoints = long.Parse(usedPoints);

            string isLock = jsonData["info"]["isLock"].ToString();

            if (isLock == "1")  //锁定状态
            {
				GlobalClass.Bank.bLock = true;

                uiInfo.Label_PassError.SetActive(true);
            }
            else
            {
				GlobalClass.Bank.bLock = false;
                uiInfo.Label_PassError.SetActive(false);
            }

            Debug.Log("bankPoints:" + protectPoints + " usedPoints:" + usedPoints + " isLock: " + isLock);

            // The labels show the raw strings after ConventCommaStr, while the parsed longs in
            // GlobalClass.Bank drive the zero-balance guards in the button handlers.
            SetBankPoints(protectPoints);
            SetWalletPoints(usedPoints);
        }
        else if (result == "0")
        {
            string reasonType = jsonData["info"]["reasonType"].ToString();

			string strMsg = BankMsgTips.GetDescription(reasonType);

            DiceGame.Panel_DialogBox uIPanel = null;
            uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);

            // Only code 1001 passes a callback, and that callback destroys the window; other
            // failure codes show a tip with no callback and leave the panel open.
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


    private void DepositMsgReply(LitJson.JsonData jsonData)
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
            
            SetBankPoints(protectPoints);
            SetWalletPoints(usedPoints);

            DiceGame.Panel_DialogBox uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
            uIPanel.SetTipsPanel(null, "存入成功！", 1);
        }
        else if (result == "0")
        {
            string reasonType = jsonData["info"]["reasonType"].ToString();

            string strMsg = BankMsgTips.GetDescription(reasonType);

            DiceGame.Panel_DialogBox uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
            uIPanel.SetTipsPanel(null, strMsg, 2);
        }
    }

    /// <summary>
    /// 显示界面时需要发阿日当前点数数据
    /// </summary>
    public override void Show()
    {
        base.Show();

        // In this panel the PassWord item holds the deposit amount, not a password, and it is
        // cleared each time the panel is shown.
        uiInfo.PassWord.text = string.Empty;

        Debug.Log("2001--userID: " + GlobalClass.UserInfo.str_UserID);

        // The totals change only when the reply reaches HandleEvent; until then the labels keep
        // their earlier text.
        JsonEvent.getInstance().SendJsonMsg("userid", GlobalClass.UserInfo.str_UserID, MessageMainID.MSG_BANK_ENTERBANK);


    }


    private void AllMoneyBtnHandler()
    {
        Debug.Log("AllMoneyBtnHandler");

        // Checks the cached WalletPoints from the last reply, so a zero balance blocks filling in
        // the amount.
        if (GlobalClass.Bank.WalletPoints == 0)
        {
			DiceGame.Panel_DialogBox uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
			uIPanel.SetTipsPanel(null, "钱包点数为" + GlobalClass.Bank.WalletPoints +"，无法存入！", 1);
            return;
        }

        // Copies the wallet label's comma-formatted text, and OkBtnHandler passes it through
        // ConventNumStr before sending.
        uiInfo.PassWord.text = uiInfo.UsedPoints.text;

	}

    private void DrawToggleHandler()
    {
        Debug.Log("DrawToggleHandler");

        // Panel_BankDrawMoney.Show reads its totals from GlobalClass.Bank and sends no request, so
        // it shows the values this panel last received.
        Hide();

        Window.GetUIPanel<Panel_BankDrawMoney>(string.Empty).Show();
    }

    private void OkBtnHandler()
    {
        Debug.Log("OkBtnHandler");
        DiceGame.Panel_DialogBox uIPanel = null;
        // The only local check is for an empty result; no comparison against WalletPoints is made
        // here, so amount errors come back as reasonType codes.
        string point = ComClass.ConventNumStr(uiInfo.PassWord.text);

        if (string.IsNullOrEmpty(point))
        {
            uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
            uIPanel.SetTipsPanel(null, "取入点数不能为空", 1);
			return;
        }

		uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);

		// The request is sent only from the confirmation callback, and point is captured before
		// the dialog opens, so later edits to the field are not sent.
		uIPanel.SetTipsPanel(null, "确定存入？", 0, 2, (obj) => 
		{
			// Field names come first and their values follow in the same order: userid, then
			// point.
			JsonEvent.getInstance().SendJsonMsg("userid", "point", GlobalClass.UserInfo.str_UserID, point, MessageMainID.MSG_BANK_SENDPOINTS);
		});

    }

    private void InputBtnHandler()
    {

		// Applies the same zero-wallet guard as AllMoneyBtnHandler before the number pad opens.
		if (GlobalClass.Bank.WalletPoints == 0)
		{
			DiceGame.Panel_DialogBox uIPanel = Window.GetUIPanel<DiceGame.Panel_DialogBox>(string.Empty);
			uIPanel.SetTipsPanel(null, "钱包点数为" + GlobalClass.Bank.WalletPoints +"，无法存入！", 1);
			return;
		}

        var panel = Window.GetUIPanel<Panel_BankInputNum>(string.Empty);
        // Opens the number pad with the current amount text, and GetInputValueCallBack receives
        // the value that was entered.
        panel.Show(uiInfo.PassWord.text, GetInputValueCallBack, Panel_BankInputNum.InputType.Deposit);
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
    /// points must be a string, or the cast throws; the value is stored comma-formatted in the
    /// amount field.
    /// </summary>
    private void GetInputValueCallBack(object points)
    {
        string point = (string)points;

        uiInfo.PassWord.text = ComClass.ConventCommaStr(point);
    }

    /// <summary>
    /// ProtectPoints shows the bank total, UsedPoints the wallet total and PassWord the amount to
    /// deposit.
    /// </summary>
    public class UIInfo
    {
        public UIItem Input;
        public UIItem ProtectPoints;
        public UIItem UsedPoints;
        public UIItem PassWord;
        public GameObject Label_PassError;
    }

    private struct Button
    {
        public const string DrawToggle = "DrawToggle";
        public const string AllMoneyBtn = "AllMoneyBtn";
        public const string OKBtn = "OKBtn";
        public const string Input = "Input";
        public const string CloseBtn = "CloseBtn";
    }
}
