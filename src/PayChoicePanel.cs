/*
 * Shows up to three payment buttons chosen by a packed integer and a JSON layout, then turns a
 * click into a server order request followed by a plugin payment call. ShowPayButtonEvent loads
 * the layout into JDataOut and calls ShowPayButton, which sets each visible button's label, icon
 * and click handler and stores the button count in iShowBtn. Each handler records a plugin event
 * in the static sendPlugins and calls payClick. payClick reads and clears the buy flags of
 * GlobalClass.GameClass to pick the product ID. The order string returned by the server is kept in
 * GlobalPanel.str_substring and passed to PluginsSDK with the current sendPlugins.
 */
using UnityEngine;
using LitJson;


public class PayChoicePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent instance so other code can reach it statically.
    /// </summary>
    public static PayChoicePanel payChoicePanel;

    public static UIElement_Phone.PayChoiceElement PayChoiceUI = new UIElement_Phone.PayChoiceElement();
    public static bool isOpenPayShowError = false;
    /// <summary>
    /// Plugin event for each button slot, indexed by the slot number iWay that a click handler
    /// captures.
    /// </summary>
    private static PluginsSDK.PluginsEvent[] SendPlugins = new PluginsSDK.PluginsEvent[] { 
        PluginsSDK.PluginsEvent.PAY_ALIPAY, 
        PluginsSDK.PluginsEvent.PAY_BAIDUPAY,
        PluginsSDK.PluginsEvent.PAY_360PAY,
        PluginsSDK.PluginsEvent.PAY_HEPAY
    };
    /// <summary>
    /// Event used by every payment callback; it keeps the event of the last slot clicked and stays
    /// PAY_ALIPAY until some button is clicked.
    /// </summary>
    private static PluginsSDK.PluginsEvent sendPlugins = PluginsSDK.PluginsEvent.PAY_ALIPAY;

    /// <summary>
    /// Layout JSON; ShowPayButton reads it, so ShowPayButtonEvent must run before ShowPayButton is
    /// called directly.
    /// </summary>
    private JsonData JDataOut;
    /// <summary>
    /// Number of buttons shown by the last ShowPayButton call; 0 before any call.
    /// </summary>
    private int iShowBtn;
    private string PayID;

    /// <summary>
    /// The panel starts hidden. The close button and the three pay slots Btn_PayClick0 to
    /// Btn_PayClick2 are looked up once here, and the slots stay hidden until ShowPayButton picks
    /// them.
    /// </summary>
    void Awake()
    {
        payChoicePanel = this;
        PayChoiceUI.PayChoicePanel = this.gameObject;
        PayChoiceUI.PayChoicePanel.SetActive(false);
        PayChoiceUI.Btn_ClosePayChoicePanel = GameUtility.UItool.FindDeepChild(PayChoiceUI.PayChoicePanel, "Btn_ClosePayChoicePanel").gameObject;
        UIEventListener.Get(PayChoiceUI.Btn_ClosePayChoicePanel).onClick = OnBtn_ClosePayChoicePanelClick;

        PayChoiceUI.Btn_PayClick = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            PayChoiceUI.Btn_PayClick[i] = GameUtility.UItool.FindDeepChild(PayChoiceUI.PayChoicePanel, "Btn_PayClick" + i).gameObject;
            PayChoiceUI.Btn_PayClick[i].SetActive(false);
        }
       
    }
  
    public void  ShowPayButtonEvent(int iPayWay)
    {
        // Resources.Load reads the layout asset again on each call.
        TextAsset tAsset = Resources.Load("JsonSetting/BtnPayType") as TextAsset;
        Debug.Log("支付按钮==" + tAsset.ToString());
        JsonData tJsonData = JsonMapper.ToObject(tAsset.ToString());
        JDataOut = tJsonData;
        iShowBtn =   ShowPayButton(iPayWay);  
    }
    
    /// <summary>
    /// With no buttons to show (last count 0 or less, or no layout applied yet), opening the panel
    /// skips the choice: it requests payment with way 0 and closes again.
    /// </summary>
    void OnEnable()
    {
        debug.Log("OnEnable " + iShowBtn);
        if (iShowBtn <= 0)
        {
            payClick(0);
            OnBtn_ClosePayChoicePanelClick(null);
        }
    }


    /// <summary>
    /// The low three bits of iBtnColor pick a row of ButtonNum, and bytes 1, 2 and 3 give the
    /// ButtonSetting row for slots 0, 1 and 2. Example: 0x02010005 gives row 5, and settings 0, 1
    /// and 2 for slots 0, 1 and 2.
    /// </summary>
    public int ShowPayButton(int iBtnColor)
    {
        Debug.Log("iBtnColor__" + iBtnColor);
        byte[] iNumPayType = new byte[3];
        byte[] ColorPayType = new byte[1];
        iNumPayType[2] = (byte)((iBtnColor >> 24) & 0xFF);
        iNumPayType[1] = (byte)((iBtnColor >> 16) & 0xFF);
        iNumPayType[0] = (byte)((iBtnColor >> 8) & 0xFF);
        ColorPayType[0] = (byte)((iBtnColor >> 0) & 0xFF);
        
        byte[] type = new byte[1];
        type[0] = (byte)((int)ColorPayType[0] & 0x07);
       
        Debug.Log("type[0]==" + type[0]);
        Debug.Log(JDataOut["ButtonNum"][(int)type[0]]["showBtnNum"].ToString());
        int iShowBtnNunm = int.Parse(JDataOut["ButtonNum"][(int)type[0]]["showBtnNum"].ToString());
        // Every slot is hidden first so that slots left visible by an earlier call do not stay on
        // screen.
        for (int i = 0; i < 3; i++)
        {
            PayChoiceUI.Btn_PayClick[i].SetActive(false);
        }
        for (int i = 0; i < iShowBtnNunm; i++)
        {
             // The entries showBtn0, showBtn1 and so on each name a slot index; it must be 0 to 2
             // or the array lookups throw.
             int iWay = int.Parse(JDataOut["ButtonNum"][(int)type[0]]["showBtn" + i].ToString());
             debug.Log("ShowPayButton " + iWay);
             PayChoiceUI.Btn_PayClick[iWay].SetActive(true);
             
             // ToJson gives the serialized value, and any name containing None hides the label
             // instead of showing text.
             if (JDataOut["ButtonSetting"][(int)iNumPayType[iWay]]["BtnName"].ToJson().Contains("None"))
             {
                 GameUtility.UItool.FindDeepChild(PayChoiceUI.Btn_PayClick[iWay], "PayLabel").gameObject.SetActive(false);
             }
             else
             {
                 GameUtility.UItool.FindDeepChild(PayChoiceUI.Btn_PayClick[iWay], "PayLabel").gameObject.SetActive(true);
                 GameUtility.UItool.FindDeepChild<UILabel>(PayChoiceUI.Btn_PayClick[iWay], "PayLabel").text = JDataOut["ButtonSetting"][(int)iNumPayType[iWay]]["BtnName"].ToString();
             }

             if (JDataOut["ButtonSetting"][(int)iNumPayType[iWay]]["BtnIcom"].ToJson().Contains("None"))
             {
                 GameUtility.UItool.FindDeepChild(PayChoiceUI.Btn_PayClick[iWay], "PayIcon").gameObject.SetActive(false);
             }
             else
             {
                 GameUtility.UItool.FindDeepChild(PayChoiceUI.Btn_PayClick[iWay], "PayIcon").gameObject.SetActive(true);
                 GameUtility.UItool.FindDeepChild<UISprite>(PayChoiceUI.Btn_PayClick[iWay], "PayIcon").spriteName = JDataOut["ButtonSetting"][(int)iNumPayType[iWay]]["BtnIcom"].ToString();
             }
            
             // iWay is declared inside the loop, so each handler captures its own slot. The
             // handler replaces any earlier one on that button and sends iWay + 1, so slot 0 sends
             // 1.
             UIEventListener.Get(PayChoiceUI.Btn_PayClick[iWay]).onClick = delegate(GameObject go) {
                sendPlugins = SendPlugins[iWay];
                payClick(iWay + 1);
              };
        }

        return iShowBtnNunm;
    
    }

    /// <summary>
    /// Closing also clears both buy flags, so a later payClick finds neither set, and it resets the
    /// panel depth to 8.
    /// </summary>
    void OnBtn_ClosePayChoicePanelClick(GameObject _go) 
    {
        PayChoiceUI.PayChoicePanel.SetActive(false);
        GlobalClass.GameClass.isBuyScore = false;
        GlobalClass.GameClass.isBuyVip = false;
        GetComponent<UIPanel>().depth = 8;
    }
    
    void OnBtn_ClickPay()
    { 
       debug.Log("OnBtn_ClickPay");
    }

    /// <summary>
    /// getData is passed to the server unchanged: 0 from OnEnable, 1 to 3 from a slot. If both
    /// flags are set, the VIP ID wins because its check runs second. If neither is set, PayID keeps
    /// its earlier value, which is null at first.
    /// </summary>
    void payClick(int getData)
    {
        debug.Log("payClick " + getData);

        if (GlobalClass.GameClass.isBuyScore)
        {
            GlobalClass.GameClass.isBuyScore = false;

            PayID = GlobalClass.GameClass.str_ScoreIDindex;       
        }
        if (GlobalClass.GameClass.isBuyVip)
        {
            GlobalClass.GameClass.isBuyVip = false;
            PayID = GlobalClass.TaskClass.str_VIPID;
            
        }
        // The callback receives the server's order string and forwards it to the plugin chosen by
        // sendPlugins at that moment.
        SendMsgForWebService.SendPayAndroid(PayID, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, getData, delegate(string str)
        {
            Debug.Log("new订单号：" + str);
            GlobalPanel.str_substring = str;
            PluginsSDK.SendPayInfo(sendPlugins, GlobalPanel.str_substring);
            
        });
    }

    /// <summary>
    /// Sends each order request with way 0 and no callback, so no plugin payment call follows here;
    /// when both flags are set two requests are sent.
    /// </summary>
    void OnBtn_AliPayClick()
    { 
        debug.Log("支付宝");

        PayChoiceUI.PayChoicePanel.SetActive(false);
        if (GlobalClass.GameClass.isBuyScore)
        {
            GlobalClass.GameClass.isBuyScore = false;
            SendMsgForWebService.SendPayAndroid(GlobalClass.GameClass.str_ScoreIDindex, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, 0, null);
        }
        if (GlobalClass.GameClass.isBuyVip)
        {
            GlobalClass.GameClass.isBuyVip = false;
            SendMsgForWebService.SendPayAndroid(GlobalClass.TaskClass.str_VIPID, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, 0, null);
        }
    }

    /// <summary>
    /// Static variant that uses Sendpay and routes each order string through WebServicePayMsg; when
    /// both flags are set two requests are sent.
    /// </summary>
    public static void OnBtn_IAPClick()
    {
        debug.Log("苹果内支付");

        PayChoiceUI.PayChoicePanel.SetActive(false);
        if (GlobalClass.GameClass.isBuyScore)
        {
            GlobalClass.GameClass.isBuyScore = false;
            SendMsgForWebService.Sendpay(GlobalClass.GameClass.str_ScoreIDindex, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, WebServicePayMsg);
        }
        if (GlobalClass.GameClass.isBuyVip)
        {
            GlobalClass.GameClass.isBuyVip = false;
            SendMsgForWebService.Sendpay(GlobalClass.TaskClass.str_VIPID, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, WebServicePayMsg);
        }
    }
  
    /// <summary>
    /// Same forwarding as the payClick callback, using whatever sendPlugins holds.
    /// </summary>
    public static void WebServicePayMsg(string str)
    {
        debug.Log("订单号：" + str);
        GlobalPanel.str_substring = str;
        PluginsSDK.SendPayInfo(sendPlugins, GlobalPanel.str_substring);
    }

    void OnBtn_WeChatLoginClick()
    { 
       debug.Log("微信支付");
    }
    void OnBtn_IappyClick()
    { 
       debug.Log("爱贝支付");
    }
    void OnBtn_PayByAnySDKClick()
    { 
       debug.Log("点击支付");
    }
}
