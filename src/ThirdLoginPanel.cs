/*
 * Builds the first login screen from configuration. Awake finds three buttons named Btn_Click0 to
 * Btn_Click2 and hides them. Start loads JsonSetting/BtnLoginType and shows the subset chosen by
 * LoginWay and ButtonType. Each shown button takes its sprite, label, icon and action name from
 * the JSON, and a click calls that public BtnLoginHelp method by reflection. When
 * bLoginErrorSendServer is set, alert requests are posted after five minutes on this panel and on
 * each 3001 click once GlobalClass.iLoginNum passes 3.
 */
using UnityEngine;
using System.Collections;
using GameUtility;
using LitJson;
public class ThirdLoginPanel : MonoBehaviour
{
    public static UIElement_LoginSence.UIThirdLogin ThirdLoginUI;
    /// <summary>
    /// Set in Awake; BtnLoginHelp instances made by the click delegates start their alert
    /// coroutines on this instance.
    /// </summary>
    public static ThirdLoginPanel thirdLoginPanel;
    void Awake()
    {
        thirdLoginPanel = this;
        ThirdLoginUI.ThirdLoginPanel = gameObject;
        ThirdLoginUI.Btn_Click = new GameObject[3];
        // The 3 must match both the array size and the number of Btn_ClickN children;
        // ShowLoginButton rejects configs that ask for more.
        for (int i = 0; i < 3; i++)
        {
            ThirdLoginUI.Btn_Click[i] = UItool.FindDeepChild(ThirdLoginUI.ThirdLoginPanel, "Btn_Click"+i).gameObject;
            ThirdLoginUI.Btn_Click[i].SetActive(false);
        }

        if (GlobalClass.bLoginErrorSendServer)
            StartCoroutine(Send5Time());
    }
    IEnumerator Send5Time()
    {
        // Unity stops this coroutine if the GameObject is deactivated or destroyed first, and
        // OnBtn_AccountLoginClick hides it. The alerts therefore go out only if the panel is still
        // up after 300 seconds.
        yield return wait5Minutes;
        string ip = "203.0.113.10:23457";
        StartCoroutine(HttpWeb.PostRequest("http://" + ip + "/email", "static_1", "ops1@mail.example", "登陆失败警告", "失败时间:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 渠道id:" + GlobalClass.GameInfoForConfig.UniqueSerial + " 失败原因:5分钟无法登陆成功."));
        StartCoroutine(HttpWeb.PostRequest("http://" + ip + "/email", "static_1", "ops2@mail.example", "登陆失败警告", "失败时间:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 渠道id:" + GlobalClass.GameInfoForConfig.UniqueSerial + " 失败原因:5分钟无法登陆成功."));
        StartCoroutine(HttpWeb.PostRequest("http://" + ip + "/phone", "static_1", "10000000001"));
        StartCoroutine(HttpWeb.PostRequest("http://" + ip + "/phone", "static_1", "10000000002"));
    }
    /// <summary>
    /// Field initializers run before Awake, so this instance exists when Send5Time starts.
    /// </summary>
    WaitForSeconds wait5Minutes = new WaitForSeconds(300);
    /// <summary>
    /// Parsed in Start and read by ShowLoginButton and the click delegates, so ShowLoginButton
    /// cannot run before Start.
    /// </summary>
    JsonData JDataOut;
    void Start()
    {
        TextAsset tx = Resources.Load("JsonSetting/BtnLoginType") as TextAsset;
        Debug.Log("登录按钮==" + tx.ToString());
        JDataOut = JsonMapper.ToObject(tx.ToString());
        ShowLoginButton(GlobalClass.GameInfoForConfig.LoginWay, GlobalClass.GameInfoForConfig.ButtonType);
    }
    /// <summary>
    /// 控制显示哪些按钮 按钮的显示颜色
    /// </summary>
    /// <param name="iBtnType"></param>
    /// <param name="iBtnColor"></param>
    public void ShowLoginButton(int iBtnType, int iBtnColor)
    {
        // iBtnColor packs one byte per button slot, and byte k becomes the ButtonSetting index for
        // Btn_Click k. Example: 0x020100 gives byColordatas[2]=2, [1]=1 and [0]=0.
        byte[] byColordatas = new byte[3];
        byColordatas[2] = (byte)((iBtnColor >> 16) & 0xFF);
        byColordatas[1] = (byte)((iBtnColor >> 8) & 0xFF);
        byColordatas[0] = (byte)((iBtnColor) & 0xFF);

        byte[] stypedatas = new byte[1];
        // Only the low three bits select the ButtonNum entry, giving 0 to 7; for example, 9 gives
        // 1.
        stypedatas[0] = (byte)((iBtnType & 0x07));

        int iBtnNum = int.Parse(JDataOut["ButtonNum"][stypedatas[0]]["showBtnNum"].ToString());
        // Asking for more than the three slots logs an error and leaves every button hidden.
        if(iBtnNum>ThirdLoginUI.Btn_Click.Length)
        {
            Debug.LogError("length == "+ iBtnNum + " ThirdLoginUI.Btn_Click.Length == " + ThirdLoginUI.Btn_Click.Length);
            return;
        }
        for (int i = 0; i < iBtnNum; i++)
        {
            // itemindex must be 0 to 2 because it indexes both byColordatas and Btn_Click.
            int itemindex = int.Parse(JDataOut["ButtonNum"][stypedatas[0]]["showBtn" + i].ToString());
            // A setting whose type equals ShowWay keeps its button hidden from Awake, and the rest
            // of the loop body is skipped.
            if (int.Parse(JDataOut["ButtonSetting"][byColordatas[itemindex]]["type"].ToString()) == GlobalClass.GameInfoForConfig.ShowWay)
            {
                Debug.LogError("隐藏按钮" + itemindex);
                continue;
            }
            ThirdLoginUI.Btn_Click[itemindex].SetActive(true);
            ThirdLoginUI.Btn_Click[itemindex].GetComponent<UIButton>().normalSprite = JDataOut["ButtonSetting"][byColordatas[itemindex]]["BtnColor"].ToString();
            // The JSON text is searched for None, so a BtnName of "None" hides the label instead
            // of setting its text; the icon below follows the same rule.
            if (JDataOut["ButtonSetting"][byColordatas[itemindex]]["BtnName"].ToJson().Contains("None"))
            {
                UItool.FindDeepChild(ThirdLoginUI.Btn_Click[itemindex], "Label").gameObject.SetActive(false);
            }
            else
            {
                UItool.FindDeepChild<UILabel>(ThirdLoginUI.Btn_Click[itemindex], "Label").text = JDataOut["ButtonSetting"][byColordatas[itemindex]]["BtnName"].ToString();
            }

            if (JDataOut["ButtonSetting"][byColordatas[itemindex]]["BtnIcom"].ToJson().Contains("None"))
            {
                UItool.FindDeepChild(ThirdLoginUI.Btn_Click[itemindex], "Icon").gameObject.SetActive(false);
            }
            else
            {
                UItool.FindDeepChild<UISprite>(ThirdLoginUI.Btn_Click[itemindex], "Icon").spriteName = JDataOut["ButtonSetting"][byColordatas[itemindex]]["BtnIcom"].ToString();
            }
            // itemindex is declared inside the loop, so each delegate keeps its own slot. The
            // action name is looked up on every click; a name that is not a public BtnLoginHelp
            // method makes GetMethod return null, and the Invoke call then throws.
            UIEventListener.Get(ThirdLoginUI.Btn_Click[itemindex]).onClick = delegate (GameObject go)
            {
                var helper = new BtnLoginHelp();
                typeof(BtnLoginHelp).GetMethod(JDataOut["ButtonSetting"][byColordatas[itemindex]]["BtnAction"].ToString())
                    .Invoke(helper,null);
            };
        }
    }

}
//所有的按钮 逻辑实现
public class BtnLoginHelp : MonoBehaviour
{
    /// <summary>
    /// 正常账号登录
    /// </summary>
    public void OnBtn_AccountLoginClick()
    {
        // Hiding this panel also stops a pending Send5Time.
        ThirdLoginPanel.ThirdLoginUI.ThirdLoginPanel.SetActive(false);
        LoginPanel.LoginUI.LoginPanel.SetActive(true);
    }

