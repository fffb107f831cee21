/*
 * Turns a visitor account into a player account. Awake finds the child buttons and inputs by name,
 * stores them in the static AnonymousUI element and wires the click handlers. Start then hides the
 * panel. The complete button checks account, nickname, password and confirmation in that order. On
 * the first failure it shows the hall tips panel for two seconds; otherwise it sends the values
 * with the VISITOR_TO_PLAYER message id. Reset clears the four inputs and close hides the panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 注册类
/// </summary>
public class AnonymousPanel : MonoBehaviour {


    /// <summary>
    /// Static, so every instance shares it and other code sees the widgets of whichever instance
    /// woke last; its fields stay unset until Awake runs.
    /// </summary>
    public static UIElement_Phone.AnonymousElement  AnonymousUI = new UIElement_Phone.AnonymousElement();

    void Awake()
    {
        AnonymousUI.AnonymousPanel = this.gameObject;
        // Transform.Find with a plain name looks only at direct children; if the child is missing
        // it returns null and .gameObject throws.
        AnonymousUI.Btn_AnonymousComplete = AnonymousUI.AnonymousPanel.transform.Find("Btn_AnonymousComplete").gameObject;
        AnonymousUI.Btn_CloseAnonymous = AnonymousUI.AnonymousPanel.transform.Find("Btn_CloseAnonymous").gameObject;
        AnonymousUI.Btn_Reset = AnonymousUI.AnonymousPanel.transform.Find("Btn_Reset").gameObject;
        AnonymousUI.Input_Account = AnonymousUI.AnonymousPanel.transform.Find("Input_Account").GetComponent<UIInput>();
        AnonymousUI.Input_Nickname = AnonymousUI.AnonymousPanel.transform.Find("Input_Nickname").GetComponent<UIInput>();
        AnonymousUI.Input_LoginPassword = AnonymousUI.AnonymousPanel.transform.Find("Input_LoginPassword").GetComponent<UIInput>();
        AnonymousUI.Input_ConfirmPassword = AnonymousUI.AnonymousPanel.transform.Find("Input_ConfirmPassword").GetComponent<UIInput>();
        

        // Assigning onClick with = replaces any handler already on that listener instead of adding
        // one.
        UIEventListener.Get(AnonymousUI.Btn_AnonymousComplete.gameObject).onClick=OnBtn_AnonymousCompleteClick;
        UIEventListener.Get(AnonymousUI.Btn_Reset.gameObject).onClick=OnBtn_ResetClick;
        UIEventListener.Get(AnonymousUI.Btn_CloseAnonymous.gameObject).onClick = OnBtn_CloseAnonymousClick;
       

    }


    void Start()
    {
        AnonymousUI.AnonymousPanel.SetActive(false);
    }
    /// <summary>
    /// 关闭账号错误提示
    /// </summary>
    /// <returns></returns>
    private IEnumerator CloseAnonymousTips()
    {
        // The tip reuses HallPanelController_Phone's static TipsUI, so that controller must have
        // set it up; the confirm button is hidden because the tip closes itself.
        HallPanelController_Phone.TipsUI.TipsPanel.SetActive(true);
        HallPanelController_Phone.TipsUI.Btn_TipsSure.SetActive(false);
        yield return new WaitForSeconds(2);
        HallPanelController_Phone.TipsUI.TipsPanel.SetActive(false);
    }

    /// <summary>
    /// 完成按钮事件
    /// </summary>
    /// <param name="_go"></param>
    private void OnBtn_AnonymousCompleteClick(GameObject _go)
    {
        // Checks stop at the first failure, so each click shows one tip; the mismatch test runs
        // last, so a filled password with an empty confirmation reports a mismatch.
        if (AnonymousUI.Input_Account.value == string.Empty)
        {
            HallPanelController_Phone.TipsUI.Label_Tips.text = "账号不能为空！";
            // Each failed click starts its own timer. With clicks at 0 s and 1.5 s, the first
            // timer hides the panel at 2 s, only 0.5 s after the second tip.
            StartCoroutine("CloseAnonymousTips");
            return;

        }
        if (AnonymousUI.Input_Nickname.value == string.Empty)
        {
            HallPanelController_Phone.TipsUI.Label_Tips.text = "昵称不能为空！";
            StartCoroutine("CloseAnonymousTips");
            return;
        }
        if (AnonymousUI.Input_LoginPassword.value == string.Empty)
        {
            HallPanelController_Phone.TipsUI.Label_Tips.text = "登录密码不能为空！";
            StartCoroutine("CloseAnonymousTips");
            return;
        }
        if (AnonymousUI.Input_LoginPassword.value != AnonymousUI.Input_ConfirmPassword.value)
        {
            HallPanelController_Phone.TipsUI.Label_Tips.text = "两次输入密码不同！";
            StartCoroutine("CloseAnonymousTips");
            return;
        }
        //发送修改账号密码信息
        JsonEvent.getInstance().SendJsonMsg("Account","LoginPassword","Nickname",AnonymousUI.Input_Account.value,AnonymousUI.Input_LoginPassword.value,AnonymousUI.Input_Nickname.value,MsgID.USER.VISITOR_TO_PLAYER);

    }

    private void OnBtn_ResetClick(GameObject _go)
    {
        AnonymousUI.Input_Account.value = null;
        AnonymousUI.Input_Nickname.value = null;
        AnonymousUI.Input_LoginPassword.value = null;
        AnonymousUI.Input_ConfirmPassword.value = null;
       
    }


    private void OnBtn_CloseAnonymousClick(GameObject _go)
    {
        AnonymousUI.AnonymousPanel.SetActive(false);
    }
}
