/*
 * Bank password change form with an old-password field and two new-password fields, checked on the
 * client and then sent to the server. Show resets the form each time it opens, and any edit or
 * background tap hides the error tip. The OK button checks the fields in a fixed order, then sends
 * the user id and the old and new passwords, each passed through ToMD5.Encrypt. The server's
 * ModifyPassWord reply arrives through HandleEvent and leads to a success dialog, an inline error,
 * or a lock on the bank's draw-money panel.
 */
using System.Text.RegularExpressions;
using Client.UIScript;
using UnityEngine;

public class Panel_BankModifyCode : Client.UIScript.UIPanel
{
    public Panel_BankModifyCode(UIBaseWindow window, string path = "") : base(window, path)
    {
        GameObjectExtend.AssignAssetsInChildren(View, uiInfo);
        GameObjectExtend.SetOnClickListener(View, delegate (GameObject btn)
        {
            switch (btn.name)
            {
                case Button.CloseBtn:
                    Hide();
                    break;
                case Button.OKBtn:
                    OKBtnHandler();
                    break;
            }
        });

        // Tapping the background only hides an error tip that is showing.
        UIEventListener.Get(uiInfo.BG).onClick = delegate
        {
            //显示提示
            if (uiInfo.Tips.activeSelf)
            {
                //关闭提示
                this.ShowErrorTip(false, string.Empty);
            }
        };

        // One delegate is shared by all three inputs; InputChange uses UIInput.current to find the
        // field that changed.
        EventDelegate ed = new EventDelegate(InputChange);
        uiInfo.InputNew.Input.onChange.Add(ed);
        uiInfo.InputNew2.Input.onChange.Add(ed);
        uiInfo.InputOld.Input.onChange.Add(ed);
    }

    /// <summary>
    /// Each time the form opens, any error tip is hidden and all three fields are emptied.
    /// </summary>
    public override void Show()
    {
        base.Show();
        ShowErrorTip(false, string.Empty);
        ClearAllInput();
    }

    #region Event
    protected override void RegisterListen()
    {
        Singleton<EventMgr>.Instance.AddListener(this, ((int)MsgTypeFromClient.ModifyPassWord).ToString());
    }