    /// <summary>
    /// 游客登录
    /// </summary>
    public void OnBtn_AnonymousLoginClick()
    {
        Debug.Log("AnonymousLogin");
        // Only shows the confirmation; the guest request waits for that panel's confirm button.
        AnonymousTipsPanel.AnonymousUI.AnonymousTipsPanel.SetActive(true);
    }
    public void OnBtn_3002LoginClick()
    {
        Debug.Log("LoginSend3002");
        PluginsSDK.PlatformLogin(PluginsSDK.PluginsEvent.PLATFORM_3002LOGIN);
    }
    public void OnBtn_3003LoginClick()
    {
        Debug.Log("LoginSend3003");
        PluginsSDK.PlatformLogin(PluginsSDK.PluginsEvent.PLATFORM_3003LOGIN);
    }
    /// <summary>
    /// 3001 AnySdk 登录
    /// </summary>
    public void OnBtn_3001LoginClick()
    {
        Debug.Log("LoginSend3001 or AnySDK");
        // iLoginNum counts every 3001 click. Starting from 0, clicks 1 to 3 send no alerts, and
        // clicks 4 and 5 each send a full set while bLoginErrorSendServer is set. The platform
        // login is requested every time.
        GlobalClass.iLoginNum++;
        if (GlobalClass.iLoginNum > 3 && GlobalClass.bLoginErrorSendServer)
        {
            string ip = "203.0.113.10:23457";
            // These run on the static thirdLoginPanel, which stays null until
            // ThirdLoginPanel.Awake has run.
            ThirdLoginPanel.thirdLoginPanel.StartCoroutine(HttpWeb.PostRequest("http://" + ip + "/email", "static_2", "ops1@mail.example", "登陆失败警告", "失败时间:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 渠道id:" + GlobalClass.GameInfoForConfig.UniqueSerial + " 失败原因:点击三次登陆无法登陆."));
            ThirdLoginPanel.thirdLoginPanel.StartCoroutine(HttpWeb.PostRequest("http://" + ip + "/email", "static_2", "ops2@mail.example", "登陆失败警告", "失败时间:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 渠道id:" + GlobalClass.GameInfoForConfig.UniqueSerial + " 失败原因:点击三次登陆无法登陆."));
            ThirdLoginPanel.thirdLoginPanel.StartCoroutine(HttpWeb.PostRequest("http://" + ip + "/phone", "static_2", "10000000001"));
            ThirdLoginPanel.thirdLoginPanel.StartCoroutine(HttpWeb.PostRequest("http://" + ip + "/phone", "static_2", "10000000002"));
        }
        PluginsSDK.PlatformLogin(PluginsSDK.PluginsEvent.PLATFORM_3001LOGIN);
    }

}
