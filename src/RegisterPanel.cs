/*
 * Runs the registration form. Awake stores its inputs, buttons, privacy toggle (ticked by default)
 * and privacy sub-panel in the static RegisterUI. Start hides both panels and then binds the
 * clicks. The complete button checks the fields in a fixed order and shows a waiting tip. It then
 * calls SendMsgForWebService.UserReg with RegMsgCall, which queues the server's message for
 * display on GlobalUpdate.getForUIRun. Closing the form also empties its inputs.
 */
using UnityEngine;
using GameUtility;
using LitJson;

public class RegisterPanel : MonoBehaviour
{

    public static UIElement_LoginSence.UIRegister RegisterUI;

	void Awake()
	{
		RegisterUI.RegisterPanel = gameObject;
		RegisterUI.Btn_RegisterComplete = UItool.FindDeepChild(RegisterUI.RegisterPanel, "Btn_RegisterComplete").gameObject;
		RegisterUI.Btn_Reset = UItool.FindDeepChild(RegisterUI.RegisterPanel, "Btn_Reset").gameObject;
		RegisterUI.Btn_CloseRegister = UItool.FindDeepChild(RegisterUI.RegisterPanel, "Btn_CloseRegister").gameObject;

		RegisterUI.Input_Account = UItool.FindDeepChild<UIInput>(RegisterUI.RegisterPanel, "Input_Account");
		RegisterUI.Input_Nickname = UItool.FindDeepChild<UIInput>(RegisterUI.RegisterPanel, "Input_Nickname");
		RegisterUI.Input_LoginPassword = UItool.FindDeepChild<UIInput>(RegisterUI.RegisterPanel, "Input_LoginPassword");
		RegisterUI.Input_ConfirmPassword = UItool.FindDeepChild<UIInput>(RegisterUI.RegisterPanel, "Input_ConfirmPassword");

		RegisterUI.Btn_PrivacyPolicy = UItool.FindDeepChild(RegisterUI.RegisterPanel, "Btn_PrivacyPolicy").gameObject;
		RegisterUI.Toggle_PrivacyPolicy = UItool.FindDeepChild<UIToggle>(RegisterUI.RegisterPanel, "Toggle_PrivacyPolicy");
		// Starts ticked, so the privacy check below passes unless the user unticks it.
		RegisterUI.Toggle_PrivacyPolicy.value = true;
		RegisterUI.PrivacyPolicyPanel = UItool.FindDeepChild(RegisterUI.RegisterPanel, "PrivacyPolicyPanel").gameObject;
		RegisterUI.Btn_ClosePrivacyPolicy = UItool.FindDeepChild(RegisterUI.PrivacyPolicyPanel, "Btn_ClosePrivacyPolicy").gameObject;
    }

    void Start()
    {
        RegisterUI.RegisterPanel.SetActive(false);
        RegisterUI.PrivacyPolicyPanel.SetActive(false);

		// Clicks are bound in Start, after Awake's lookups; LoginPanel's register button is what
		// shows this panel.
		UIEventListener.Get(RegisterUI.Btn_RegisterComplete).onClick = this.OnBtn_RegisterCompleteClick;
        UIEventListener.Get(RegisterUI.Btn_Reset).onClick = OnBtn_ResetClick;
        UIEventListener.Get(RegisterUI.Btn_CloseRegister).onClick = OnBtn_CloseRegisterClick;

        UIEventListener.Get(RegisterUI.Btn_PrivacyPolicy).onClick = OnBtn_PrivacyPolicyClick;
        UIEventListener.Get(RegisterUI.Btn_ClosePrivacyPolicy).onClick = OnBtn_ClosePrivacyPolicyClick;

    }


    /// <summary>
    /// 注册账号
    /// </summary>
    /// <param name="go"></param>
    private void OnBtn_RegisterCompleteClick(GameObject go)
    {
        #region judge and show tips

        // Checks stop at the first failure and each shows its own tip, in this order: account,
        // nickname, empty password, mismatch, then privacy. The confirm field is never tested for
        // empty, but it must equal a non-empty password to get past.
        if (RegisterUI.Input_Account.value == string.Empty)      
        {
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2001, 2, 0, null);
            return;
        }
        if (RegisterUI.Input_Nickname.value == string.Empty)
        {
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2002, 2, 0, null);
            return;
        }
        if (RegisterUI.Input_LoginPassword.value == string.Empty)
        {
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2003, 2, 0, null);
            return;
        }
        if (RegisterUI.Input_LoginPassword.value != RegisterUI.Input_ConfirmPassword.value)
        {
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2004, 2, 0, null);
            return;
        }
        if (!RegisterUI.Toggle_PrivacyPolicy.value)
        {
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2005, 2, 0, null);
            return;
        }

        #endregion

        TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2007, 6, 0, null);
        // The confirm value is sent as the password, and it equals LoginPassword after the check
        // above. Unlike the login path, it is sent without ToMD5.Encrypt.
        SendMsgForWebService.UserReg(RegisterUI.Input_Account.value, RegisterUI.Input_Nickname.value, RegisterUI.Input_ConfirmPassword.value, GlobalClass.GameInfoForConfig.UniqueSerial, RegMsgCall);

    }

    /// <summary>
    /// Code, Msg, Value and Data are each read before anything is queued, so the reply must contain
    /// all four keys. The Msg text is shown whatever Code says. The tip call is deferred through
    /// GlobalUpdate.getForUIRun, and the delegate captures jd.
    /// </summary>
    void RegMsgCall(string str)
    {
        Debug.Log("申请回调==" + str);
        JsonData jd = JsonMapper.ToObject(str);
        debug.Log(jd["Code"].ToString());
        debug.Log(jd["Msg"].ToString());
        debug.Log(jd["Value"].ToString());
        debug.Log(jd["Data"].ToString());
        GlobalUpdate.getForUIRun.Add(delegate()
        {
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2009, 2, 0, jd["Msg"].ToString());
            return;
        });
    }

    /// <summary>
    /// 注册->重置
    /// </summary>
    /// <param name="go"></param>
    private void OnBtn_ResetClick(GameObject go)
    {
        // Assigning null empties each input; OnBtn_CloseRegisterClick reuses this method with null
        // as go, and the privacy toggle is left as it is.
        RegisterUI.Input_Account.value = null;
        RegisterUI.Input_Nickname.value = null;
        RegisterUI.Input_LoginPassword.value = null;
        RegisterUI.Input_ConfirmPassword.value = null;
    }

    /// <summary>
    /// 关闭注册面板
    /// </summary>
    /// <param name="go"></param>
    public void OnBtn_CloseRegisterClick(GameObject go)
    {
        RegisterUI.RegisterPanel.SetActive(false);
        this.OnBtn_ResetClick(null);
    }

    /// <summary>
    /// 隐私政策
    /// </summary>
    /// <param name="go"></param>
    private void OnBtn_PrivacyPolicyClick(GameObject go)
    {
        RegisterUI.PrivacyPolicyPanel.SetActive(true);
    }

    /// <summary>
    /// 关闭隐私政策
    /// </summary>
    /// <param name="go"></param>
    public void OnBtn_ClosePrivacyPolicyClick(GameObject go)
    {
        RegisterUI.PrivacyPolicyPanel.SetActive(false);
    }
}
