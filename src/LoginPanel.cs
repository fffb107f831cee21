/*
 * Runs the account and password login panel. Awake stores its buttons, remember toggle and inputs
 * in the static LoginUI, which LoginEvent and AnonymousTipsPanel also write to, and binds the
 * clicks. The login click rejects empty fields, then saves or blanks the remembered credentials in
 * PlayerPrefs according to GlobalClass.LoginClass.isrememberAccount. Finally it passes the account
 * and the encrypted password to LoginEvent.LoginGame. The close button goes back to the
 * third-party panel.
 */
using UnityEngine;
using GameUtility;

public class LoginPanel : MonoBehaviour
{
    public static UIElement_LoginSence.UILogin LoginUI;

    void Awake()
    {
        LoginUI.LoginPanel = gameObject;
        LoginUI.Btn_Login = UItool.FindDeepChild(LoginUI.LoginPanel, "Btn_Login").gameObject;
        LoginUI.Btn_CloseLoginPanel = UItool.FindDeepChild(LoginUI.LoginPanel, "Btn_CloseLoginPanel").gameObject;
        LoginUI.Btn_Register = UItool.FindDeepChild(LoginUI.LoginPanel, "Btn_Register").gameObject;
        LoginUI.Toggle_Account = UItool.FindDeepChild<UIToggle>(LoginUI.LoginPanel, "Toggle_Account");
        LoginUI.Input_Account = UItool.FindDeepChild<UIInput>(LoginUI.LoginPanel, "Input_Account");
        LoginUI.Input_Password = UItool.FindDeepChild<UIInput>(LoginUI.LoginPanel, "Input_Password");

        UIEventListener.Get(LoginUI.Btn_Login).onClick = OnBtn_LoginClick;
        UIEventListener.Get(LoginUI.Btn_Register).onClick = OnBtn_RegisterClick;
        UIEventListener.Get(LoginUI.Btn_CloseLoginPanel).onClick = OnBtn_CloseLoginPanelClick;
        UIEventListener.Get(LoginUI.Toggle_Account.gameObject).onClick = OnToggle_AccountClcick;
    }

    void Start()
    {
        // Hidden in Start rather than Awake; BtnLoginHelp.OnBtn_AccountLoginClick is what shows
        // it.
        LoginUI.LoginPanel.SetActive(false);
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="go"></param>
    public static void OnBtn_LoginClick(GameObject go)
    {
        #region judge and show tips
        // Only a literally empty value fails, so whitespace passes. Either field empty shows tip
        // ID1008 and stops before anything is saved.
        if (LoginUI.Input_Account.value == string.Empty || LoginUI.Input_Password.value == string.Empty)
        {
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1008, 2, 0, null);
            return;
        }

        #endregion

        GlobalClass.UserInfo.str_lastUserAccount = LoginUI.Input_Account.value;

        // With remembering on, the password is stored as typed, before encryption. With it off,
        // both keys are overwritten with empty strings, which AccountInfo_PlayerPrefs reads as
        // nothing remembered on the next load.
        if (GlobalClass.LoginClass.isrememberAccount)
        {
            PlayerPrefs.SetString("account", GlobalClass.UserInfo.str_lastUserAccount);
            PlayerPrefs.SetString("password", LoginUI.Input_Password.value);
        }
        else
        {
            PlayerPrefs.SetString("account", string.Empty);
            PlayerPrefs.SetString("password", string.Empty);
        }

        LoginEvent.LoginGame(LoginUI.Input_Account.value, ToMD5.Encrypt(LoginUI.Input_Password.value), GlobalClass.GameInfoForConfig.UniqueSerial);
    }

    /// <summary>
    /// 登录->注册
    /// </summary>
    /// <param name="go"></param>
    private void OnBtn_RegisterClick(GameObject go)
    {
        RegisterPanel.RegisterUI.RegisterPanel.SetActive(true);
    }

    private void OnBtn_CloseLoginPanelClick(GameObject _go)
    {
        ThirdLoginPanel.ThirdLoginUI.ThirdLoginPanel.SetActive(true);
        LoginUI.LoginPanel.SetActive(false);

    }

    /// <summary>
    /// 记住密码
    /// </summary>
    /// <param name="go"></param>
    private void OnToggle_AccountClcick(GameObject go)
    {
        // Flips the flag and then sets the toggle to match it, so after each click the toggle
        // shows isrememberAccount.
        if (GlobalClass.LoginClass.isrememberAccount)
        {
            GlobalClass.LoginClass.isrememberAccount = false;
            LoginUI.Toggle_Account.value = false;
        }
        else
        {
            GlobalClass.LoginClass.isrememberAccount = true;
            LoginUI.Toggle_Account.value = true;
        }
    }
}
