/*
 * Public struct fields that hold the widgets of the login scene's panels: login, registration with
 * its privacy-policy view, anonymous tips, third-party login buttons and a name picker. These are
 * value types, so assigning a field on a copy leaves the original unchanged; code that fills them
 * must write to the stored variable itself.
 */
using UnityEngine;



//UI绑定单元
public class UIElement_LoginSence
{
    public struct UILogin
    {
        public GameObject LoginPanel;
        public GameObject Btn_Login;
        public GameObject Btn_CloseLoginPanel;
        public GameObject Btn_Register;
        
        public UIToggle Toggle_Account;
        public UIInput Input_Account;
        public UIInput Input_Password;
       
    }
    public struct UIRegister
    {
        public GameObject RegisterPanel;
        public GameObject Btn_RegisterComplete;
        public GameObject Btn_CloseRegister;
        public GameObject Btn_Reset;

        public UIInput Input_Account;
        public UIInput Input_Nickname;
        public UIInput Input_LoginPassword;
        public UIInput Input_ConfirmPassword;

        public UIToggle Toggle_PrivacyPolicy;

        public GameObject Btn_PrivacyPolicy;

        public GameObject PrivacyPolicyPanel;
        public GameObject Btn_ClosePrivacyPolicy;

    }

    public struct UIAnonymous
    {
        public GameObject AnonymousTipsPanel;
        public GameObject Btn_AnonymousCancel;
        public GameObject Btn_AnonymousSure;

    }

    public struct UIThirdLogin   
    {
        public GameObject ThirdLoginPanel;
        /// <summary>
        /// Stays null until assigned, the default for a struct field.
        /// </summary>
        public GameObject[] Btn_Click;

    }
    public struct UIGetName
    {
        public GameObject Panel;
        public UILabel Lb_showNmae;
        public GameObject Btn_Roll;
        public GameObject Btn_Ok;
    }
}