    //取消事件监听
    protected override void RemoveListen()
    {
        if (Singleton<EventMgr>.HaveInstance())
        {
            Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MsgTypeFromClient.ModifyPassWord).ToString());
        }
    }

    public override bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null)
    {

        SocketClass.MessageStruct msgStruct = (SocketClass.MessageStruct)eventData1;

        string tempstr = ComClass.ByteToString(msgStruct.Data);
        Debug.Log(this.GetType().Name + ": " + tempstr);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(tempstr);

        // The message is dispatched on MainID; only ModifyPassWord is handled and every call
        // returns false.
        int smallID = msgStruct.MainID;
        switch (smallID)
        {
            case (int)MsgTypeFromClient.ModifyPassWord:
                ModifyPassWordReply(jsonData);
                break;

            default:
                break;
        }
        return false;
    }

    #endregion

    void ModifyPassWordReply(LitJson.JsonData jsonData)
    {
        string ret = jsonData["ret"].ToString();
        // A ret of "1" shows a success dialog; a ret of "0" is sorted by reasonType; any other ret
        // is ignored.
        if (ret == "1")
        {
            DiceGame.Panel_DialogBox dialogBox = Window.GetUIPanel<DiceGame.Panel_DialogBox>();
            dialogBox.SetTipsPanel(null, "密码修改成功!", 1);
        }
        else if (ret == "0")
        {
            // Code 1002 shows an old-password error inline; 1009 locks the bank; any other code is
            // turned into text by BankMsgTips.GetDescription.
            string erroType = jsonData["info"]["reasonType"].ToString();
            if (erroType == "1002")
            {
                ShowErrorTip(true, "原始密码错误");
            }
            else if (erroType == "1009")
            {
                // The lock sets GlobalClass.Bank.bLock and marks the draw-money panel's password
                // error before the dialog is shown; confirming the dialog hides this form.
                GlobalClass.Bank.bLock = true;
                Window.GetUIPanel<Panel_BankDrawMoney>().SetPassError(true);
                DiceGame.Panel_DialogBox dialogBox = Window.GetUIPanel<DiceGame.Panel_DialogBox>();
                dialogBox.SetTipsPanel(null, "密码错误超过5次，请明日再试", 0, 1, (object obj) =>
                {
                    Hide();
                });
            }
            else
            {
                string erroTip = BankMsgTips.GetDescription(erroType);
                ShowErrorTip(true, erroTip);
            }
        }
    }

    //输入时候的回调
    void InputChange()
    {
        //显示提示
        if (uiInfo.Tips.activeSelf)
        {
            //关闭提示
            this.ShowErrorTip(false, string.Empty);
        }
        // Any edit caps the changed field at 16 characters, the same upper bound that the
        // new-password pattern allows.
        string value = UIInput.current.value;
        //限制输入长度为16
        if (value.Length > 16)
        {
            UIInput.current.value = value.Substring(0, 16);
        }
    }

    void ClearAllInput()
    {
        uiInfo.InputOld.InputValue = string.Empty;
        uiInfo.InputNew.InputValue = string.Empty;
        uiInfo.InputNew2.InputValue = string.Empty;
    }
    void OKBtnHandler()
    {
        Debug.Log("OKBtnHandler");
        if (CheckPassWorkEnabled())
        {
            string userID = GlobalClass.UserInfo.str_UserID;
            // Only the old and the first new password are sent; InputNew2 is used only for the
            // match check.
            string oldPasswd = ToMD5.Encrypt(uiInfo.InputOld.InputValue);
            string newPasswd = ToMD5.Encrypt(uiInfo.InputNew.InputValue);
            Debug.Log("userID: " + userID);
            // The three keys pair with the three values that follow them, in the same order, and
            // the message id is passed last.
            JsonEvent.getInstance().SendJsonMsg("userid",
                                                "passwd",
                                                "newPasswd",
                                                userID,
                                                oldPasswd,
                                                newPasswd,
                                                MsgID.Bank.ModifyPassWord);
        }
    }

    void ShowErrorTip(bool isShow, string tips = "")
    {
        uiInfo.Tips.SetActive(isShow);
        // The label text is only set when the tip is shown; hiding leaves the old text in place.
        if (isShow)
        {
            uiInfo.Tips.GetComponentInChildren<UILabel>().text = tips;
        }
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: old password empty, either new password
    /// empty, new passwords differ, then the format check.
    /// </summary>
    private bool CheckPassWorkEnabled()
    {
        if (string.IsNullOrEmpty(uiInfo.InputOld.InputValue))
        {
            ShowErrorTip(true, "原始密码不能为空");
            return false;
        }
        else
        {
            if (string.IsNullOrEmpty(uiInfo.InputNew.InputValue) ||
                string.IsNullOrEmpty(uiInfo.InputNew2.InputValue))
            {
                ShowErrorTip(true, "新密码不能为空");
                return false;
            }
            else if (uiInfo.InputNew.InputValue != uiInfo.InputNew2.InputValue)
            {
                ShowErrorTip(true, "两次输入的新口令不一致");
                return false;
            }
            else
            {
                //密码 6-16可包含大小写字母，数字，以及!.*_~等特殊字符
                Regex regex = new Regex("^[A-Za-z0-9\\!\\@\\#\\$\\%\\^\\&\\*\\.\\~_]{6,16}$");
                // The new password must be 6 to 16 characters from letters, digits and
                // !@#$%^&*.~_, so "abc12" fails and "abc12!" passes.
                if (!regex.IsMatch(uiInfo.InputNew.InputValue))
                {
                    ShowErrorTip(true, "新密码格式不正确");
                    return false;
                }
            }
        }

        return true;
    }



    private UIInfo uiInfo = new UIInfo();

    public class UIInfo
    {
        public UIItem InputOld;
        public UIItem InputNew;
        public UIItem InputNew2;
        public GameObject Tips;
        public GameObject BG;
    }

    struct Button
    {
        public const string CloseBtn = "CloseBtn";
        public const string OKBtn = "OKBtn";
    }
}
