/*
 * A shared notice dialog. Awake stores the instance and the widgets found anywhere under the panel
 * in statics. Sure and Cancel hide the dialog, and Yes closes the socket and loads "1_Login".
 * SetTipsPanel shows a TipsEnum description or a given label, picks the buttons and starts a
 * ClosePanel timer. When the timer ends, ClosePanel picks a follow-up from the shown text:
 * progress notices become failure or timeout notices, timeouts show a reconnect notice and call
 * SocketConnect, registration success logs in, and any other text hides the panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 提示组件
/// </summary>
public class TipsPanel : MonoBehaviour {

    public static UIElement_Phone.TipsElement TipsUI = new UIElement_Phone.TipsElement();

    public static TipsPanel tipsPanel;

    /// <summary>
    /// GetDescription reads these attributes; ID2009 has none, so it shows as the member name
    /// "ID2009".
    /// </summary>
    public enum TipsEnum
    {
        [System.ComponentModel.DescriptionAttribute("未知错误...")]
        ID1000=1000,
        [System.ComponentModel.DescriptionAttribute("此账号已登录")]
        ID1001=1001,
        [System.ComponentModel.DescriptionAttribute("账号或密码错误...")]
        ID1002=1002,
        [System.ComponentModel.DescriptionAttribute("账号或密码错误")]
        ID1003=1003,
        [System.ComponentModel.DescriptionAttribute("房间人数已满")]
        ID1004=1004,
        [System.ComponentModel.DescriptionAttribute("正在登录...")]
        ID1005 = 1005,
        [System.ComponentModel.DescriptionAttribute("连接超时，请检查网络")]
        ID1006 = 1006,
        [System.ComponentModel.DescriptionAttribute("本账号被禁用")]
        ID1007 = 1007,
        [System.ComponentModel.DescriptionAttribute("账号或密码不能为空")]
        ID1008 = 1008,
        [System.ComponentModel.DescriptionAttribute("登录平台不匹配")]
        ID1009 = 1009,
        [System.ComponentModel.DescriptionAttribute("连接失败，请检查网络")]
        ID1010 = 1010,
        [System.ComponentModel.DescriptionAttribute("此IP已经登录!")]
        ID1011 = 1011,

        [System.ComponentModel.DescriptionAttribute("本账号已在其他地方登录，\n\r如果不是本人操作，\n\r请及时修改密码。")]
        ID1012 = 1012,
        [System.ComponentModel.DescriptionAttribute("登录异常,错误8,请联系客服。")]
        ID1013 = 1013,


        [System.ComponentModel.DescriptionAttribute("账号不能为空")]
        ID2001=2001,
        [System.ComponentModel.DescriptionAttribute("昵称不能为空")]
        ID2002=2002,
        [System.ComponentModel.DescriptionAttribute("登录密码不能为空")]
        ID2003=2003,
        [System.ComponentModel.DescriptionAttribute("两次输入密码不同")]
        ID2004=2004,
        [System.ComponentModel.DescriptionAttribute("您未同意隐私政策，\r\n无法注册！")]
        ID2005=2005,
        [System.ComponentModel.DescriptionAttribute("账号登录错误")]
        ID2006=2006,
        [System.ComponentModel.DescriptionAttribute("申请注册中,请稍等")]
        ID2007=2007,
        [System.ComponentModel.DescriptionAttribute("对不起，注册失败")]
        ID2008 = 2008,
        ID2009=2009,

        [System.ComponentModel.DescriptionAttribute("正在加载中...")]
        ID3001=3001,
        [System.ComponentModel.DescriptionAttribute("加载失败...")]
        ID3002=3002,
        [System.ComponentModel.DescriptionAttribute("正在连接服务器...")]
        ID3003=3003,
        [System.ComponentModel.DescriptionAttribute("正在重新连接...")]
        ID3004=3004,
        [System.ComponentModel.DescriptionAttribute("连接超时...")]
        ID3005 = 3005,
        [System.ComponentModel.DescriptionAttribute("当前人数较多,\n\r正在拼命为你加载..")]
        ID3006 = 3006,
        [System.ComponentModel.DescriptionAttribute("连接成功")]
        ID3007 = 3007,
    }

    /// <summary>
    /// Text of the notice now shown; ClosePanel matches on it, so a label equal to a description
    /// triggers that description's follow-up, and "注册成功！", which no member carries, can only arrive
    /// as a label.
    /// </summary>
    private string Lb_Tips;
    void Awake()
    {
        tipsPanel = this;
        TipsUI.TipsPanel = this.gameObject;
        TipsUI.Label_Tips = GameUtility.UItool.FindDeepChild<UILabel>(TipsUI.TipsPanel, "Label_Tips");
        TipsUI.Btn_TipsSure = GameUtility.UItool.FindDeepChild(TipsUI.TipsPanel, "Btn_TipsSure").gameObject;
        TipsUI.Btn_TipsCancel = GameUtility.UItool.FindDeepChild(TipsUI.TipsPanel, "Btn_TipsCancel").gameObject;
        TipsUI.Btn_Yes = GameUtility.UItool.FindDeepChild(TipsUI.TipsPanel, "Btn_Yes").gameObject;

        UIEventListener.Get(TipsUI.Btn_TipsSure).onClick = OnBtn_TipsSureClick;
        UIEventListener.Get(TipsUI.Btn_TipsCancel).onClick = OnBtn_TipsCancelClick;
        UIEventListener.Get(TipsUI.Btn_Yes).onClick = OnBtn_YesClick;
    }

    void Start()
    {
        TipsUI.TipsPanel.SetActive(false);
        // Starts a loop: after 10 s, ID3003 becomes ID3005 for 2 s, which becomes ID3004 plus
        // SocketConnect for 4 s, then ID3005 again. The loop repeats every 6 s until another
        // SetTipsPanel call replaces the notice.
        SetTipsPanel(TipsEnum.ID3003, 10, 0, null);

    }
    private void OnBtn_TipsSureClick(GameObject go)
    {
        TipsUI.TipsPanel.SetActive(false);
    }

    private void OnBtn_TipsCancelClick(GameObject go)
    {
        TipsUI.TipsPanel.SetActive(false);
    }

    private void OnBtn_YesClick(GameObject go)
    {
        // The socket is closed before loading the login scene.
        SocketWork.PySocket.CloseSocket(0);
        Application.LoadLevel("1_Login");
    }
    /// <summary>
    /// tips is a TipsEnum member, used only when label is null. int_time is seconds before
    /// ClosePanel runs; 100 means stay open with no timer. ButtonState: 0 none, 1 only Btn_Yes, 2
    /// Sure and Cancel, anything else none.
    /// </summary>
    public void SetTipsPanel(object tips=null, int int_time = 2,int ButtonState = 0, string label = null)
    {
        //设置提示框文字
        TipsUI.TipsPanel.SetActive(true);

        // 设置按钮状态
        switch (ButtonState)
        {
            case 0:
                TipsUI.Btn_TipsSure.SetActive(false);
                TipsUI.Btn_TipsCancel.SetActive(false);
                TipsUI.Btn_Yes.SetActive(false);
                break;
            case 1:
                TipsUI.Btn_Yes.SetActive(true);
                TipsUI.Btn_TipsSure.SetActive(false);
                TipsUI.Btn_TipsCancel.SetActive(false);
                break;

            case 2:
                TipsUI.Btn_TipsSure.SetActive(true);
                TipsUI.Btn_TipsCancel.SetActive(true);
                TipsUI.Btn_Yes.SetActive(false);
                break;

            default:
                TipsUI.Btn_TipsSure.SetActive(false);
                TipsUI.Btn_TipsCancel.SetActive(false);
                TipsUI.Btn_Yes.SetActive(false);
                break;
        }
        // 设置文字提示
        if (label!=null)
        {
            TipsUI.Label_Tips.text = label;
        }
        else
        {
            // With both tips and label null, the lookup fails inside EnumUtility and the label
            // reads "UNKNOWN".
            TipsUI.Label_Tips.text = EnumUtility.GetDescription(typeof(TipsEnum), tips);
        }

        Lb_Tips = TipsUI.Label_Tips.text;
        //设置时间
        // An earlier notice's timer is stopped, so only the notice shown now picks its follow-up.
        StopCoroutine("ClosePanel");
        // Because the pending timer was already stopped, a value of 100 also cancels any earlier
        // close.
        if (int_time != 100)
        {
            StartCoroutine("ClosePanel", int_time);
        }
        
      
        debug.LogWarning("Label_Tips___" + Lb_Tips);
    }

    private IEnumerator ClosePanel(int time)
    {
        yield return new WaitForSeconds(time);

        switch (Lb_Tips)
        {
            case "正在登录...":
                SetTipsPanel(TipsEnum.ID1006, 3, 0, null);
                break;

            case "正在加载中...":
                SetTipsPanel(TipsEnum.ID3002, 3, 0, null);
                break;
            case "正在连接服务器...":
            case "正在重新连接...":
                SetTipsPanel(TipsEnum.ID3005);
                break;

            case "连接超时...":
                SetTipsPanel(TipsEnum.ID3004, 4, 0, null);
              
                Debug.Log("222222222222222222222");
                // Reconnects right after showing the reconnect notice; that notice times out into
                // ID3005 after 4 s.
                SocketWork.socketWork.SocketConnect();
                break;

            case "申请注册中,请稍等":
                SetTipsPanel(TipsPanel.TipsEnum.ID2008, 2, 0, null);
                break;
            case "注册成功！":
                
                // Fills the login form from the register form's account and confirmed password and
                // turns on remember-account, then waits a second before calling the login handler
                // with this panel's object as sender.
                LoginPanel.LoginUI.Input_Account.value = RegisterPanel.RegisterUI.Input_Account.value;
                LoginPanel.LoginUI.Input_Password.value = RegisterPanel.RegisterUI.Input_ConfirmPassword.value;
                GlobalClass.LoginClass.isrememberAccount = true;
                LoginPanel.LoginUI.Toggle_Account.value = true;
                RegisterPanel.RegisterUI.RegisterPanel.SetActive(false);
                yield return new WaitForSeconds(1.0f);
                LoginPanel.OnBtn_LoginClick(gameObject);
                break;

            case "连接超时，请检查网络":
                SetTipsPanel(TipsEnum.ID3004, 4, 0, null);
                Debug.Log("3333333333333333333333333333");
                SocketWork.socketWork.SocketConnect();
                break;
            default:
                // Any text with no follow-up, including ones shown through a custom label, just
                // closes the dialog.
                TipsUI.TipsPanel.SetActive(false);
                break;
        }
    }


}



public static class EnumUtility
{
    /// <summary>
    /// Enum.GetName throws on a null value or a wrong type, and both cases map to "UNKNOWN".
    /// </summary>
    private static string GetName(System.Type t, object v)
    {
        try { return System.Enum.GetName(t, v); }
        catch { return "UNKNOWN"; }
    }
    public static string GetDescription(System.Type t, object v)
    {
        try
        {
            // A value that is no member gives a null name, so GetField throws and the catch
            // returns "UNKNOWN"; the same happens for "UNKNOWN" itself.
            System.Reflection.FieldInfo fi = t.GetField(GetName(t, v));
            System.ComponentModel.DescriptionAttribute[] attributes =
                (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            // A member without a DescriptionAttribute shows its own name.
            return (attributes.Length > 0) ? attributes[0].Description : GetName(t, v);
        }
        catch { return "UNKNOWN"; }
    }
}
