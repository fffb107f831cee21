/*
 * Runs the guest-login confirmation panel. Awake stores the panel and its two buttons in the
 * shared static AnonymousUI so that BtnLoginHelp can show it later, and Start then hides it.
 * Confirming asks the native side for a device UUID. That UUID comes back through
 * GetiOSUUIDCallback, which posts it to the guest-login URL. On a success reply the returned
 * account goes to LoginEvent.LoginGame, and the same ToMD5.Encrypt(uuid) value serves as both
 * machinesign and password.
 */
using UnityEngine;
using System.Collections;
using GameUtility;

public class AnonymousTipsPanel : MonoBehaviour
{

    public static UIElement_LoginSence.UIAnonymous AnonymousUI;

    void Awake()
    {
        AnonymousUI.AnonymousTipsPanel = gameObject;
        AnonymousUI.Btn_AnonymousCancel = UItool.FindDeepChild(AnonymousUI.AnonymousTipsPanel, "Btn_AnonymousCancel").gameObject;
        AnonymousUI.Btn_AnonymousSure = UItool.FindDeepChild(AnonymousUI.AnonymousTipsPanel, "Btn_AnonymousSure").gameObject;

        UIEventListener.Get(AnonymousUI.Btn_AnonymousSure).onClick = OnBtn_AnonymousSureClick;
        UIEventListener.Get(AnonymousUI.Btn_AnonymousCancel).onClick = OnBtn_AnonymousCancelClick;
    }

    void Start()
    {
        // Hiding waits until Start so that Awake can look up the children first.
        // BtnLoginHelp.OnBtn_AnonymousLoginClick is the only code here that shows the panel again.
        AnonymousUI.AnonymousTipsPanel.SetActive(false);
    }

    private void OnBtn_AnonymousCancelClick(GameObject _go)
    {
        AnonymousUI.AnonymousTipsPanel.SetActive(false);
    }

    private void OnBtn_AnonymousSureClick(GameObject _go)
    {
        TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID3001, 5, 0, null);
        // The result arrives later through GetiOSUUIDCallback, and the panel stays open until a
        // success reply hides it.
        PluginsSDK.SendMsgGetiOSUUID();
    }

    /// <summary>
    /// iOS 回调UUID    
    /// </summary>
    /// <param name="uuid"></param>
    public void GetiOSUUIDCallback(string uuid)
    {
        Debug.Log("iOS回调UUID_____" + uuid);
        StartCoroutine(getAnonymousData(uuid));
    }

    /// <summary>
    /// 发送uuid 获取游客登录信息
    /// </summary>
    /// <param name="uuid"></param>
    /// <returns></returns>
    private IEnumerator getAnonymousData(string uuid)
    {
        debug.Log("发送游客登录信息_____" + uuid);

        WWWForm form = new WWWForm();
        form.AddField("machinesign", ToMD5.Encrypt(uuid));
        form.AddField("UniqueSerial", GlobalClass.GameInfoForConfig.UniqueSerial);

        WWW getData = new WWW(GlobalClass.ServerInfo.str_AnonymousLoginURL, form);
        yield return getData;
        debug.Log("接收游客登录信息___" + getData.text);
        debug.Log("getData.text"+getData.text);
        // A reply with an error, or one without a '|', is dropped and no tip follows. For example,
        // "0|guest123" fills the account box and logs in, while "1|text" shows "text" with tip
        // ID2009.
        if (getData.error == null && getData.text!=null &&  getData.text.Contains("|"))
        {
            string[] _strArray = getData.text.Split(new char[]{'|'}, System.StringSplitOptions.RemoveEmptyEntries);
            switch(_strArray[0])
            {
                case "0":
                    LoginPanel.LoginUI.Input_Account.value = _strArray[1];
                    AnonymousUI.AnonymousTipsPanel.SetActive(false);
                    // The account is read back from the input box just filled, and the password
                    // sent is the encrypted UUID again.
                    LoginEvent.LoginGame(LoginPanel.LoginUI.Input_Account.value, ToMD5.Encrypt(uuid), GlobalClass.GameInfoForConfig.UniqueSerial);
                    break;
                default:
                    TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID2009, 3, 0, _strArray[1]);                    
                    break;
            }
        }
    }
}
