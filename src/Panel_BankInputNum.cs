/*
 * Numeric keypad panel for bank deposits and withdrawals that builds an amount digit by digit and
 * returns it through a callback. The constructor wires the close and delete buttons and a
 * hold-to-clear on delete, then clones twelve keypad buttons from a template. Show must be called
 * to set the starting text, the callback and the input type. Every key press reparses the
 * displayed value and checks it against the wallet or bank balance before it is shown. The confirm
 * key hands the number as a string to the callback and then closes the panel.
 */
using Client.UIScript;
using UnityEngine;

public class Panel_BankInputNum : Client.UIScript.UIPanel
{

    public Panel_BankInputNum(UIBaseWindow window, string path = "") : base(window, path)
    {
        GameObjectExtend.AssignAssetsInChildren(View, uiInfo);
        GameObjectExtend.SetOnClickListener(View, delegate (GameObject btn)
        {
            switch (btn.name)
            {
                case Button.CloseBtn:
                    Close();
                    break;
                case Button.DeleteBtn:
                    ClearBtnHandler();
                    break;
            }
        });

        // A single tap on DeleteBtn removes one digit through ClearBtnHandler; holding it longer
        // than 0.8 seconds lets WaitForTimer clear the whole value.
        UIEventListener.Get(uiInfo.DeleteBtn).onPress = delegate (GameObject btn, bool isPressed)
        {
            if (isPressed)
            {
                Singleton<TimerMgr>.Instance.AddTimer(0.8f, WaitForTimer);
            }
            else
            {
                // Releasing before the timer fires cancels it, so a short press only removes one
                // digit.
                Singleton<TimerMgr>.Instance.CancelAll("WaitForTimer");
            }
        };

        // Typed edits also refresh the empty-field hint through InputValueChange.
        uiInfo.Input.Input.onChange.Add(new EventDelegate(InputValueChange));
        CreateNumBtn();
    }

    public void Show(object arg, ArgCallback argCallback, InputType type)
    {
        Show();

        // arg must be a string, since the cast throws on any other type.
        string points = (string)arg;
        uiInfo.Input.InputValue = points;

        this._argCallback = argCallback;
        this._inputType = type;

        // Called once _inputType is stored, so the limit hint matches the new mode.
        InputValueChange();
    }

    void Close()
    {
        // Clearing the callback first means a later key press cannot invoke a caller that has
        // already been answered.
        this._argCallback = null;
        Window.RemovePanel(this);
    }

    //对数字按键的生成
    void CreateNumBtn()
    {
        // A hidden child named "Sprite" acts as the template; each clone is activated before it is
        // placed in the grid.
        GameObject item = uiInfo.KeyBoard.transform.FindChild("Sprite").gameObject;

        // Button names run from "1" to "12" and KeyBoardBtnHandler parses them back: 1–9 are
        // digits, 10 is the ten-thousand key, 11 is zero and 12 is confirm.
        for (int i = 1; i <= 12; ++i)
        {
            string num = i.ToString();
            GameObject go = (GameObject)Object.Instantiate(item);
            go.SetActive(true);
            go.transform.parent = uiInfo.KeyBoard.transform;
            go.transform.localScale = Vector3.one;
            if (i == 11)
            {
                go.transform.GetChild(0).GetComponent<UILabel>().text = "0";
            }
            else if (i == 10)
            {
                go.GetComponent<UISprite>().spriteName = "SetPointBtn_1_1";
                go.GetComponent<UIButton>().normalSprite = "SetPointBtn_1_1";
                go.transform.GetChild(0).GetComponent<UILabel>().fontSize = 30;
                go.transform.GetChild(0).GetComponent<UILabel>().text = "万";
            }
            else if (i == 12)
            {
                go.GetComponent<UISprite>().spriteName = "SetPointBtn_1_1";
                go.GetComponent<UIButton>().normalSprite = "SetPointBtn_1_1";
                go.transform.GetChild(0).GetComponent<UILabel>().fontSize = 30;
                go.transform.GetChild(0).GetComponent<UILabel>().text = "确定";
            }
            else
            {
                go.transform.GetChild(0).GetComponent<UILabel>().text = num;
            }
            go.name = num;
            UIEventListener.Get(go).onClick = KeyBoardBtnHandler;

        }

        // Asks the UIGrid to lay out the new clones on its next update.
        uiInfo.KeyBoard.GetComponent<UIGrid>().repositionNow = true;
    }

    void KeyBoardBtnHandler(GameObject obj)
    {
        int num = int.Parse(obj.name);
        if (num < 10)
        {
            string origiValue = ComClass.ConventNumStr(uiInfo.Input.InputValue);
            // A digit is appended to the text of the current number, so 12 followed by 5 becomes
            // 125.
            long value = long.Parse(origiValue + num.ToString());
            if (CheckInputValidate(value))
            {
                uiInfo.Input.InputValue = ComClass.ConventCommaStr(value.ToString());
            }
        }
        else if (num == 11)
        {
            string origiValue = ComClass.ConventNumStr(uiInfo.Input.InputValue);
            long value = long.Parse(origiValue + "0");
            if (CheckInputValidate(value))
            {
                uiInfo.Input.InputValue = ComClass.ConventCommaStr(value.ToString());
            }
        }
        else if (num == 10)
        {
            // The ten-thousand key works only on a non-empty value; it appends four zeros, so 12
            // becomes 120000.
            if (!string.IsNullOrEmpty(uiInfo.Input.InputValue))
            {
                string origiValue = ComClass.ConventNumStr(uiInfo.Input.InputValue);
                long value = long.Parse(origiValue + "0000");
                if (CheckInputValidate(value))
                {
                    uiInfo.Input.InputValue = ComClass.ConventCommaStr(value.ToString());
                }
            }
        }
        else
        {
            // Confirm with a value passes the parsed number as a string; with an empty field the
            // callback gets string.Empty, and the panel closes in both cases.
            if (!string.IsNullOrEmpty(uiInfo.Input.InputValue))
            {
                string origiValue = ComClass.ConventNumStr(uiInfo.Input.InputValue);
                long value = long.Parse(origiValue);
                SetDepositPoint(value);
                Close();
            }
            else
            {
                _argCallback?.Invoke(string.Empty);
                Close();
            }
        }
    }

    void WaitForTimer()
    {
        // Cancels the timer when it fires, then empties the field.
        Singleton<TimerMgr>.Instance.CancelAll("WaitForTimer");
        uiInfo.Input.InputValue = string.Empty;
    }

    /// <summary>
    /// The limit is the wallet balance for deposits and the bank balance for withdrawals.
    /// </summary>
    private bool CheckInputValidate(long origiValue)
    {
        long value = origiValue;
        long maxCount = 0L;
        if (_inputType == InputType.Deposit)
        {
            maxCount = GlobalClass.Bank.WalletPoints;
        }
        else if (_inputType == InputType.DrawMoney)
        {
            maxCount = GlobalClass.Bank.BankPoints;
        }
        // Over the limit, the field is set to the limit and false stops the caller from showing
        // the larger value, e.g. wallet 5000 with 600 then 0 gives 6000, so 5000 is shown.
        if (value > maxCount)
        {
            uiInfo.Input.InputValue = ComClass.ConventCommaStr(maxCount.ToString());
            return false;
        }
        return true;
    }

    //对删除键的处理
    void ClearBtnHandler()
    {
        string imputValue = uiInfo.Input.InputValue;

        // Displayed text of one character or less is emptied; longer text loses its last digit, so
        // 1234 becomes 123.
        if (imputValue.Length - 1 > 0)
        {
            string origiValue = ComClass.ConventNumStr(imputValue);
            string value = origiValue.Substring(0, origiValue.Length - 1);
            uiInfo.Input.InputValue = ComClass.ConventCommaStr(value);
        }
        else
        {
            uiInfo.Input.InputValue = string.Empty;
        }
    }


    void SetDepositPoint(long points)
    {
        _argCallback?.Invoke(points.ToString());
    }

    void InputValueChange()
    {
        // The limit hint is written to the input's label only while the field is empty.
        if (string.IsNullOrEmpty(uiInfo.Input.InputValue))
        {
            if (_inputType == InputType.Deposit)
            {
                uiInfo.Input.Input.label.text = "本次最多" + ComClass.ConventCommaStr(GlobalClass.Bank.WalletPoints.ToString());
            }
            else if (_inputType == InputType.DrawMoney)
            {
                uiInfo.Input.Input.label.text = "本次最多" + ComClass.ConventCommaStr(GlobalClass.Bank.BankPoints.ToString());
            }
        }
    }

    public enum InputType
    {
        Deposit,
        DrawMoney
    }

    private InputType _inputType;

    private ArgCallback _argCallback;

    private UIInfo uiInfo = new UIInfo();

    public class UIInfo
    {
        public UIItem Input;
        public GameObject DeleteBtn;
        public GameObject KeyBoard;
    }

    struct Button
    {
        public const string DeleteBtn = "DeleteBtn";
        public const string CloseBtn = "CloseBtn";
    }
}
