/*
 * Runs the phone hall scene. Awake looks up the NGUI widgets by name and wires their click
 * handlers. Start and isinitHall then send a batch of server requests, and OnExtensionResponse
 * parses each reply into GlobalClass state. Most replies only raise flags on hallClass, gameClass
 * or GlobalClass; Update polls those flags each frame, applies the change to the UI once and
 * clears the flag. Tips go through ShowTip, a coroutine that reschedules itself every frame, keyed
 * by hallClass.str_errorCause and timed by hallClass.f_publicTime. Game entry works the same way:
 * a start reply sets a load flag, and Update loads the matching scene.
 */
using SocketClass;
using static SocketWork;
using static UIElement_Phone;
using UnityEngine;
using System.Collections;
using Client.UIScript;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// Sits on one object in the hall scene. Other scripts reach it through the static
/// hallpanelcontroller, and reach the shared tip widgets through the static TipsUI.
/// </summary>
public class HallPanelController_Phone : MonoBehaviour
{  
    /// <summary>
    /// TipsUI is static, so the single tips panel is reachable from any code without an instance.
    /// HallScene_InitUI assigns its panel, label and Sure button again each time the scene loads.
    /// </summary>
    public static TipsElement TipsUI = new TipsElement();
    public HallElement HallUI = new HallElement();
    public HelpElement HelpUI = new HelpElement();
    public TaskElement TaskUI = new TaskElement();
    public SettingElement SettingUI = new SettingElement();

    /// <summary>
    /// hallClass holds the per-instance flags that OnExtensionResponse and the button handlers set
    /// and Update consumes. Static members such as GlobalClass.HallClass.isOpenSignInPanel live on
    /// the type instead and outlive this object.
    /// </summary>
    public GlobalClass.HallClass hallClass = new GlobalClass.HallClass();
    /// <summary>
    /// gameClass carries the prop flags isUpdatePropsAmount and isShowPropsTips, plus isSaved,
    /// which the BEGIN_BSFB reply sets from field 7.
    /// </summary>
    public GlobalClass.GameClass gameClass = new GlobalClass.GameClass();
    public AnonymousElement AnonymousUI = new AnonymousElement();

    /// <summary>
    /// The panels in this list are hidden as the last step of HallScene_InitUI, after all their
    /// children have been looked up.
    /// </summary>
    private List<GameObject> PanelList = new List<GameObject>();


    /// <summary>
    /// Holds bulletin body text keyed by bulletin ID, filled by BULLETIN_DETAL replies and read by
    /// ShowBulletinInfoText. Static fields survive scene reloads, which is why Start clears all
    /// three dictionaries.
    /// </summary>
    public static Dictionary<string, string> LabelBulletinDictionary = new Dictionary<string, string>();
    /// <summary>
    /// Maps an activity ID to its cloned row from CreatActivity. ShowTip uses it after a successful
    /// claim to grey out that row's receive button. Only the first clone for each ID is stored.
    /// </summary>
    public static Dictionary<string, GameObject> GoActivityDictionary = new Dictionary<string, GameObject>();
    /// <summary>
    /// Maps a bulletin ID to the button object inside each clone made by CreatBulletin.
    /// ShowBulletinInfoText reaches the description label through that button's parent.
    /// </summary>
    public static Dictionary<string, GameObject> GoBulletinDictionary = new Dictionary<string, GameObject>();

    /// <summary>
    /// Set from field 3 of a successful ACTIVITY_AWARD reply. ShowTip reads it when code "40" or
    /// "45" expires, to find the activity row to disable.
    /// </summary>
    private string str_177ActivityID;//活动领奖时
    /// <summary>
    /// Holds the red packet amount from field 5 of ACTIVITY_AWARD when that field is not "-1". It
    /// is shown in the code "45" tip text.
    /// </summary>
    private string str_177ActivityRedPacket;//活动领奖时 是否有红包 红包金额

    /// <summary>
    /// This background texture is darkened by OnBtn_Activity_BulletinClick and restored by
    /// OnBtn_CloseActivityPanelClick. Its child label receives a GameInfoForConfig value in Start.
    /// </summary>
    private GameObject Go_Bg_Hall;//大厅背景
    private UILabel Lb_Bg_Hall;//大厅背景

    /// <summary>
    /// Target fill of the level slider: the fraction of the way from the last level threshold to
    /// the next one, computed in Update.
    /// </summary>
    private float f_LevelExp;//升级信息条
    /// <summary>
    /// One tenth of f_LevelExp. ChangeLevelExp adds this per step, so the bar takes about ten steps
    /// whatever the target.
    /// </summary>
    private float f_LevelExp5;//升级信息条

    public List<string> BulletinLabel = new List<string>();//公告集合

    /// <summary>
    /// A single cached wait that every ChangeLevelExp step reuses instead of allocating a new one.
    /// At 0.05 s per step, ten steps take about half a second.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(0.05f);//升级信息条加载时间
   

    /// <summary>
    /// Awake sets this to the newest instance so other scripts can reach the controller. A reloaded
    /// hall scene replaces it.
    /// </summary>
    public static HallPanelController_Phone hallpanelcontroller;


    /// <summary>
    /// Awake runs before Start, so widgets are bound and handlers wired before Start writes to any
    /// label. HallScene_InitUI must come first, because Hall_AddButtonEnvent and the Bg_Hall lookup
    /// read the objects it finds.
    /// </summary>
    void Awake()
    {
        hallpanelcontroller = this;

        HallScene_InitUI();
        Hall_AddButtonEnvent();
        // Bg_Hall sits under HallPanel. HallPanel is not in PanelList, so it is still active after
        // init.
        Go_Bg_Hall = HallUI.Go_HallPanel.transform.Find("Bg_Hall").gameObject;
        Lb_Bg_Hall = Go_Bg_Hall.transform.Find("Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// Shows the maintenance notice when flagged and resets scene flags and the static dictionaries
    /// left over from an earlier visit. It then applies the saved audio settings, starts the tip
    /// loop and requests the hall data through isinitHall.
    /// </summary>
    void Start()
    {
        // When the server reports maintenance, the tips panel opens with a fixed notice. The rest
        // of Start still runs.
        if (GlobalClass.ServerInfo.isMaintain)
        {
            TipsUI.TipsPanel.SetActive(true);
            TipsUI.Label_Tips.text = "电脑端已限制登录！\n\r请联系客服或使用手机端登录！";
        }

        /*进入关卡事件统计*/
        PluginsSDK.StartLevel("Hall_Phone");
        /*获取用户Nickname*/
        HallUI.Label_UserAccount.text = GlobalClass.UserInfo.str_UserNickname;
        // Creates five empty dragon option slots. A resume reply with play type "1" replaces them.
        GlobalClass.SearchClass.str_dragonOption = new string[5];
        // Resets the scene-change and tip flags so Update starts idle and does not load a game
        // scene or show a tip left over from before.
        hallClass.ischange = false;
        hallClass.isshowTip = false;
        hallClass.isloadStone = false;
        GlobalClass.GameClass.isquitAtOnce = false;
        gameClass.isLoudSpeaker = false;
        // Static dictionaries keep their entries across scene loads. Clearing them here lets
        // CreatBulletin and BULLETIN_DETAL add the same IDs again without Add throwing.
        HallPanelController_Phone.LabelBulletinDictionary.Clear();
        HallPanelController_Phone.GoActivityDictionary.Clear();
        HallPanelController_Phone.GoBulletinDictionary.Clear();
        isPlay_Music_Sound();
        // isshowTip was just cleared, so this first run yields one frame and then ends. Later tips
        // start their own runs.
        StartCoroutine("ShowTip");
        /*初始化大厅*/
        isinitHall();

        // Writes a GameInfoForConfig value into the background label found in Awake.
        Lb_Bg_Hall.text = GlobalClass.GameInfoForConfig.QQ;
    }

    /*进入大厅时请求初始化信息*/
    public void isinitHall()
    {
        // Sends the hall's start-up requests. Replies come back through OnExtensionResponse in
        // whatever order the server sends them, and each reply sets its own flag for Update.
        HallUI.Label_UserID.text = GlobalClass.UserInfo.str_UserID;
      
        // The online-time query runs once per login: the flag is cleared before sending, so a
        // later return to the hall skips it. Its reply ends in OnLineTime.
        if (GlobalClass.ServerInfo.isOpen360Web_Addiction)
        {
            GlobalClass.ServerInfo.isOpen360Web_Addiction = false;
            /*查询360用户在线时间*/
            JsonEvent.SendJsonMsg(MsgID.USER.USER_STATUS_BY360);
        }

        JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
        JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_USERLEVEL);
        // LEVEL_LIMITS is only requested while isOpenSignInPanel is set. Sign_Vip_Info clears that
        // flag 0.5 s later, so later hall visits keep the static level data from the first reply.
        if (GlobalClass.HallClass.isOpenSignInPanel)
        {
            //游客请求动态签到
            JsonEvent.SendJsonMsg(MsgID.HALL.LEVEL_LIMITS);
        }

        /*请求签到信息*/
        JsonEvent.SendJsonMsg(MsgID.USER.GET_SIGN_CONFIG);
        /*查询每日签到信息*/
        JsonEvent.SendJsonMsg(MsgID.USER.GET_USERSIGN_INFO);
        /*查询VIP情况*/
        JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);

        // Sets isFirstSendClubMsg before the club request goes out. Every club reply is then
        // forwarded to ClubPanel by OnExtensionResponse.
        GlobalClass.ClubClass.isFirstSendClubMsg = true;
        JsonEvent.SendJsonMsg(MsgID.CLUB.CLUBMSG);

        // Clears the four update flags that the requested replies will raise again, so Update only
        // reacts to fresh answers.
        hallClass.issetCurrentTotalScore = false;
        hallClass.isUpdate_SystemSignInInfo = false;
        hallClass.isUpdate_MySignInInfo = false;
        hallClass.isUpdate_MyLevelExp = false;
        // Starts the second wave of requests, which go out 0.5 s later.
        StartCoroutine("Sign_Vip_Info");

        //====当为1时显示绑定按钮未绑定，为2时显示已绑定
        if (GlobalClass.HallClass.int_OpenBinding == 0)
        {
            HallUI.Btn_Binding.gameObject.SetActive(false);
        }
        else if (GlobalClass.HallClass.int_OpenBinding == 1)
        {
            HallUI.Btn_Binding.gameObject.SetActive(true);
        }


        // Re-enables every buy button and hides every tip label in PropsPanel, undoing state left
        // by an earlier purchase.
        for (int i = 0; i < PropsPanel.List_BtnBuyProps.Count; i++)
        {
            PropsPanel.List_BtnBuyProps[i].GetComponent<UIButton>().isEnabled = true;
        }
        for (int i = 0; i < PropsPanel.List_Label_Tips.Count; i++)
        {
            PropsPanel.List_Label_Tips[i].SetActive(false);
        }
    }

    /// <summary>
    /// Second wave: after 0.5 s it asks for VIP plans, activities and bulletins. On the first entry
    /// from sign-in it also fetches the mall list and prop counts, clears isOpenSignInPanel and may
    /// open the anonymous panel. One second later it shows the arena badge from the LEVEL_LIMITS
    /// data.
    /// </summary>
    IEnumerator Sign_Vip_Info()
    {
        /*正在登录*/
        yield return new WaitForSeconds(0.5f);

        /*是否绑定 为了绑定类型*/
        JsonEvent.getInstance().SendJsonMsg("key", GlobalClass.GameInfoForConfig.UniqueSerial, MsgID.HALL.GET_VIPINFO);
        /*查询会员信息*/
        JsonEvent.SendJsonMsg(MsgID.HALL.GET_ACTIVITY_LIST);
        /*请求签到信息*/
        JsonEvent.SendJsonMsg(MsgID.HALL.GET_BULLETIN_LIST);



        /*如果是签到出来的获取签到奖励*/
        if (GlobalClass.HallClass.isOpenSignInPanel)
        {
             // The mall list and prop counts are only fetched on that first entry.
             // REQUEST_MALLPROPS_LIST in turn parses only while PropsPanel has no buy buttons.
             JsonEvent.getInstance().SendJsonMsg("key", GlobalClass.GameInfoForConfig.UniqueSerial, MsgID.HALL.REQUEST_MALLPROPS_LIST);
            //请求查询道具数
            JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_PROPS);
            // Clearing the flag here limits the sign-in-only steps, including the binding prompt
            // in the LEVEL_LIMITS reply, to one run per login.
            GlobalClass.HallClass.isOpenSignInPanel = false;
            // isAnonymous is cleared before the anonymous panel is shown, so it opens at most
            // once.
            if (GlobalClass.UserInfo.isAnonymous)
            {
                GlobalClass.UserInfo.isAnonymous = false;
                AnonymousPanel.AnonymousUI.AnonymousPanel.SetActive(true);
            }
        }


        // By this point, about 1.5 s after isinitHall, str_ArenaCount is expected to hold the
        // LEVEL_LIMITS value. Otherwise the previously stored value is used.
        yield return new WaitForSeconds(1f);

        // A count such as "3" shows the badge with 3 on its label. "0" or an empty string leaves
        // the badge hidden, as HallScene_InitUI set it.
        if (GlobalClass.HallClass.str_ArenaCount != "0" && GlobalClass.HallClass.str_ArenaCount != string.Empty)
        {
            HallUI.Go_ArenaCount.SetActive(true);
            HallUI.Go_ArenaCount.transform.Find("Label").GetComponent<UILabel>().text = GlobalClass.HallClass.str_ArenaCount;
        }
    }

    void OnLineTime()
    {
         // Calls the plugin's addiction check and creates the web prefab once. The clone is kept
         // on GlobalClass.UserInfo, so later calls, even after a scene reload, reuse it while it
         // still exists.
         PluginsSDK.QIHOO_360Web_Addiction();
        Debug.Log("查询360用户在线时间");
        if (GlobalClass.UserInfo.Go_WebAddictionBy360Clone == null)
        {
            // Resources.Load resolves the path under a Resources folder, and the cast expects the
            // asset to be a GameObject.
            GameObject Go_WebAddictionBy360 = (GameObject)Resources.Load("WebPrefabs360/WebAddictionBy360");
            GlobalClass.UserInfo.Go_WebAddictionBy360Clone = (GameObject)Instantiate(Go_WebAddictionBy360, transform.position, transform.rotation);
        }
    }

    /*根据签到 道具图标*/
    void CreateSignInInfo()
    {

        // Fills the seven sign-in slots from the arrays built by GET_SIGN_CONFIG, so each array
        // needs at least seven entries. Type "1" is points: slot 2 with price "500" gets sprite
        // Coin03 and the text 点数500. Type "2" picks a prop by the price field, "1" loudspeaker or
        // "2" luck card, labelled with the amount. Any other type or prop leaves the slot
        // unchanged.
        for (int i = 0; i < 7; i++)
        {
            if (GlobalClass.UserInfo.str_Hall_SignIn_PrizeType[i] == "1")
            {
                TaskUI.Sprite_Prize[i].spriteName = "Coin0" + (i + 1);
                TaskUI.Label_PrizeAccount[i].text = "点数" + GlobalClass.UserInfo.str_Hall_SignIn_PrizePrices[i];
            }
            else if (GlobalClass.UserInfo.str_Hall_SignIn_PrizeType[i] == "2")
            {
                if (GlobalClass.UserInfo.str_Hall_SignIn_PrizePrices[i] == "1")
                {
                    TaskUI.Sprite_Prize[i].spriteName = "LoudSpeaker";
                    TaskUI.Label_PrizeAccount[i].text = "喇叭 X " + GlobalClass.UserInfo.str_Hall_SignIn_PrizeAmount[i];
                }
                else if (GlobalClass.UserInfo.str_Hall_SignIn_PrizePrices[i] == "2")
                {
                    TaskUI.Sprite_Prize[i].spriteName = "LuckCard";
                    TaskUI.Label_PrizeAccount[i].text = "手气 X " + GlobalClass.UserInfo.str_Hall_SignIn_PrizeAmount[i];
                }
            }
        }

    }

    /*修改道具数*/
    public void UpdatePropsAmount()
    {
        // Needs at least two counts: index 0 goes to the loudspeaker label and index 1 to the luck
        // label. With fewer counts, both labels keep their old text.
        if (GlobalClass.GameClass.str_PropsAmount.Length >1)
        {
            PropsPanel.PropsUI.Label_LoudSpeakerAmount.text = GlobalClass.GameClass.str_PropsAmount[0];
            PropsPanel.PropsUI.Label_LuckyAmount.text = GlobalClass.GameClass.str_PropsAmount[1];
        }
    }

    /*加载升级信息条*/
    IEnumerator ChangeLevelExp()
    {
        // Each step waits 0.05 s, and while the slider is at or below the target it adds
        // f_LevelExp5 and starts another run. Example: target 0.5 with step 0.05, starting from 0,
        // climbs in 0.05 steps. It stops on the first value above 0.5, so the bar can end up to
        // one step past the target.
        yield return wait;
        if (HallUI.Pro_LevelExp.value <= f_LevelExp)
        {
            HallUI.Pro_LevelExp.value = HallUI.Pro_LevelExp.value + f_LevelExp5;
            StartCoroutine("ChangeLevelExp");
        }
    }


    /// <summary>
    /// Applies work queued as flags by the network handler, the buttons and other panels. Each
    /// block handles its flag once and clears it, so one event causes one UI change. Several flags
    /// can be handled in the same frame, in the order written here.
    /// </summary>
    void Update()
    {
        /*支付失败/取消弹出提示*/
        if (GlobalPanel.isPayiOS)
        {
            // An iOS payment failure shows GlobalPanel's message with a Sure button. isPayError
            // makes OnBtn_TipsSureClick only close the panel instead of returning to login.
            GlobalPanel.isPayiOS = false;
            TipsUI.TipsPanel.SetActive(true);
            TipsUI.Label_Tips.text = GlobalPanel.str_PayiOSError;
            TipsUI.Btn_TipsSure.SetActive(true);
            GlobalPanel.isPayError = true;
        }

        /*有活动显示活动按钮*/
        if (GlobalClass.TaskClass.isCreatActivity)
        {
            debug.Log("活动公告内容活动公告内容活动公告内容");
            // New activity data has arrived: the activity button is shown and one row per parsed
            // activity is built.
            HallUI.Btn_Activity_Bulletin.SetActive(true);

            CreatActivity();
            GlobalClass.TaskClass.isCreatActivity = false;
        }

        /*有公告时显示具体公告信息*/
        if (GlobalClass.TaskClass.isShowBulletinInfo)
        {
            // The flag is cleared before the call, so ShowBulletinInfoText runs once per
            // BULLETIN_DETAL reply.
            GlobalClass.TaskClass.isShowBulletinInfo = false;
            ShowBulletinInfoText(GlobalClass.TaskClass.str_InputBulletinID);
        }


        /*生成订单后显示等待支付提示*/
        if (PayChoicePanel.isOpenPayShowError)
        {
            PayChoicePanel.isOpenPayShowError = false;
            // Code "35" shows the duplicate-order notice for 3 s.
            hallClass.str_errorCause = "35";
            hallClass.f_publicTime = 0;
            hallClass.isshowTip = true;
            StartCoroutine("ShowTip");
        }

        /*道具变动请求数量*/
        if (gameClass.isUpdatePropsAmount)
        {
            gameClass.isUpdatePropsAmount = false;
            // Refreshes the prop labels from str_PropsAmount, which the UPDATE_PROPS reply set.
            UpdatePropsAmount();
        }

        if (gameClass.isShowPropsTips)
        {
            // The BUY_PROPS reply set str_errorCause ("23" to "25" or "36") before raising this
            // flag. Resetting f_publicTime to 0 makes ShowTip write that text on its next pass.
            gameClass.isShowPropsTips = false;
            hallClass.isshowTip = true;
            hallClass.f_publicTime = 0f;
            StartCoroutine("ShowTip");
        }

        if (GlobalPanel.isShowPayTip)
        {
            // Maps the payment result to a tip code. "9000" or "1001" starts PluginsSDK.Pay with
            // the stored amounts and gives "30"; "8000" or "1004" gives "31"; "4000" or "1002"
            // gives "32"; "6001" or "1003" gives "33"; "6002" gives "34"; anything else gives
            // "32". Each of these codes shows a Sure button and stops timing at once, so the panel
            // stays up until pressed.
            if (GlobalClass.PayInfo.str_Pay_errorCause == "9000" ||
                GlobalClass.PayInfo.str_Pay_errorCause == "1001")
            {
                //请求充值
                PluginsSDK.Pay(GlobalClass.PayInfo.double_PayMoney, GlobalClass.PayInfo.double_PayScore);

                hallClass.str_errorCause = "30";
            }
            else if (GlobalClass.PayInfo.str_Pay_errorCause == "8000" ||
                     GlobalClass.PayInfo.str_Pay_errorCause == "1004")
            {
                hallClass.str_errorCause = "31";
            }
            else if (GlobalClass.PayInfo.str_Pay_errorCause == "4000" ||
                     GlobalClass.PayInfo.str_Pay_errorCause == "1002")
            {
                hallClass.str_errorCause = "32";
            }
            else if (GlobalClass.PayInfo.str_Pay_errorCause == "6001" ||
                     GlobalClass.PayInfo.str_Pay_errorCause == "1003")
            {
                hallClass.str_errorCause = "33";
            }
            else if (GlobalClass.PayInfo.str_Pay_errorCause == "6002")
            {
                hallClass.str_errorCause = "34";
            }
            else
            {
                hallClass.str_errorCause = "32";
            }
            debug.Log("GlobalClass.PayInfo.str_Pay_errorCause:" + GlobalClass.PayInfo.str_Pay_errorCause +
                      "____str_errorCause:" +
                      hallClass.str_errorCause);
            GlobalPanel.isShowPayTip = false;
            hallClass.f_publicTime = 0;
            hallClass.isshowTip = true;
            StartCoroutine("ShowTip");
        }

        /*大厅显示提示板子*/
        if (hallClass.isShowTipPanel)
        {
            // Replies set isShowTipPanel together with isshowTip and a code, and this starts a tip
            // run for them. Unlike OnAdminMessage, it does not stop a run already in progress.
            StartCoroutine("ShowTip");
            hallClass.isShowTipPanel = false;
        }

        /*改变升级信息条信息*/
        if (hallClass.isUpdate_MyLevelExp)
        {
            if (GlobalClass.UserInfo.str_MyUserExp != null ||
                GlobalClass.UserInfo.str_NextLevelExp != null)
            {
                // Progress inside the current level is (exp − last)/(next − last). Example: exp
                // 150, last 100, next 200 gives 0.5, and the step becomes 0.05. float.Parse throws
                // on any text that is not a number.
                f_LevelExp = (float.Parse(GlobalClass.UserInfo.str_MyUserExp) - float.Parse(GlobalClass.UserInfo.str_LastLevelExp))/(float.Parse(GlobalClass.UserInfo.str_NextLevelExp) - float.Parse(GlobalClass.UserInfo.str_LastLevelExp));
                f_LevelExp5 = f_LevelExp/10f;
                // The level text changes at once, while ChangeLevelExp animates the bar towards
                // f_LevelExp.
                HallUI.Label_UserLevel.text = GlobalClass.UserInfo.str_UserLevel;
                hallClass.isUpdate_MyLevelExp = false;
                StartCoroutine("ChangeLevelExp");
            }
        }

        /*显示VIP图标*/
        if (hallClass.isShowVIPLogo)
        {
            hallClass.isShowVIPLogo = false;
            // The VIP badge is a child of the level bar. This turns it on, and nothing in this
            // class turns it off again.
            HallUI.Pro_LevelExp.transform.Find("Sprite_VIP").gameObject.SetActive(true);
        }

        /*改变余额*/
        if (hallClass.issetCurrentTotalScore)
        {
            // The same balance is written to the hall, props, club dole and club labels, so all
            // four agree after each UPDATE_MONEY reply.
            HallUI.Label_UserScore.text = GlobalClass.UserInfo.str_Hall_totalScore;
            PropsPanel.PropsUI.Label_Props_TotalScore.text = GlobalClass.UserInfo.str_Hall_totalScore;
            ClubDolePanel.ClubDoleUI.Lb_MyPoint.text = GlobalClass.UserInfo.str_Hall_totalScore;
            ClubPanel.ClubUI.Lb_MyScore.text = GlobalClass.UserInfo.str_Hall_totalScore;
            hallClass.issetCurrentTotalScore = false;
        }
        /*显示动态签到图标和领取信息*/
        if (hallClass.isUpdate_SystemSignInInfo)
        {
            // Runs after GET_SIGN_CONFIG has rebuilt the prize arrays.
            CreateSignInInfo();
            hallClass.isUpdate_SystemSignInInfo = false;
        }
        
        /*显示更新签到信息及领取*/
        if (hallClass.isUpdate_MySignInInfo)
        {
            // Slots 0 to days−1 get the signed background and a tick. Example: "3" marks slots 0,
            // 1 and 2.
            if (GlobalClass.UserInfo.str_Hall_SignInDays != null &&
                GlobalClass.UserInfo.str_Hall_SignInDays != string.Empty)
            {
                for (int i = 0; i < int.Parse(GlobalClass.UserInfo.str_Hall_SignInDays); i++)
                {
                    TaskUI.Sprite_SignIn_Bg[i].spriteName = "Task_qiandaokuan01";
                    TaskUI.Go_Tick[i].SetActive(true);
                }
            }

            // [FFFF00] is an NGUI colour tag that turns the name and the day count yellow; [-]
            // returns to the previous colour.
            TaskUI.Label_SignInInfo.text = "尊敬的 [FFFF00]" + GlobalClass.UserInfo.str_UserNickname + "[-] ,您已连续登录 [FFFF00]" + GlobalClass.UserInfo.str_Hall_SignInDays + "[-] 天！";
            // With isSignIn "0", the slot at index days (the next one) gets the pending background
            // and the receive button is enabled; with "1", the button is disabled. For days "3",
            // slot 3 is highlighted.
            if (GlobalClass.UserInfo.str_Hall_isSignIn == "0")
            {
                if (GlobalClass.HallClass.isOpenSignInPanel &&
                   GlobalClass.UserInfo.str_MyUserExp != null &&
                   GlobalClass.UserInfo.str_MyUserExp != "0" && 
                   GlobalClass.UserInfo.str_Hall_isSignIn != "1")
                {

                }

                if (GlobalClass.UserInfo.str_Hall_SignInDays != "0")
                {
                    // Skipped when days is "0", so on day one no slot is highlighted here.
                    TaskUI.Sprite_SignIn_Bg[int.Parse(GlobalClass.UserInfo.str_Hall_SignInDays)].spriteName = "Task_qiandaokuan02";
                }
                TaskUI.Btn_ReceiveHall.GetComponent<UIButton>().isEnabled = true;
            }
            else if (GlobalClass.UserInfo.str_Hall_isSignIn == "1")
            {
                TaskUI.Btn_ReceiveHall.GetComponent<UIButton>().isEnabled = false;
            }
            hallClass.isUpdate_MySignInInfo = false;

        }

        /*进入游戏场景*/
        if (hallClass.ischange)
        {
            // int_planeID picks the scene: 1 loads "3_BSFB" (new or resumed game, play type "0"),
            // and 2 loads "4_LZTB" (resume with play type "1"). Any other ID loads nothing but
            // still ends the level event.
            switch (hallClass.int_planeID)
            {
                    /*进入百爽风暴*/
                case 1:
                    Application.LoadLevelAsync("3_BSFB");
                    break;
                    /*进入龙争虎斗*/
                case 2:
                    Application.LoadLevelAsync("4_LZTB");
                    break;
            }

            // Pairs with PluginsSDK.StartLevel("Hall_Phone") in Start.
            PluginsSDK.FinishLevel("Hall_Phone");
           
            hallClass.ischange = false;
        }
        /*进入石头*/
        if (hallClass.isloadStone)
        {
            // The "5_Stone" and "6_WXHH" scenes load with the synchronous LoadLevel, unlike the
            // async load above. Both also end the "Hall_Phone" level event.
            Application.LoadLevel("5_Stone");
            PluginsSDK.FinishLevel("Hall_Phone");
          
            hallClass.isloadStone = false;
        }

        if (hallClass.isloadFive)
        {
            Application.LoadLevel("6_WXHH");
            PluginsSDK.FinishLevel("Hall_Phone");
            hallClass.isloadFive = false;
        }
    }

    /*UI初始化*/
    private void HallScene_InitUI()
    {
        
        // Binds every hall widget by name. GameObject.Find only returns active objects, so these
        // top-level panels must still be active when this runs. The loop at the end hides them
        // after their children have been looked up.
        HallUI.Go_HallPanel = GameObject.Find("HallPanel");
        TipsUI.TipsPanel = GameObject.Find("TipsPanel");
        TaskUI.Go_SignInPanel = GameObject.Find("SignInPanel");
        TaskUI.Go_VIPPanel = GameObject.Find("VIPPanel");
        TaskUI.Go_Activity_Bulletin_Panel = GameObject.Find("Activity_Bulletin_Panel");
        SettingUI.Go_SettingPanel = GameObject.Find("SettingPanel");

        PanelList.Add(TipsUI.TipsPanel);
        PanelList.Add(TaskUI.Go_SignInPanel);
        PanelList.Add(SettingUI.Go_SettingPanel);
        PanelList.Add(TaskUI.Go_VIPPanel);
        PanelList.Add(TaskUI.Go_Activity_Bulletin_Panel);

        HallUI.Btn_Start = HallUI.Go_HallPanel.transform.Find("Btn_Start").gameObject;
        HallUI.Btn_FeedBackHall = HallUI.Go_HallPanel.transform.Find("Btn_FeedBackHall").gameObject;
        // Feature switches on GlobalClass.SDKType decide which buttons show. Btn_Signin,
        // Btn_VIPHall and Btn_Mall all follow bShowShop.
        HallUI.Btn_FeedBackHall.SetActive(GlobalClass.SDKType.bShowBank);
        HallUI.Btn_Setting = HallUI.Go_HallPanel.transform.Find("Btn_SettingHall").gameObject;
        HallUI.Btn_Stone = HallUI.Go_HallPanel.transform.Find("Btn_Stone").gameObject;
        HallUI.Btn_Stone.SetActive(GlobalClass.SDKType.bShowStone);
        HallUI.Btn_Signin = HallUI.Go_HallPanel.transform.Find("Btn_Signin").gameObject;
        HallUI.Btn_Signin.SetActive(GlobalClass.SDKType.bShowShop);
        HallUI.Btn_VIPHall = HallUI.Go_HallPanel.transform.Find("Btn_VIPHall").gameObject;
        HallUI.Btn_VIPHall.SetActive(GlobalClass.SDKType.bShowShop);
        HallUI.Btn_Binding = HallUI.Go_HallPanel.transform.Find("Btn_Binding").gameObject;

        // Btn_Club is optional in the scene. When it is absent, the field stays unset and
        // Hall_AddButtonEnvent skips its handler.
        if (HallUI.Go_HallPanel.transform.Find("Btn_Club") != null)
        {
            HallUI.Btn_Club = HallUI.Go_HallPanel.transform.Find("Btn_Club").gameObject;
            HallUI.Btn_Club.SetActive(GlobalClass.SDKType.bShowClub);
        }
        // The bound badge under the bind button starts hidden.
        HallUI.Go_Sprite_Binding = HallUI.Btn_Binding.transform.Find("Go_Sprite_Binding").gameObject;
        HallUI.Go_Sprite_Binding.SetActive(false);
        HallUI.Btn_Five = HallUI.Go_HallPanel.transform.Find("Btn_Five").gameObject;
        HallUI.Btn_Five.SetActive(GlobalClass.SDKType.bShowFive);
        // The activity button starts hidden until Update sees isCreatActivity.
        HallUI.Btn_Activity_Bulletin = HallUI.Go_HallPanel.transform.Find("Btn_Activity_Bulletin").gameObject;
        HallUI.Btn_Activity_Bulletin.SetActive(false);
        HallUI.Btn_Mall = HallUI.Go_HallPanel.transform.Find("Btn_Mall").gameObject;
        HallUI.Btn_Mall.SetActive(GlobalClass.SDKType.bShowShop);
        HallUI.Label_UserAccount = HallUI.Go_HallPanel.transform.Find("Label_UserAccount").GetComponent<UILabel>();
        HallUI.Label_UserScore = HallUI.Go_HallPanel.transform.Find("Label_UserScore").GetComponent<UILabel>();
        HallUI.Label_UserLevel = HallUI.Go_HallPanel.transform.Find("Label_UserLevel").GetComponent<UILabel>();
        HallUI.Label_UserID = HallUI.Go_HallPanel.transform.Find("Label_UserID").GetComponent<UILabel>();
        HallUI.Pro_LevelExp = HallUI.Go_HallPanel.transform.Find("Pro_LevelExp").GetComponent<UISlider>();
        // The arena badge starts hidden; Sign_Vip_Info shows it when str_ArenaCount holds a count.
        HallUI.Go_ArenaCount = HallUI.Go_HallPanel.transform.Find("Go_ArenaCount").gameObject;
        HallUI.Go_ArenaCount.SetActive(false);
        HallUI.Btn_Dice = HallUI.Go_HallPanel.transform.FindChild("Btn_Dice").gameObject;
        HallUI.Btn_Dice.SetActive(GlobalClass.SDKType.bShowDice);

        /*设置界面*/
        SettingUI.Toggle_Music = SettingUI.Go_SettingPanel.transform.Find("Toggle/Toggle_Music").GetComponent<UIToggle>();
        SettingUI.Toggle_Sound = SettingUI.Go_SettingPanel.transform.Find("Toggle/Toggle_Sound").GetComponent<UIToggle>();
        SettingUI.Btn_CloseSetting = SettingUI.Go_SettingPanel.transform.Find("Btn_CloseSetting").gameObject;
        SettingUI.Btn_LogOut = SettingUI.Go_SettingPanel.transform.Find("Btn_LogOut").gameObject;

        /*提示*/
        TipsUI.Label_Tips = TipsUI.TipsPanel.transform.Find("Label_Tips").GetComponent<UILabel>();
        TipsUI.Btn_TipsSure = TipsUI.TipsPanel.transform.Find("Btn_TipsSure").gameObject;
        /*动态签到*/
        TaskUI.Btn_CloseSignIn = TaskUI.Go_SignInPanel.transform.Find("Btn_CloseSignIn").gameObject;
        TaskUI.Btn_ReceiveHall = TaskUI.Go_SignInPanel.transform.Find("Btn_Receive").gameObject;
        TaskUI.Label_SignInInfo = TaskUI.Go_SignInPanel.transform.Find("Label_SignInInfo").GetComponent<UILabel>();

        // Seven is the number of sign-in slots. CreateSignInInfo walks indexes 0 to 6, and the
        // sign-in block in Update indexes these arrays by the day count.
        TaskUI.Sprite_Prize = new UISprite[7];
        TaskUI.Sprite_SignIn_Bg = new UISprite[7];
        TaskUI.Label_PrizeAccount = new UILabel[7];
        TaskUI.Go_Tick = new GameObject[7];
        for (int i = 0; i < TaskUI.Sprite_Prize.Length; i++)
        {
            // Children are named Sprite0 to Sprite6 and Label0 to Label6 under each group. Ticks
            // start hidden until sign-in data arrives.
            TaskUI.Sprite_Prize[i] = TaskUI.Go_SignInPanel.transform.Find("Sprite_Prize/Sprite" + i).GetComponent<UISprite>();
            TaskUI.Sprite_SignIn_Bg[i] = TaskUI.Go_SignInPanel.transform.Find("Sprite_SignIn_Bg/Sprite" + i).GetComponent<UISprite>();
            TaskUI.Label_PrizeAccount[i] = TaskUI.Go_SignInPanel.transform.Find("Label_PrizeAccount/Label" + i).GetComponent<UILabel>();
            TaskUI.Go_Tick[i] = TaskUI.Go_SignInPanel.transform.Find("Tick/Sprite" + i).gameObject;
            TaskUI.Go_Tick[i].SetActive(false);
        }

        TaskUI.Btn_CloseVIP = TaskUI.Go_VIPPanel.transform.Find("Btn_CloseVIP").gameObject;
        TaskUI.Btn_BecomeVIP = TaskUI.Go_VIPPanel.transform.Find("Btn_BecomeVIP").gameObject;
        TaskUI.Btn_NotToBeVIP = TaskUI.Go_VIPPanel.transform.Find("Btn_NotToBeVIP").gameObject;
        TaskUI.Btn_RenewVIP = TaskUI.Go_VIPPanel.transform.Find("Btn_RenewVIP").gameObject;
        TaskUI.Btn_VIPMonth = TaskUI.Go_VIPPanel.transform.Find("Btn_VIPMonth").gameObject;
        TaskUI.Btn_VIPQuarter = TaskUI.Go_VIPPanel.transform.Find("Btn_VIPQuarter").gameObject;
        TaskUI.Btn_VIPYear = TaskUI.Go_VIPPanel.transform.Find("Btn_VIPYear").gameObject;
        TaskUI.Label_VIPMonth = TaskUI.Btn_VIPMonth.transform.Find("Label").GetComponent<UILabel>();
        TaskUI.Label_VIPQuarter = TaskUI.Btn_VIPQuarter.transform.Find("Label").GetComponent<UILabel>();
        TaskUI.Label_VIPYear = TaskUI.Btn_VIPYear.transform.Find("Label").GetComponent<UILabel>();
        TaskUI.Label_VIPTimes = TaskUI.Go_VIPPanel.transform.Find("Label_VIPTimes").GetComponent<UILabel>();
        TaskUI.Toggle_VIPInfo = TaskUI.Go_VIPPanel.transform.Find("Toggle_VIPInfo").GetComponent<UIToggle>();
        TaskUI.Toggle_VIPPrivilege = TaskUI.Go_VIPPanel.transform.Find("Toggle_VIPPrivilege").GetComponent<UIToggle>();
        TaskUI.Label_VIPPrivilege = TaskUI.Go_VIPPanel.transform.Find("Label_VIPPrivilege").GetComponent<UILabel>();


        // Go_Hongbao holds the red packet particle effect. It stays hidden until a code "45" tip.
        TaskUI.Btn_CloseActivityPanel = TaskUI.Go_Activity_Bulletin_Panel.transform.Find("Btn_CloseActivityPanel").gameObject;
        TaskUI.Go_Hongbao = TaskUI.Go_Activity_Bulletin_Panel.transform.Find("Go_Hongbao").gameObject;
        TaskUI.Go_Hongbao.SetActive(false);
        // Go_ActivityPanel is the grid that receives activity clones; Go_Activity_Info is the
        // template row they are copied from.
        TaskUI.Go_ActivityPanel = TaskUI.Go_Activity_Bulletin_Panel.transform.Find("ActivityPanel/Grid").gameObject;
        TaskUI.Go_Activity_Info = TaskUI.Go_Activity_Bulletin_Panel.transform.Find("Go_Activity_Info").gameObject;
        // The bulletin container and its template live under HallPanel, not under the activity
        // panel.
        TaskUI.Go_BulletinPanel = HallUI.Go_HallPanel.transform.Find("Bulletin Log/BulletinPanel/Table").gameObject;
        TaskUI.Go_Bulletin_Info = HallUI.Go_HallPanel.transform.Find("Bulletin Log/Go_Bulletin_Info").gameObject;

        // Hides every panel in PanelList, so the scene opens showing only the hall view.
        for (int i = 0; i < PanelList.Count; i++)
        {
            PanelList[i].SetActive(false);
        }
    }

    /*大厅中的按钮方法注册*/
    public void Hall_AddButtonEnvent()
    {
        #region

        // Each line assigns onClick with =, which replaces any earlier delegate on that object, so
        // running this again does not stack handlers.
        UIEventListener.Get(HallUI.Btn_Start).onClick = OnBtn_StartClick;
        UIEventListener.Get(HallUI.Btn_FeedBackHall).onClick = OnBtn_FeedBackHallClick;
        UIEventListener.Get(HallUI.Btn_Activity_Bulletin).onClick = OnBtn_Activity_BulletinClick;
        UIEventListener.Get(HallUI.Btn_Setting).onClick = OnBtn_SettingHallClick;
        UIEventListener.Get(HallUI.Btn_Binding).onClick = OnBtn_BindingClick;
        // Mirrors the optional lookup in HallScene_InitUI.
        if (HallUI.Btn_Club != null)
        {
            UIEventListener.Get(HallUI.Btn_Club).onClick = OnBtn_ClubClick;
        }

        /*=石头=*/
        UIEventListener.Get(HallUI.Btn_Stone).onClick = OnBtn_StoneClick;

        /*=五星宏辉=*/
        UIEventListener.Get(HallUI.Btn_Five).onClick = OnBtn_FiveClick;
       

        /*=会员=*/
        UIEventListener.Get(HallUI.Btn_VIPHall).onClick = OnBtn_VIPHallClick;

        /*=商城=*/
        UIEventListener.Get(HallUI.Btn_Mall).onClick = OnBtn_MallClick;


        /*=签到=*/
        UIEventListener.Get(HallUI.Btn_Signin).onClick = OnBtn_SigninClick;

        /*=骰子=*/
        UIEventListener.Get(HallUI.Btn_Dice).onClick = OnBtn_DiceClick;




        /*设置界面的按钮*/
        UIEventListener.Get(SettingUI.Toggle_Music.gameObject).onClick = OnToggle_MusicClick;
        UIEventListener.Get(SettingUI.Toggle_Sound.gameObject).onClick = OnToggle_SoundClick;
        UIEventListener.Get(SettingUI.Btn_CloseSetting.gameObject).onClick = OnBtn_CloseSettingClick;
        UIEventListener.Get(SettingUI.Btn_LogOut.gameObject).onClick = OnBtn_LogOutClick;


        /*提示面板的Sure按钮*/
        UIEventListener.Get(TipsUI.Btn_TipsSure).onClick = OnBtn_TipsSureClick;

        /*动态签到*/
        UIEventListener.Get(TaskUI.Btn_CloseSignIn).onClick = OnBtn_CloseSignInClick;
        // Receive only sends the request. The SIGNIN_RECEIVE reply shows the result and refreshes
        // the balance and sign-in data.
        UIEventListener.Get(TaskUI.Btn_ReceiveHall).onClick = OnBtn_ReceiveHallClick;

        /*vip*/
        UIEventListener.Get(TaskUI.Btn_CloseVIP).onClick = OnBtn_CloseVIPClick;
        UIEventListener.Get(TaskUI.Btn_BecomeVIP).onClick = OnBtn_BecomeVIPClick;
        UIEventListener.Get(TaskUI.Btn_RenewVIP).onClick = OnBtn_RenewVIPClick;
        UIEventListener.Get(TaskUI.Btn_NotToBeVIP).onClick = OnBtn_NotToBeVIPClick;

        // The month and year handlers only recompute the chosen plan. The quarter handler also
        // forces its own toggle on, which OnBtn_VIPHallClick relies on to preselect it.
        UIEventListener.Get(TaskUI.Btn_VIPMonth).onClick = OnBtn_VIPMonthClick;
        UIEventListener.Get(TaskUI.Btn_VIPQuarter).onClick = OnBtn_VIPQuarterClick;
        UIEventListener.Get(TaskUI.Btn_VIPYear).onClick = OnBtn_VIPYearClick;
        UIEventListener.Get(TaskUI.Toggle_VIPInfo.gameObject).onClick = OnToggle_VIPInfoClick;
        UIEventListener.Get(TaskUI.Toggle_VIPPrivilege.gameObject).onClick = OnToggle_VIPPrivilegeClick;

        UIEventListener.Get(TaskUI.Btn_CloseActivityPanel).onClick = OnBtn_CloseActivityPanelClick;
        #endregion
    }

    /*提示Tips面板的确认按钮*/
    void OnBtn_TipsSureClick(GameObject go)
    {
        /*支付成功的网络异常*/
        if (GlobalPanel.isPayError)
        {
            // isPayError takes priority over the tip code: after an iOS payment failure, the panel
            // just closes whatever str_errorCause holds.
            GlobalPanel.isPayError = false;
            TipsUI.TipsPanel.SetActive(false);
            return;
        }

        /*支付成功的网络异常*/
        if (hallClass.str_errorCause == "30" ||
            hallClass.str_errorCause == "31" ||
            hallClass.str_errorCause == "32" ||
            hallClass.str_errorCause == "33" ||
            hallClass.str_errorCause == "34")
        {
            // The payment results "30" to "34" and the non-VIP notice "14" only close the panel.
            TipsUI.TipsPanel.SetActive(false);
        }
        /*其他登录*/
        else if (hallClass.str_errorCause == "14")
        {
            TipsUI.TipsPanel.SetActive(false);
        }
        /*其他弹出提示*/
        else
        {
            //回到登录页面,并且清除编辑框信息
            GlobalClass.LoginClass.isclearEdit = true;

            // Every other code, such as the disconnect tips "2" and "3", returns to login. It
            // reports the hall level as failed, loads "1_Login" and destroys all UIMgr windows.
            PluginsSDK.FailLevel("2_Hall");
            Application.LoadLevel("1_Login");
            UIMgr.GetInstance().DestroyAllWindow();
        }
    }

    void OnBtn_SettingClick(GameObject go)
    {
        SettingUI.Go_SettingPanel.SetActive(true);
    }


    void OnBtn_SigninClick(GameObject go)
    {
        TaskUI.Go_SignInPanel.SetActive(true);
    }
    void OnBtn_Activity_BulletinClick(GameObject go)
    {
        // Dims the hall background to 20% grey while the activity panel is open;
        // OnBtn_CloseActivityPanelClick restores white.
        Go_Bg_Hall.GetComponent<UITexture>().color = new Color(0.2f,0.2f,0.2f);

        TaskUI.Go_Activity_Bulletin_Panel.SetActive(true);
        TaskUI.Go_ActivityPanel.SetActive(true);
    }

    void OnBtn_MallClick(GameObject go)
    {
        // Opens the props panel on the game-score tab by setting the toggle and then running its
        // handler, and fills in the nickname.
        PropsPanel.PropsUI.Go_PropsPanel.SetActive(true);
        PropsPanel.PropsUI.Toggle_GameScore.value = true;
        PropsPanel.OnToggle_GameScoreClick(gameObject);
        PropsPanel.PropsUI.Label_Props_NickName.text = GlobalClass.UserInfo.str_UserNickname;
    }

    void OnBtn_StartClick(GameObject go)
    {
        // Shows code "4" (loading) before sending BEGIN_BSFB. The reply sets ischange, which leads
        // to the scene load. If nothing arrives, ShowTip switches to "5" after 20 s and hides it 3
        // s later.
        hallClass.isshowTip = true;
        hallClass.str_errorCause = "4";
        hallClass.f_publicTime = 0;
        StartCoroutine("ShowTip");

        JsonEvent.SendJsonMsg(MsgID.BSFB.BEGIN_BSFB);
    }

    /*反馈*/
    void OnBtn_FeedBackHallClick(GameObject go)
    {
        /*清除现有UI*/
        UIMgr.GetInstance().DestroyAllWindow();

        // Destroys all UIMgr windows first, then opens Win_Bank directly on its deposit view. The
        // button is only visible when bShowBank is set.
        Win_Bank ui = (Win_Bank) UIMgr.GetInstance().StartWindow(new Intent(typeof (Win_Bank)));
        ui.ShowDepositPanel();

    }

    /*帮助*/
    void OnBtn_HelpHallClick(GameObject go)
    {
        // Opens help on the first page by running the intro toggle handler.
        HelpUI.Go_HelpPanel.SetActive(true);
        HelpUI.Toogle_Introduce.value = true;
        OnToogle_IntroduceClick(gameObject);
    }

    void OnBtn_BindingClick(GameObject _go)
    {
        // Shows the binding panel and calls its UpdateInfo.
        BindingPanel.bindingPanel.BindingUI.Go_BindingPanel.SetActive(true);
        BindingPanel.bindingPanel.UpdateInfo();
    }

    void OnBtn_ClubClick(GameObject _go)
    {
        // Only requests club data; the CLUBMSG reply is forwarded to ClubPanel.
        JsonEvent.SendJsonMsg(MsgID.CLUB.CLUBMSG);
    }

    void OnBtn_SettingHallClick(GameObject _go)
    {
        SettingUI.Go_SettingPanel.SetActive(true);
    }


    void OnBtn_StoneClick(GameObject go)
    {
        // Only sends the request. The BEGIN_STONE reply decides between loading the stone scene
        // and showing a tip.
        JsonEvent.SendJsonMsg(MsgID.STONE.BEGIN_STONE);
    }

    void OnBtn_FiveClick(GameObject _go)
    {
        // Only sends the request. The BEGIN_WXHH reply sets a tip code and, on "0", also sets
        // isloadFive.
        JsonEvent.SendJsonMsg(MsgID.WXHH.BEGIN_WXHH);
    }

    void OnBtn_DiceClick(GameObject go)
    {
        // Sends the user ID under key "id" as message 401. The reply is parsed as JSON in the
        // DiceGame case of OnExtensionResponse.
        JsonEvent.getInstance().SendJsonMsg("id", GlobalClass.UserInfo.str_UserID.ToString(), 401);
    }


    void OnBtn_VIPHallClick(GameObject _go)
    {
        // Preselects the quarter plan (index 1) and fills the three price labels from
        // str_VIPPrice[0] to [2]. GET_VIPINFO must therefore have delivered at least three plans,
        // in month, quarter, year order.
        TaskUI.Go_VIPPanel.SetActive(true);
        OnBtn_VIPQuarterClick(gameObject);
        TaskUI.Label_VIPMonth.text = "[FFFF00]" + GlobalClass.TaskClass.str_VIPPrice[0] + "[F4A460]" + GlobalClass.SDKType.strShowDiamond +"/月";
        TaskUI.Label_VIPQuarter.text = "[FFFF00]" + GlobalClass.TaskClass.str_VIPPrice[1] + "[F4A460]" + GlobalClass.SDKType.strShowDiamond +"/季";
        TaskUI.Label_VIPYear.text = "[FFFF00]" + GlobalClass.TaskClass.str_VIPPrice[2] + "[F4A460]" + GlobalClass.SDKType.strShowDiamond +"/年";
        OnToggle_VIPInfoClick(gameObject);
    }

    #region 帮助的按钮

    /*帮助的翻页*/
    void OnToogle_IntroduceClick(GameObject go)
    {
        // The page number lives in the label text and is parsed back each time. Page n shows
        // Go_Bg_Help[n−1] and hides the others.
        HelpUI.Label_CurrentPage.text = "1";
        for (int i = 0; i < HelpUI.Go_Bg_Help.Length; i++)
        {
            if (i == (int.Parse(HelpUI.Label_CurrentPage.text) - 1))
            {
                HelpUI.Go_Bg_Help[i].SetActive(true);
            }
            else
            {
                HelpUI.Go_Bg_Help[i].SetActive(false);
            }
        }
        ButtonColorControl();
    }

    /*帮助的翻页*/
    void OnToggle_ExplainClick(GameObject go)
    {
        // Does the same as the intro toggle, but for page 2.
        HelpUI.Label_CurrentPage.text = "2";
        for (int i = 0; i < HelpUI.Go_Bg_Help.Length; i++)
        {
            if (i == (int.Parse(HelpUI.Label_CurrentPage.text) - 1))
            {
                HelpUI.Go_Bg_Help[i].SetActive(true);
            }
            else
            {
                HelpUI.Go_Bg_Help[i].SetActive(false);
            }
        }
        ButtonColorControl();
    }

    void OnBtn_CloseHelpClick(GameObject go)
    {
        HelpUI.Go_HelpPanel.SetActive(false);
    }


    /*帮助的翻页*/
    void OnBtn_PageDownClick(GameObject go)
    {
        // Increments only while the page is at most 4, so the highest page this reaches is 5.
        if (int.Parse(HelpUI.Label_CurrentPage.text) <= 4)
        {
            HelpUI.Label_CurrentPage.text = (int.Parse(HelpUI.Label_CurrentPage.text) + 1).ToString();
        }

        for (int i = 0; i < HelpUI.Go_Bg_Help.Length; i++)
        {
            if (i == (int.Parse(HelpUI.Label_CurrentPage.text) - 1))
            {
                HelpUI.Go_Bg_Help[i].SetActive(true);
            }
            else
            {
                HelpUI.Go_Bg_Help[i].SetActive(false);
            }
        }

        ButtonColorControl();
    }

    /*帮助的翻页*/
    void OnBtn_PageUpClick(GameObject go)
    {
        // Decrements only from page 2 or above, so page 1 is the lowest.
        if (int.Parse(HelpUI.Label_CurrentPage.text) >= 2)
        {
            HelpUI.Label_CurrentPage.text = (int.Parse(HelpUI.Label_CurrentPage.text) - 1).ToString();
        }

        for (int i = 0; i < HelpUI.Go_Bg_Help.Length; i++)
        {
            if (i == (int.Parse(HelpUI.Label_CurrentPage.text) - 1))
            {
                HelpUI.Go_Bg_Help[i].SetActive(true);
            }
            else
            {
                HelpUI.Go_Bg_Help[i].SetActive(false);
            }
        }

        ButtonColorControl();
    }

    /*控制页面按钮颜色*/
    void ButtonColorControl()
    {
        // Page up is disabled on page 1, and page down when the current page equals Label_Pages.
        // Both labels must hold integers.
        if (int.Parse(HelpUI.Label_CurrentPage.text) == 1)
        {
            HelpUI.Btn_PageUp.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            HelpUI.Btn_PageUp.GetComponent<UIButton>().isEnabled = true;
        }
        if (int.Parse(HelpUI.Label_CurrentPage.text) == int.Parse(HelpUI.Label_Pages.text))
        {
            HelpUI.Btn_PageDown.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            HelpUI.Btn_PageDown.GetComponent<UIButton>().isEnabled = true;
        }
    }

    #endregion

    #region 动态签到按钮
    void OnBtn_CloseSignInClick(GameObject _go)
    {
        TaskUI.Go_SignInPanel.SetActive(false);
    }

    void OnBtn_ReceiveHallClick(GameObject _go)
    {
        /*领取签到*/
         JsonEvent.SendJsonMsg(MsgID.HALL.SIGNIN_RECEIVE);
    }
    #endregion
    #region VIP界面

    void OnToggle_VIPInfoClick(GameObject _go)
    {
        // Info tab: status "1" shows the days left and the renew button; status "0" shows the join
        // offer and the join button. Any other status leaves the text and both buttons as they
        // were. The plan buttons and labels are shown again because the privilege tab hides them.
        TaskUI.Toggle_VIPInfo.value = true;
        TaskUI.Label_VIPPrivilege.gameObject.SetActive(false);
        TaskUI.Label_VIPTimes.gameObject.SetActive(true);
        if (GlobalClass.TaskClass.str_VIPStatus == "1")
        {
            // [F4A460] and [FFFF00] are NGUI colour tags, and "\n\r" breaks the line.
            TaskUI.Label_VIPTimes.text = "[F4A460]尊敬的VIP用户：  [FFFF00]" + GlobalClass.UserInfo.str_UserNickname + "[F4A460]，\n\r您的VIP还剩[FFFF00]" + GlobalClass.TaskClass.str_VIPDays + "[F4A460]天到期，\n\r您可以在此基础上累加天数!";
            TaskUI.Btn_RenewVIP.SetActive(true);
            TaskUI.Btn_BecomeVIP.SetActive(false);
        }
        else if (GlobalClass.TaskClass.str_VIPStatus == "0")
        {
            TaskUI.Label_VIPTimes.text = "[F4A460]马上成为VIP会员，获得\n\r每日签到特权，免费领取超值礼包!";
            TaskUI.Btn_RenewVIP.SetActive(false);
            TaskUI.Btn_BecomeVIP.SetActive(true);
        }
        TaskUI.Label_VIPMonth.gameObject.SetActive(true);
        TaskUI.Label_VIPQuarter.gameObject.SetActive(true);
        TaskUI.Label_VIPYear.gameObject.SetActive(true);
        TaskUI.Btn_VIPMonth.gameObject.SetActive(true);
        TaskUI.Btn_VIPQuarter.gameObject.SetActive(true);
        TaskUI.Btn_VIPYear.gameObject.SetActive(true);
        TaskUI.Btn_NotToBeVIP.gameObject.SetActive(true);

    }

    void OnToggle_VIPPrivilegeClick(GameObject _go)
    {
        // The privilege tab hides every plan control and both join buttons, leaving only the
        // privilege text.
        TaskUI.Label_VIPPrivilege.gameObject.SetActive(true);
        TaskUI.Label_VIPTimes.gameObject.SetActive(false);
        TaskUI.Btn_RenewVIP.SetActive(false);
        TaskUI.Btn_BecomeVIP.SetActive(false);
        TaskUI.Label_VIPMonth.gameObject.SetActive(false);
        TaskUI.Label_VIPQuarter.gameObject.SetActive(false);
        TaskUI.Label_VIPYear.gameObject.SetActive(false);
        TaskUI.Btn_NotToBeVIP.gameObject.SetActive(false);
        TaskUI.Btn_VIPMonth.gameObject.SetActive(false);
        TaskUI.Btn_VIPQuarter.gameObject.SetActive(false);
        TaskUI.Btn_VIPYear.gameObject.SetActive(false);
    }

    void OnBtn_CloseVIPClick(GameObject _go)
    {
        TaskUI.Go_VIPPanel.SetActive(false);
    }

    void OnBtn_VIPMonthClick(GameObject _go)
    {
        VIPChonce();
    }

    void OnBtn_VIPQuarterClick(GameObject _go)
    {
        // Forcing the quarter toggle on first makes VIPChonce pick index 1, even when called from
        // OnBtn_VIPHallClick without a click.
        TaskUI.Btn_VIPQuarter.GetComponent<UIToggle>().value = true;
        VIPChonce();
    }

    void OnBtn_VIPYearClick(GameObject _go)
    {
        VIPChonce();
    }

    void VIPChonce()
    {
        // Checks the toggles in month, quarter, year order and takes the first one that is on:
        // month uses index 0, quarter 1 and year 2. That plan's ID and price are copied into
        // str_VIPID and str_VIP_Price. If no toggle is on, both keep their old values.
        int count = GlobalClass.TaskClass.str_VIPID_Group.Length;
        int index = 0;
        if (TaskUI.Btn_VIPMonth.GetComponent<UIToggle>().value)
        {
            GlobalClass.TaskClass.str_VIPID = GlobalClass.TaskClass.str_VIPID_Group[index];
            GlobalClass.TaskClass.str_VIP_Price = GlobalClass.TaskClass.str_VIPPrice[index];
        }
        else if (TaskUI.Btn_VIPQuarter.GetComponent<UIToggle>().value)
        {
            GlobalClass.TaskClass.str_VIPID = GlobalClass.TaskClass.str_VIPID_Group[index + 1];
            GlobalClass.TaskClass.str_VIP_Price = GlobalClass.TaskClass.str_VIPPrice[index + 1];
        }
        else if (TaskUI.Btn_VIPYear.GetComponent<UIToggle>().value)
        {
            GlobalClass.TaskClass.str_VIPID = GlobalClass.TaskClass.str_VIPID_Group[index + 2];
            GlobalClass.TaskClass.str_VIP_Price = GlobalClass.TaskClass.str_VIPPrice[index + 2];
        }
    }

    void OnBtn_NotToBeVIPClick(GameObject _go)
    {
        // Declining simply closes the panel.
        OnBtn_CloseVIPClick(gameObject);
    }

    void OnBtn_BecomeVIPClick(GameObject _go)
    {
        // Sets isBuyVip before opening PayChoicePanel. Renewing goes through this same method.
        GlobalClass.GameClass.isBuyVip = true;
        PayChoicePanel.PayChoiceUI.PayChoicePanel.SetActive(true);
    }

    void OnBtn_RenewVIPClick(GameObject _go)
    {
        OnBtn_BecomeVIPClick(gameObject);
    }
    #endregion

    /*关闭活动界面*/
    void OnBtn_CloseActivityPanelClick(GameObject _go)
    {
        // Restores the background to full white.
        Go_Bg_Hall.GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
        
        TaskUI.Go_Activity_Bulletin_Panel.SetActive(false);
    }

    /*公告的内容*/
    void ShowBulletinInfoText(string bulletinID)
    {

        // Runs only once some bulletin text exists. bulletinID must then be a key in both
        // dictionaries, or the indexer throws KeyNotFoundException.
        if (LabelBulletinDictionary.Count > 0)
        {
            string str = LabelBulletinDictionary[bulletinID];
            // Every "#" in the stored text becomes a line break before the text goes into the
            // description label beside the bulletin's button.
            GoBulletinDictionary[bulletinID].transform.parent.Find("Tween/Label_Description").GetComponent<UILabel>().text = str.Replace("#","\n\r");
        }
    }


    #region  设置界面


    /*判断音乐和声效的开关状态*/
    void isPlay_Music_Sound()
    {
        // Reads the saved audio state from MusicSwitch and mirrors it into the two toggles, so the
        // settings panel opens showing what is actually playing.
        if (MusicSwitch.GetPlayMusic())
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.BG);
            SettingUI.Toggle_Music.value = true;
        }
        else
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.None);
            SettingUI.Toggle_Music.value = false;
        }
        MusicSwitch.soundSwitch(MusicSwitch.GetPlaySound());
        SettingUI.Toggle_Sound.value = MusicSwitch.GetPlaySound();
    }

    /*背景音乐的开关*/
    void OnToggle_MusicClick(GameObject _go)
    {
        // Music on plays the BG track; music off switches to None.
        if (SettingUI.Toggle_Music.value)
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.BG);
        }
        else if (!SettingUI.Toggle_Music.value)
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.None);
        }
    }

    /*声效的开关*/
    void OnToggle_SoundClick(GameObject _go)
    {
        // Sound effects follow the toggle value directly.
        MusicSwitch.soundSwitch(SettingUI.Toggle_Sound.value);
    }

    void OnBtn_LogOutClick(GameObject _go)
    {
        // Resets the login counter before any logout path runs.
        GlobalClass.iLoginNum = 0;
        Debug.Log("LogOutType=="+GlobalClass.GameInfoForConfig.LogOutType);
        // A positive LogOutType hands logout to the plugin event, and only type 2 also runs
        // LogoutGame here. Zero or below uses the SDK logout, then the account switch, and calls
        // LogoutGame only when both return false.
        if (GlobalClass.GameInfoForConfig.LogOutType > 0)
        {
            PluginsSDK.ExecutePluginsEvent(PluginsSDK.PluginsEvent.GAME_LOGOUT, GlobalClass.GameInfoForConfig.LogOutType.ToString());
            if (GlobalClass.GameInfoForConfig.LogOutType == 0x02)
            {
                LogoutGame();
            }
        }
        else
        {
            if (!MyAnySDK.AnySDK_logout())
            {
                Debug.Log("无法登出");
                if (!MyAnySDK.AnySDK_accountSwitch())
                {
                    Debug.Log("无法同时无法切换");
                    LogoutGame();
                }

            }


        }


    }

    public void LogoutGame()
    {
        // LoadLevel does not stop this method, so the quit message, the socket close and the flag
        // writes below still run.
        Application.LoadLevel("1_Login");
        JsonEvent.SendJsonMsg(MsgID.USER.QUIT);
        PySocket.CloseSocket(0);
        // Sets isclearEdit, as the Sure path back to login does, before BankCode is cleared.
        GlobalClass.LoginClass.isclearEdit = true;

        /*清空Bankcode*/
        GlobalClass.Bank.BankCode = null;
    }

    /*关闭设置界面*/
    void OnBtn_CloseSettingClick(GameObject go)
    {
        /*保存设置*/
        PlayerPrefs.SetString("Toggle_Music", SettingUI.Toggle_Music.value.ToString());
        // bool.ToString stores "True" or "False". Settings are only saved when the panel is closed
        // with this button.
        PlayerPrefs.SetString("Toggle_Sound", SettingUI.Toggle_Sound.value.ToString());

        SettingUI.Go_SettingPanel.SetActive(false);
    }

    /*生成活动*/
    void CreatActivity()
    {
        // Creates one clone of the template row per activity from GET_ACTIVITY_LIST, with its
        // button component carrying the ID and claim flags. Each clone starts 2 units lower per
        // index in world space and is then parented to the grid.
        int count = GlobalClass.TaskClass.str_ActivityInfo_Group.Length;
        for (int i = 0; i < count; i++)
        {
            /*克隆UI面板控制面板加载*/
            GameObject Go_Activity_InfoClone = (GameObject)Instantiate(TaskUI.Go_Activity_Info.gameObject, new Vector3(TaskUI.Go_Activity_Info.transform.localPosition.x, TaskUI.Go_Activity_Info.transform.localPosition.y - 2 * i, 0), Quaternion.identity);
            // Setting parent keeps the world position and can change the scale, hence the scale
            // reset to one on the next line.
            Go_Activity_InfoClone.transform.parent = TaskUI.Go_ActivityPanel.transform;
            Go_Activity_InfoClone.transform.localScale = Vector3.one;
            Btn_Activity_Bulletin _Btn_Activity_Bulletin = Go_Activity_InfoClone.transform.Find("Btn_ReceiveActivity").GetComponent<Btn_Activity_Bulletin>();
            _Btn_Activity_Bulletin.str_Activity_ID = GlobalClass.TaskClass.str_Activity_ID[i];
            Go_Activity_InfoClone.transform.Find("Label_ActivityTime").GetComponent<UILabel>().text = "活动时间:[EEC591]" + GlobalClass.TaskClass.str_Activity_StartTime[i] + "[-]到[EEC591]" + GlobalClass.TaskClass.str_Activity_EndTime[i] + "[-]";
            Go_Activity_InfoClone.transform.Find("Label_ActivityInfo").GetComponent<UILabel>().text = GlobalClass.TaskClass.str_Activity_Info[i];
            _Btn_Activity_Bulletin.str_Activity_isTopID = GlobalClass.TaskClass.str_Activity_isTop[i];
            _Btn_Activity_Bulletin.str_Activity_isReceiveID = GlobalClass.TaskClass.str_Activity_isReceive[i];
            _Btn_Activity_Bulletin.str_Activity_HasReceiveID = GlobalClass.TaskClass.str_Activity_HasReceive[i];
            // For a repeated activity ID, the dictionary keeps the first row; the later clone is
            // still created and shown.
            if (!GoActivityDictionary.ContainsKey(GlobalClass.TaskClass.str_Activity_ID[i]))
            {
                GoActivityDictionary.Add(GlobalClass.TaskClass.str_Activity_ID[i], Go_Activity_InfoClone);
            }

            // Claimed activities ("1") show the bare title. Others append progress: Progress "40"
            // adds (当前进度40%) with the number in red.
            if (GlobalClass.TaskClass.str_Activity_HasReceive[i] == "1")
            {
                Go_Activity_InfoClone.transform.Find("Label_ActivityTitle").GetComponent<UILabel>().text = GlobalClass.TaskClass.str_Activity_Title[i];
            }
            else
            {
                Go_Activity_InfoClone.transform.Find("Label_ActivityTitle").GetComponent<UILabel>().text = GlobalClass.TaskClass.str_Activity_Title[i] + "(当前进度[FF3030]" + GlobalClass.TaskClass.str_Activity_Progress[i] + "%[-])";
            }
            // The icon sprite name is "Task_GG_icon0" plus the icon ID, so ID "3" gives
            // Task_GG_icon03.
            Go_Activity_InfoClone.transform.Find("Sprite_ActivityIcon").GetComponent<UISprite>().spriteName = "Task_GG_icon0" + GlobalClass.TaskClass.str_Activity_IconID[i];

        }
        // Enables the container's UIGrid after all rows have been added.
        TaskUI.Go_ActivityPanel.GetComponent<UIGrid>().enabled = true;
    }

    /*生成公告*/
    void CreatBulletin()
    {
        // Creates one clone per bulletin from GET_BULLETIN_LIST; its button records the bulletin
        // ID and its list index as int_ToggleID. Dictionary.Add throws on an ID already present,
        // and Start clears the dictionary on each scene load.
        int count = GlobalClass.TaskClass.str_BulletinInfo_Group.Length;
        for (int i = 0; i < count; i++)
        {
            GameObject Go_Bulletin_InfoClone = (GameObject)Instantiate(TaskUI.Go_Bulletin_Info.gameObject, TaskUI.Go_Bulletin_Info.transform.localPosition, Quaternion.identity);
            Btn_Activity_Bulletin _Btn_Activity_Bulletin = Go_Bulletin_InfoClone.transform.Find("Button").GetComponent<Btn_Activity_Bulletin>();
            _Btn_Activity_Bulletin.str_Bulletin_ID = GlobalClass.TaskClass.str_Bulletin_ID[i];
            _Btn_Activity_Bulletin.int_ToggleID = i;
            GoBulletinDictionary.Add(GlobalClass.TaskClass.str_Bulletin_ID[i], _Btn_Activity_Bulletin.gameObject);
            UILabel GoLabel_Title = Go_Bulletin_InfoClone.transform.Find("Label_Title").GetComponent<UILabel>();
            GoLabel_Title.text = GlobalClass.TaskClass.str_Bulletin_Title[i];
            // Each clone is parented after setup, then its scale and local position are set to one
            // and zero.
            Go_Bulletin_InfoClone.transform.parent = TaskUI.Go_BulletinPanel.transform;
            Go_Bulletin_InfoClone.transform.localScale = Vector3.one;
            Go_Bulletin_InfoClone.transform.localPosition = Vector3.zero;

        }
        // The container is shown once it has been populated.
        TaskUI.Go_BulletinPanel.SetActive(true);
    }


    #endregion

    /*=测试游戏连接情况=*/
    public void TestConnection()
    {

        // Shows disconnect tip "3", which raises the panel depth and shows Sure; pressing Sure
        // then returns to login.
        hallClass.isshowTip = true;
        hallClass.str_errorCause = "3";
        hallClass.f_publicTime = 0;
        StartCoroutine("ShowTip");
    }

    void OnAdminMessage(string message)
    {
        Debug.Log("adminMessage:" + message);
        // Empty messages and "player invaild" are ignored; anything else shows as tip "7" for 6 s.
        // ShowTip is stopped first so the timing restarts from a single run.
        if (message != string.Empty && message != "player invaild")
        {
            hallClass.str_adminMessage = message;
            hallClass.str_errorCause = "7";
            hallClass.isshowTip = true;
            hallClass.f_publicTime = 0;
            StopCoroutine("ShowTip");
            StartCoroutine("ShowTip");
        }
    }

    /*支付显示错误*/
    public void ShowPayError(string str)
    {
        TipsUI.TipsPanel.SetActive(true);
        TipsUI.Btn_TipsSure.SetActive(false);
        TipsUI.Label_Tips.text = str;
        // Pay errors close on their own 3 s after the last one, because the Sure button is hidden.
        StopCoroutine("CloseTips");
        StartCoroutine("CloseTips");
    }
    /*关闭显示支付错误板子*/
    IEnumerator CloseTips()
    {
        // Hides the tips panel 3 s later, even if another tip has replaced the text in the
        // meantime.
        yield return new WaitForSeconds(3f);
        TipsUI.TipsPanel.SetActive(false);

    }

    /*大厅显示提示板子*/
    IEnumerator ShowTip()
    {
        // Each pass waits one frame. While isshowTip holds, it writes the tip text on the pass
        // where f_publicTime is 0, adds the frame time, checks the timeout for the current code
        // and starts the next pass. Once a branch clears isshowTip, the next pass ends without
        // doing anything.
        yield return null;

        //====显示消息提示窗口
        if (hallClass.isshowTip)
        {
            // Text and Sure button are only set when the timer is 0. Resetting f_publicTime to 0,
            // as the code "4" timeout does, makes the next pass redraw with the new code.
            if (hallClass.f_publicTime == 0)
            {
                TipsUI.TipsPanel.SetActive(true);
                // Sure starts hidden. Only the cases that turn it on (2, 3, 14, 17 and 30 to 34)
                // leave a button to press.
                TipsUI.Btn_TipsSure.SetActive(false);


                /*错误的内容*/
                string str=null;
                // Unknown codes show the code itself as the text. "37", "44" and "510" share a
                // generic message; "510" comes from a VISITOR_TO_PLAYER result "10" prefixed with
                // "5".
                switch (hallClass.str_errorCause)
                {
                    case "1":
                        str = "您余额不足，请充值";
                        break;
                    case "2":
                    case "3":
                        str = "您已断线，请重新登录";
                        /*修改Tips图层*/
                        TipsUI.TipsPanel.GetComponent<UIPanel>().depth = UIMgr.GetInstance().UpDateCurrentLayerNum();

                        TipsUI.Btn_TipsSure.SetActive(true);
                        break;
                    case "4":
                        str = "正在加载中…";
                        break;
                    case "5":
                        str = "加载失败，请重新进入!";
                        break;
                    case "7":
                        str = hallClass.str_adminMessage;
                        break;
                    case "12":
                        str = "请前往连环夺宝放弃点数,\r\n清除游戏进度后再来进入!";
                        break;
                    case "13":
                        str = "签到成功!\r\n您已获得奖励!";
                        break;
                    case "14":
                        str = "您不是VIP，无法领取每日奖励!";
                        TipsUI.Btn_TipsSure.SetActive(true);
                        break;
                    case "15":
                        // Takes element 0 of the LEVEL_LIMITS list as the level required for the
                        // stone game; [000000] and [-] colour the number.
                        str = "您的等级需达到  [000000]" + (GlobalClass.HallClass.str_Hall_IntLevel[0])+"级[-]  才能进入石头剪刀布！";
                        break;
                    case "16":
                        str = "五星宏辉正在维护中...\n\r无法进入！";
                        break;
                    case "17":
                        str = "消息异常，请重新登录!";
                        TipsUI.Btn_TipsSure.SetActive(true);
                        break;
                    case "23":
                        str = "购买成功！";
                        break;
                    case "24":
                        str = "购买失败！";
                        break;
                    case "25":
                        str = "点数不足！";
                        break;
                    case "30":
                        str = "订单支付成功！\r\n稍后到账！";
                        TipsUI.Btn_TipsSure.SetActive(true);
                        break;
                    case "31":
                        str = "正在处理中..";
                        TipsUI.Btn_TipsSure.SetActive(true);
                        break;
                    case "32":
                        str = "订单支付失败！";
                        TipsUI.Btn_TipsSure.SetActive(true);
                        break;
                    case "33":
                        TipsUI.Btn_TipsSure.SetActive(true);
                        str = "用户中途取消！";
                        break;
                    case "34":
                        TipsUI.Btn_TipsSure.SetActive(true);
                        str = "网络连接出错！";
                        break;
                    case "35":
                        str = "请勿重复提交订单！";
                        break;
                    case "36":
                        str = "手气道具暂时停止开放...";
                        break;
                    case "40":
                        str = "领取成功！";
                        break;
                    case "41":
                        str = "活动已过期！";
                        break;
                    case "42":
                        str = "已领取过奖励！";
                        break;
                    case "43":
                        str = "条件不符！";
                        break;
                    case "45":
                        // Shows the red packet amount from ACTIVITY_AWARD, reveals the packet
                        // effect and turns its particle emission on. Emission stops when this tip
                        // expires.
                        str = "您成功抢得" + str_177ActivityRedPacket + "点数的红包！";
                        TaskUI.Go_Hongbao.SetActive(true);
                        TaskUI.Go_Hongbao.transform.GetComponent<ParticleEmitter>().emit = true;

                        break;
                    case "46":
                        str = "红包已被抢空！";
                        break;
                    case "50":
                        str = "修改成功！\r\n请重新登录...";
                        break;
                    case "51":
                        str = "修改失败";
                        break;
                    case "52":
                        str = "账号已存在";
                        break;
                    case "53":
                        str = "昵称已存在";
                        break;
                    case "54":
                        str = "用户名长度不符合要求";
                        break;
                    case "55":
                        str = "密码长度不符合要求";
                        break;
                    case "56":
                        str = "昵称长度不符合要求";
                        break;
                    case "57":
                        str = "账号/密码/昵称不能为空";
                        break;
                    case "58":
                        str = "此账号不是游客账号！";
                        break;
                    case "59":
                        str = "账号/密码/昵称带有特殊符号！";
                        break;
                    case "37":
                    case "44":
                    case "510":
                        str = "未知错误！";
                        break;
                    default:
                        str = hallClass.str_errorCause;
                        break;

                }

                TipsUI.Label_Tips.text = str;


            }

            // Adds the real frame time, so the thresholds below are seconds since the text was
            // written.
            hallClass.f_publicTime += Time.deltaTime;

            // Codes "1" to "3" stop timing after 3 s but leave the panel as it is. For "2" and
            // "3", the Sure button is the way out.
            if (hallClass.str_errorCause == "1" ||
                hallClass.str_errorCause == "2" ||
                hallClass.str_errorCause == "3")
            {
                if (hallClass.f_publicTime > 3f)
                {
                    hallClass.isshowTip = false;
                    hallClass.f_publicTime = 0;
                    StopCoroutine("ShowTip");
                }
            }
            else if (hallClass.str_errorCause == "4")
            {
                // Loading tip "4" becomes "5" after 20 s without a scene change. The timer reset
                // makes the next pass show the failure text, which hides 3 s later.
                if (hallClass.f_publicTime > 20)
                {
                    hallClass.str_errorCause = "5";

                    hallClass.f_publicTime = 0;
                }
            }
            else if (hallClass.str_errorCause == "5")
            {
                if (hallClass.f_publicTime > 3)
                {
                    TipsUI.TipsPanel.SetActive(false);
                    hallClass.isshowTip = false;
                    hallClass.f_publicTime = 0;
                    StopCoroutine("ShowTip");
                }
            }
            else if (hallClass.str_errorCause == "7")
            {
                // Admin messages stay up for 6 s.
                if (hallClass.f_publicTime > 6)
                {
                    TipsUI.TipsPanel.SetActive(false);
                    hallClass.isshowTip = false;
                    hallClass.f_publicTime = 0;
                    StopCoroutine("ShowTip");
                }
            }
            else if (hallClass.str_errorCause == "12" ||
                     hallClass.str_errorCause == "37" ||
                     hallClass.str_errorCause == "15" ||
                     hallClass.str_errorCause == "16")
            {
                // "12", "37", "15" and "16" hide after 2 s.
                if (hallClass.f_publicTime > 2)
                {
                    TipsUI.TipsPanel.SetActive(false);
                    hallClass.isshowTip = false;
                    hallClass.f_publicTime = 0;
                    StopCoroutine("ShowTip");
                }
            }
            else if (hallClass.str_errorCause == "13" ||
                     hallClass.str_errorCause == "23" ||
                     hallClass.str_errorCause == "24" ||
                     hallClass.str_errorCause == "25" ||
                     hallClass.str_errorCause == "36" ||
                     hallClass.str_errorCause == "40" ||
                     hallClass.str_errorCause == "41" ||
                     hallClass.str_errorCause == "42" ||
                     hallClass.str_errorCause == "43" ||
                     hallClass.str_errorCause == "44" ||
                     hallClass.str_errorCause == "45" ||
                     hallClass.str_errorCause == "46" ||
                     hallClass.str_errorCause == "50" ||
                     hallClass.str_errorCause == "51" ||
                     hallClass.str_errorCause == "52" ||
                     hallClass.str_errorCause == "53" ||
                     hallClass.str_errorCause == "54" ||
                     hallClass.str_errorCause == "55" ||
                     hallClass.str_errorCause == "56" ||
                     hallClass.str_errorCause == "57" ||
                     hallClass.str_errorCause == "58")
            {
                // This shared 2 s group also runs follow-ups on expiry. "40" and "45" disable that
                // activity's receive button with the claimed sprite, and "45" also stops the
                // particles. "23" calls PluginsSDK.Buy for prop index "1" or "2" with the stored
                // account index and price.
                if (hallClass.f_publicTime > 2f)
                {
                    TipsUI.TipsPanel.SetActive(false);
                    hallClass.isshowTip = false;
                    hallClass.f_publicTime = 0;
                    if (hallClass.str_errorCause == "40" || hallClass.str_errorCause == "45")
                    {
                        if (GoActivityDictionary.ContainsKey(str_177ActivityID))
                        {
                            GameObject go = GoActivityDictionary[str_177ActivityID];
                            go.transform.Find("Btn_ReceiveActivity").GetComponent<UIButton>().disabledSprite = "Task_ylq_04";
                            go.transform.Find("Btn_ReceiveActivity").GetComponent<UIButton>().isEnabled = false;

                        }
                        if (hallClass.str_errorCause == "45")
                        {
                            TaskUI.Go_Hongbao.transform.GetComponent<ParticleEmitter>().emit = false;
                        }
                    }
                    else if (hallClass.str_errorCause == "23" ||
                             hallClass.str_errorCause == "24" ||
                             hallClass.str_errorCause == "25")
                    {
                        if (hallClass.str_errorCause == "23")
                        {
                            if (GlobalClass.GameClass.str_PropsIDindex == "1")
                            {
                                PluginsSDK.Buy("1",GlobalClass.GameClass.int_Accountindex,GlobalClass.GameClass.double_PropsPrices);
                            }
                            else if (GlobalClass.GameClass.str_PropsIDindex == "2")
                            {
                                PluginsSDK.Buy("2", GlobalClass.GameClass.int_Accountindex, GlobalClass.GameClass.double_PropsPrices);
                            }
                        }
                    }
                }
            }
            else if (hallClass.str_errorCause == "14")
            {
                // "14" stops timing on its first pass and keeps the panel up with its Sure button.
                hallClass.isshowTip = false;
                hallClass.f_publicTime = 0;
                StopCoroutine("ShowTip");
            }
            else if (hallClass.str_errorCause == "30" ||
                     hallClass.str_errorCause == "31" ||
                     hallClass.str_errorCause == "32" ||
                     hallClass.str_errorCause == "33" ||
                     hallClass.str_errorCause == "34")
            {
                // The payment codes also stop at once. Only "30" asks the server again for the
                // balance and VIP state.
                hallClass.isshowTip = false;
                hallClass.f_publicTime = 0;
                StopCoroutine("ShowTip");

                //请求刷新余额
                if (hallClass.str_errorCause == "30")
                {
                    JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
                    JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);
                }
            }
            else if (hallClass.str_errorCause == "35")
            {
                if (hallClass.f_publicTime > 3f)
                {
                    TipsUI.TipsPanel.SetActive(false);
                    hallClass.isshowTip = false;
                    hallClass.f_publicTime = 0;
                    StopCoroutine("ShowTip");
                }
            }
            else
            {
                // Codes without a branch of their own, such as "59", hide after 3 s.
                if (hallClass.f_publicTime > 3)
                {
                    TipsUI.TipsPanel.SetActive(false);
                    hallClass.isshowTip = false;
                    hallClass.f_publicTime = 0;
                    StopCoroutine("ShowTip");
                }
            }


            // The next pass is scheduled every time. After one of the stops above, the new run
            // finds isshowTip false and ends.
            StartCoroutine("ShowTip");
        }
    }

    /*OnExtensionResponse*/
    public void OnExtensionResponse(MessageStruct dataObj)
    {
        // Entry point for server replies: the payload is turned into text, split on '%' with empty
        // parts dropped, and MainID picks the case. Fields are read by fixed index from 2 upwards.
        // Most cases store values in GlobalClass and raise flags for Update rather than touching
        // the UI. A reply with fewer fields than a case reads makes the indexer throw.
        string gbk = ComClass.ByteToString(dataObj.Data);

        // Empty parts are removed, so an empty field shifts every later index down by one.
        string[] Sstr = gbk.Split(new[] { '%' }, System.StringSplitOptions.RemoveEmptyEntries);

        switch (dataObj.MainID)
        {
            /*开始游戏*/
            case MsgID.BSFB.BEGIN_BSFB:

                // Fields 2 to 7 are: last total, today's score, level, three comma-separated brick
                // values, slot score and the saved flag. For example, "1.5,2,0.5" fills
                // f_brickArray in that order.
                GlobalClass.UserInfo.str_Game_lastTotalScore = Sstr[2];
                GlobalClass.UserInfo.str_Game_lastTodayScore = Sstr[3];

                GlobalClass.GameClass.int_level = int.Parse(Sstr[4]);
                string[] brickArray = Sstr[5].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                GlobalClass.GameClass.f_brickArray = new float[3];
                GlobalClass.GameClass.f_brickArray[0] = float.Parse(brickArray[0]);
                GlobalClass.GameClass.f_brickArray[1] = float.Parse(brickArray[1]);
                GlobalClass.GameClass.f_brickArray[2] = float.Parse(brickArray[2]);

                GlobalClass.UserInfo.str_Game_lastSlotScore = Sstr[6];

                //改变进入方式
                if (Sstr[7] == "0")
                {
                    // Field 7 "0" clears isSaved; any other value sets it.
                    gameClass.isSaved = false;
                }
                else
                {
                    gameClass.isSaved = true;
                }

                // ischange with plane 1 makes Update load "3_BSFB" on its next frame.
                hallClass.ischange = true;
                hallClass.int_planeID = 1;
              
                break;

            /*恢复游戏*/
            case 101:
                // Resume reply: field 2 selects the game. "0" reads the same values as BEGIN_BSFB
                // shifted by two (fields 4 to 8) and goes to plane 1. "1" reads the dragon options
                // from field 3 and the scores from fields 4, 5 and 8, then goes to plane 2. Other
                // values change nothing.
                Debug.Log("game resume!!!");
                Debug.Log("Hall___继续游戏");
                //playType
                if (Sstr[2] == "0")
                {
                    GlobalClass.UserInfo.str_Game_lastTotalScore = Sstr[4];
                    GlobalClass.UserInfo.str_Game_lastTodayScore = Sstr[5];

                    GlobalClass.GameClass.int_level = int.Parse(Sstr[6]);
                    string[] brickArray1 = Sstr[7].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.GameClass.f_brickArray = new float[3];
                    GlobalClass.GameClass.f_brickArray[0] = float.Parse(brickArray1[0]);
                    GlobalClass.GameClass.f_brickArray[1] = float.Parse(brickArray1[1]);
                    GlobalClass.GameClass.f_brickArray[2] = float.Parse(brickArray1[2]);

                    GlobalClass.UserInfo.str_Game_lastSlotScore = Sstr[8];
                    hallClass.ischange = true;
                    hallClass.int_planeID = 1;
                }
                else if (Sstr[2] == "1")
                {
                    GlobalClass.SearchClass.str_dragonOption = Sstr[3].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.UserInfo.str_Search_lastTotalScore = Sstr[4];
                    GlobalClass.UserInfo.str_Search_lastTodayScore = Sstr[5];
                    GlobalClass.UserInfo.str_Search_lastSlotScore = Sstr[8];
                    hallClass.ischange = true;
                    hallClass.int_planeID = 2;
                }

                break;

            case MsgID.USER.UPDATE_MONEY:
                Debug.Log("收到113 处理" + GlobalClass.UserInfo.str_Hall_totalScore + "__" + Sstr[2]);
                // Field 2 is the new balance; Update copies it to the four score labels.
                GlobalClass.UserInfo.str_Hall_totalScore = Sstr[2];
                hallClass.issetCurrentTotalScore = true;

                break;
                /*进入石头*/
            case MsgID.STONE.BEGIN_STONE:


                // "0" enters the stone scene. "1" shows the give-up-points tip; "2" the level-too-low
                // tip.
                if (Sstr[2] == "0")
                {
                    hallClass.isloadStone = true;
                }
                else if (Sstr[2] == "1" || Sstr[2] == "2")
                {
                    if (Sstr[2] == "1")
                    {
                        hallClass.str_errorCause = "12";
                    }
                    else if (Sstr[2] == "2")
                    {
                        hallClass.str_errorCause = "15";
                    }
                    hallClass.f_publicTime = 0;
                    hallClass.isshowTip = true;
                    hallClass.isShowTipPanel = true;
                }
                break;

            /*领取签到*/
            case MsgID.HALL.SIGNIN_RECEIVE:
                
                // "0" shows tip "13" and requests the balance and sign-in info again, which
                // re-marks the slots; "4" shows "14". isShowTipPanel is set for every result.
                if (Sstr[2] == "0")
                {
                    hallClass.str_errorCause = "13";
                    hallClass.isshowTip = true;
                    JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);//请求余额20150707
                    JsonEvent.SendJsonMsg(MsgID.USER.GET_USERSIGN_INFO);
                }
                else if (Sstr[2] == "4")
                {
                    hallClass.str_errorCause = "14";
                    hallClass.isshowTip = true;
                }

                hallClass.isShowTipPanel = true;

                break;
            /*请求动态签到信息*/
            case MsgID.USER.GET_SIGN_CONFIG:
             
                // Field 2 holds comma-separated slots, each written "type#price#amount"; for
                // example, "1#500#1" is a points slot showing 500.
                GlobalClass.UserInfo.str_Hall_SignIn_Group = Sstr[2].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                GlobalClass.UserInfo.str_Hall_SignIn_PrizeType = new string[GlobalClass.UserInfo.str_Hall_SignIn_Group.Length];
                GlobalClass.UserInfo.str_Hall_SignIn_PrizePrices = new string[GlobalClass.UserInfo.str_Hall_SignIn_Group.Length];
                GlobalClass.UserInfo.str_Hall_SignIn_PrizeAmount = new string[GlobalClass.UserInfo.str_Hall_SignIn_Group.Length];


                for (int i = 0; i < GlobalClass.UserInfo.str_Hall_SignIn_Group.Length; i++)
                {
                    string[] s_Hall_SignIn_Group = GlobalClass.UserInfo.str_Hall_SignIn_Group[i].Split(new[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.UserInfo.str_Hall_SignIn_PrizeType[i] = s_Hall_SignIn_Group[0];
                    GlobalClass.UserInfo.str_Hall_SignIn_PrizePrices[i] = s_Hall_SignIn_Group[1];
                    GlobalClass.UserInfo.str_Hall_SignIn_PrizeAmount[i] = s_Hall_SignIn_Group[2];
                }
                hallClass.isUpdate_SystemSignInInfo = true;
               

                break;

            /*查询每日签到信息*/
            case MsgID.USER.GET_USERSIGN_INFO:
                // Field 2 is the signed-today value that Update compares with "0" and "1"; field 3
                // is the consecutive day count.
                GlobalClass.UserInfo.str_Hall_isSignIn = Sstr[2];
                GlobalClass.UserInfo.str_Hall_SignInDays = Sstr[3];

             

                hallClass.isUpdate_MySignInInfo = true;
                break;
            /*修改玩家等级和经验*/
            case MsgID.USER.UPDATE_USERLEVEL:

                // Fields 2 to 5 are the level, current exp and the previous and next level
                // thresholds. Update parses the last three as floats.
                GlobalClass.UserInfo.str_UserLevel = Sstr[2];
                GlobalClass.UserInfo.str_MyUserExp = Sstr[3];
                GlobalClass.UserInfo.str_LastLevelExp = Sstr[4];
                GlobalClass.UserInfo.str_NextLevelExp = Sstr[5];
                hallClass.isUpdate_MyLevelExp = true;

                break;

                //道具列表
            case MsgID.HALL.REQUEST_MALLPROPS_LIST:
               
                Debug.Log("Hall___道具商城列表  " + gbk);
                // The mall list is parsed only while PropsPanel has no buy buttons, so replies
                // that arrive after CreatePropsInfo has built them are ignored.
                if (PropsPanel.BuyButtonList.Count == 0)
                {
                    // Field 2 holds ';'-separated prop entries with the price at index 1 and the
                    // VIP price at index 4. Field 3 holds score packs with the ID at index 0 and
                    // the price at index 1. The other arrays are only sized here.
                    GlobalClass.GameClass.Str_PropsGroup = Sstr[2].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.GameClass.Str_ScoreGroup = Sstr[3].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.GameClass.str_PropsPrices = new string[GlobalClass.GameClass.Str_PropsGroup.Length];
                    GlobalClass.GameClass.str_PropsVIPPrices = new string[GlobalClass.GameClass.Str_PropsGroup.Length];
                    GlobalClass.GameClass.str_PropsType = new string[GlobalClass.GameClass.Str_PropsGroup.Length];
                    GlobalClass.GameClass.str_PropsName = new string[GlobalClass.GameClass.Str_PropsGroup.Length];
                    GlobalClass.GameClass.str_listData = new string[GlobalClass.GameClass.Str_PropsGroup.Length][];
                    GlobalClass.GameClass.str_PropsId = new string[2];
                    GlobalClass.GameClass.str_ScoreId = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];
                    GlobalClass.GameClass.str_ScorePrices = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];
                    GlobalClass.GameClass.str_ScoreName = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];
                    GlobalClass.GameClass.str_ScoreType = new string[GlobalClass.GameClass.Str_ScoreGroup.Length];
                    GlobalClass.GameClass.str_listData2 = new string[GlobalClass.GameClass.Str_ScoreGroup.Length][];
             
                    for (int i = 0; i < GlobalClass.GameClass.Str_PropsGroup.Length; i++)
                    {
                        string[] s = GlobalClass.GameClass.Str_PropsGroup[i].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                        GlobalClass.GameClass.str_PropsPrices[i] = s[1];
                        GlobalClass.GameClass.str_PropsVIPPrices[i] = s[4];
                    }
                    for (int i = 0; i < GlobalClass.GameClass.Str_ScoreGroup.Length; i++)
                    {
                        string[] s2 = GlobalClass.GameClass.Str_ScoreGroup[i].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                        GlobalClass.GameClass.str_ScoreId[i] = s2[0];
                        GlobalClass.GameClass.str_ScorePrices[i] = s2[1];
                    }

                    PropsPanel.CreatePropsInfo();
                    PropsPanel.OnToggle_GameScoreClick(gameObject);
                }
                break;

            /*道具信息列表*/
            case MsgID.USER.UPDATE_PROPS:


                // Only two parts means the reply carries no prop data, so both counts become "0".
                // Otherwise field 2 holds ';'-separated "id,amount" pairs.
                if (Sstr.Length == 2)
                {
                    GlobalClass.GameClass.str_PropsAmount = new string[2];
                    GlobalClass.GameClass.str_PropsId = new string[2];
                    GlobalClass.GameClass.str_PropsAmount[0] = "0";
                    GlobalClass.GameClass.str_PropsAmount[1] = "0";
                }
                else
                {
                    string[] Str_PropsAmount = Sstr[2].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.GameClass.str_PropsAmount = new string[Str_PropsAmount.Length];
                    /*当前道具数量显示*/
                    for (int i = 0; i < Str_PropsAmount.Length; i++)
                    {
                        string[] s2 = Str_PropsAmount[i].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                        GlobalClass.GameClass.str_PropsId[i] = s2[0];
                        GlobalClass.GameClass.str_PropsAmount[i] = s2[1];
                    }
                }
                // Update then calls UpdatePropsAmount.
                gameClass.isUpdatePropsAmount = true;

                break;

            /*购买道具是否成功*/
            case MsgID.USER.BUY_PROPS:
              
                /*购买成功*/
                if (Sstr[4] == "0")
                {
                    // The purchase result is field 4: "0" gives "23", "1" gives "24", "2" gives
                    // "25" and "3" gives "36". Other values keep the previous code.
                    hallClass.str_errorCause = "23";

                    // On success, the last-game scores take the current ones, or "0" when the
                    // current total is empty.
                    if (GlobalClass.UserInfo.str_Game_currentTotalScore != string.Empty)
                    {
                        GlobalClass.UserInfo.str_Game_lastTodayScore = GlobalClass.UserInfo.str_Game_currentTodayScore;
                        GlobalClass.UserInfo.str_Game_lastTotalScore = GlobalClass.UserInfo.str_Game_currentTotalScore;
                    }
                    else
                    {
                        GlobalClass.UserInfo.str_Game_lastTodayScore = "0";
                        GlobalClass.UserInfo.str_Game_lastTotalScore = "0";
                    }


                }
                /*购买失败*/
                else if (Sstr[4] == "1")
                {
                    hallClass.str_errorCause = "24";
                }
                /*点数不足*/
                else if (Sstr[4] == "2")
                {
                    hallClass.str_errorCause = "25";
                }
                /*功能维护中*/              
                else if (Sstr[4] == "3")
                {
                    hallClass.str_errorCause = "36";
                  
                }
               
                // Every result refreshes props and balance; isShowPropsTips then makes Update
                // start the tip.
                JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_PROPS);
                JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
                gameClass.isShowPropsTips = true;
                break;

            /*请求VIP状态返回*/
            case MsgID.USER.CHECK_USER_VIP:


                /*开通VIP*/
                if (Sstr[2] == "1")
                {
                    // Field 2 "1" stores an active status, stores field 3 as the days left and
                    // queues the badge. Any other value stores status "0".
                    GlobalClass.TaskClass.str_VIPStatus = "1";
                    GlobalClass.TaskClass.str_VIPDays = Sstr[3];
                    hallClass.isShowVIPLogo = true;

                }
                else
                {
                    GlobalClass.TaskClass.str_VIPStatus = "0";
                }

                break;

            /*查询会员信息*/
            case MsgID.HALL.GET_VIPINFO:
                /*id,名称,价格#*/
                Debug.Log("hall__160__查询VIP信息  " + gbk);
                // Field 2 holds ';'-separated plans with the ID at index 0, name at 1, price at 2
                // and type at 4. Plan order sets VIPChonce's indexes: 0 month, 1 quarter, 2 year.
                GlobalClass.TaskClass.str_VIPInfo_Group = Sstr[2].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                GlobalClass.TaskClass.str_VIPID_Group = new string[GlobalClass.TaskClass.str_VIPInfo_Group.Length];
                GlobalClass.TaskClass.str_VIPName_Group = new string[GlobalClass.TaskClass.str_VIPInfo_Group.Length];
                GlobalClass.TaskClass.str_VIPPrice = new string[GlobalClass.TaskClass.str_VIPInfo_Group.Length];
                GlobalClass.TaskClass.str_VIPType = new string[GlobalClass.TaskClass.str_VIPInfo_Group.Length];
                int vipCount = GlobalClass.TaskClass.str_VIPInfo_Group.Length;
                for (int i = 0; i < vipCount; i++)
                {
                    string[] VIPInfo = GlobalClass.TaskClass.str_VIPInfo_Group[i].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.TaskClass.str_VIPID_Group[i] = VIPInfo[0];
                    GlobalClass.TaskClass.str_VIPName_Group[i] = VIPInfo[1];
                    GlobalClass.TaskClass.str_VIPPrice[i] = VIPInfo[2];
                    GlobalClass.TaskClass.str_VIPType[i] = VIPInfo[4];

                }
                break;
            case MsgID.USER.USER_STATUS_BY360:

                // Stores field 2 as both the server and client online time, resets the client
                // level to "0" and runs OnLineTime.
                GlobalClass.UserInfo.str_360OnLineTime_Server = Sstr[2] ;
                GlobalClass.UserInfo.str_360OnLineTime_Client = GlobalClass.UserInfo.str_360OnLineTime_Server;
                GlobalClass.UserInfo.str_360OnLineLevel_Client = "0";
                OnLineTime();
                break;
            /*请求游戏提示语*/
            case MsgID.HALL.LEVEL_LIMITS:
            
                // Field 2 is a comma list read by position: 0 is the stone level, 4 the arena
                // count and 5 the slot switch. 8 is the phone-bound flag, 9 to 12 hold the binding
                // prices, unbinding tips and super bet count, and 13 holds '#'-separated bet
                // counts.
                GlobalClass.HallClass.str_Hall_IntLevel = Sstr[2].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                GlobalClass.HallClass.str_ArenaCount = GlobalClass.HallClass.str_Hall_IntLevel[4];
                GlobalClass.HallClass.str_isOpenSlot = GlobalClass.HallClass.str_Hall_IntLevel[5];
                    
                GlobalClass.HallClass.str_BindingPhone = GlobalClass.HallClass.str_Hall_IntLevel[8];
                GlobalClass.HallClass.str_BindingPrice = GlobalClass.HallClass.str_Hall_IntLevel[9];
                GlobalClass.HallClass.str_UnBindingPrice = GlobalClass.HallClass.str_Hall_IntLevel[10];
                GlobalClass.HallClass.str_UnBindingTips = GlobalClass.HallClass.str_Hall_IntLevel[11];
                GlobalClass.HallClass.str_SuperBetCount = GlobalClass.HallClass.str_Hall_IntLevel[12];

                GlobalClass.HallClass.str_BetCount = GlobalClass.HallClass.str_Hall_IntLevel[13].Split(new[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
                //====当为1时显示绑定按钮未绑定，为2时显示已绑定
                if (GlobalClass.HallClass.int_OpenBinding == 0)
                {
                    HallUI.Btn_Binding.gameObject.SetActive(false);
                }
                else
                {
                    // Any non-zero value is set to 1 before the button is shown.
                    GlobalClass.HallClass.int_OpenBinding = 1;
                    HallUI.Btn_Binding.gameObject.SetActive(true);
                }

                // Calls BindingPanel's UpdateInfo after the binding fields have been stored.
                BindingPanel.bindingPanel.UpdateInfo();
                // Opens the binding prompt automatically only on the first sign-in entry, with
                // phone flag "0", a non-newbie user and binding turned on. Sign_Vip_Info clears
                // isOpenSignInPanel 0.5 s after isinitHall, so this reply must be handled before
                // then.
                if (GlobalClass.HallClass.isOpenSignInPanel && GlobalClass.HallClass.str_BindingPhone == "0"
                    && !GlobalClass.UserInfo.isNewbie && GlobalClass.HallClass.int_OpenBinding == 1)
                {
                    BindingPanel.bindingPanel.BindingUI.Go_BindingPanel.SetActive(true);
                }

                break;

            /*活动信息*/
            case MsgID.HALL.GET_ACTIVITY_LIST:


                // Field 2 holds '#'-separated activities with ten comma fields each; the value at
                // index 6 is copied to the button as isReceive.
                GlobalClass.TaskClass.str_ActivityInfo_Group = Sstr[2].Split(new[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
                GlobalClass.TaskClass.str_Activity_ID = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_Title = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_StartTime = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_EndTime = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_Info = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_isTop = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_isReceive = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_HasReceive = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_Progress = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                GlobalClass.TaskClass.str_Activity_IconID = new string[GlobalClass.TaskClass.str_ActivityInfo_Group.Length];
                for (int i = 0; i < GlobalClass.TaskClass.str_ActivityInfo_Group.Length; i++)
                {
                    string[] activityInfo = GlobalClass.TaskClass.str_ActivityInfo_Group[i].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.TaskClass.str_Activity_ID[i] = activityInfo[0];//活动ID
                    GlobalClass.TaskClass.str_Activity_Title[i] = activityInfo[1];//活动标题
                    GlobalClass.TaskClass.str_Activity_StartTime[i] = activityInfo[2];//活动开始时间
                    GlobalClass.TaskClass.str_Activity_EndTime[i] = activityInfo[3];//活动结束时间
                    GlobalClass.TaskClass.str_Activity_Info[i] = activityInfo[4];//活动内容
                    GlobalClass.TaskClass.str_Activity_isTop[i] = activityInfo[5];//是否置顶
                    GlobalClass.TaskClass.str_Activity_isReceive[i] = activityInfo[6];
                    GlobalClass.TaskClass.str_Activity_HasReceive[i] = activityInfo[7];//已领取
                    GlobalClass.TaskClass.str_Activity_Progress[i] = activityInfo[8];//进度百分比
                    GlobalClass.TaskClass.str_Activity_IconID[i] = activityInfo[9];//图标ID

                }
                // Update shows the activity button and builds the rows on its next frame.
                GlobalClass.TaskClass.isCreatActivity = true;

                break;

            /*领取活动*/
            case MsgID.HALL.ACTIVITY_AWARD:

                /*系统维护*/
                if (Sstr[2] == "1")
                {
                    // Field 2 "1" gives "44". For "0", field 3 is the activity ID, field 4 "-4"
                    // requests VIP state instead of the balance, and field 5 other than "-1" is a
                    // red packet amount. "-1", "-2", "-3" and "-5" give "41", "42", "43" and "46".
                    hallClass.str_errorCause = "44";
                }

                /*成功领取*/
                else if (Sstr[2] == "0")
                {
                    str_177ActivityID = Sstr[3];
                    hallClass.str_errorCause = "40";
                    if (Sstr[4] == "-4")//发奖异常
                    {
                        JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);//更新VIP状态
                    }
                    else 
                    {
                        JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);//请求余额20150707
                    }
                    
                    // Checked after "40" is set, so a packet amount overrides it with "45".
                    if (Sstr[5] != "-1")
                    {
                        str_177ActivityRedPacket = Sstr[5];
                        hallClass.str_errorCause = "45";
                    }

                }

                /*活动已过期*/
                else if (Sstr[2] == "-1")
                {
                    hallClass.str_errorCause = "41";
                }
                /*已领取过*/
                else if (Sstr[2] == "-2")
                {
                    hallClass.str_errorCause = "42";
                }
                /*条件不符*/
                else if (Sstr[2] == "-3")
                {
                    hallClass.str_errorCause = "43";
                }
                    /*红包被抢光了*/
                else if (Sstr[2] == "-5")
                {
                    hallClass.str_errorCause = "46";
                }
                // The tip is shown for every result. A result not listed above keeps the previous
                // str_errorCause.
                hallClass.isshowTip = true;
                hallClass.isShowTipPanel = true;

                break;


            /*公告信息*/
            case MsgID.HALL.GET_BULLETIN_LIST:
                // Field 2 holds '#'-separated "id,title" pairs. The first ID becomes
                // str_InputBulletinID, so the list needs at least one entry.
                GlobalClass.TaskClass.str_BulletinInfo_Group = Sstr[2].Split(new[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
                GlobalClass.TaskClass.str_Bulletin_ID = new string[GlobalClass.TaskClass.str_BulletinInfo_Group.Length];
                GlobalClass.TaskClass.str_Bulletin_Title = new string[GlobalClass.TaskClass.str_BulletinInfo_Group.Length];
                for (int i = 0; i < GlobalClass.TaskClass.str_BulletinInfo_Group.Length; i++)
                {
                    string[] bulletinInfo = GlobalClass.TaskClass.str_BulletinInfo_Group[i].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    GlobalClass.TaskClass.str_Bulletin_ID[i] = bulletinInfo[0];//公告ID
                    GlobalClass.TaskClass.str_Bulletin_Title[i] = bulletinInfo[1];//公告标题
                }
                GlobalClass.TaskClass.str_InputBulletinID = GlobalClass.TaskClass.str_Bulletin_ID[0];
               
                CreatBulletin();
               
                break;
            /*公告信息*/
            case MsgID.HALL.BULLETIN_DETAL:
                // Field 2 is the bulletin ID and field 3 its text. Add throws if that ID already
                // has text during this scene visit.
                LabelBulletinDictionary.Add(Sstr[2],Sstr[3]);
                GlobalClass.TaskClass.str_InputBulletinID = Sstr[2];
                GlobalClass.TaskClass.isShowBulletinInfo = true;

                break;
            /*领奖后返回放弃点数修改余额*/
            case MsgID.BSFB.NEWBIE_SKIP:
                
                // Only the balance is refreshed here.
                JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);//请求余额20150707
                break;
                

            /*查询三公是否维护返回*/
            case MsgID.USER.VISITOR_TO_PLAYER:
                // The result digit is prefixed with "5". "0" gives "50" (changed, log in again)
                // and "3" gives "53" (nickname taken); a two-digit result such as "10" gives
                // "510", the generic error.
                hallClass.str_errorCause = "5"+Sstr[2];
                hallClass.f_publicTime = 0;
                hallClass.isshowTip = true;
                hallClass.isShowTipPanel = true;
                
                break;

                //五星宏辉
            case MsgID.WXHH.BEGIN_WXHH:
                // "0" shows the loading tip and queues the "6_WXHH" load. "1" gives "5", "2" gives
                // "12", "3" gives "16" and anything else gives "37".
                if (Sstr[2] == "0")
                {
                    hallClass.str_errorCause = "4";
                    hallClass.isloadFive = true;
                }
                    /*加载失败*/
                else if (Sstr[2] == "1")
                {
                    hallClass.str_errorCause = "5";
                  }
                    /*您的点数已少于200的派彩底线规则请重新进入*/
                else if (Sstr[2] == "2")
                {
                    hallClass.str_errorCause = "12";
                }
                else if (Sstr[2] == "3")
                {
                    hallClass.str_errorCause = "16";
                }
                else 
                {
                    hallClass.str_errorCause = "37";
                }

                hallClass.f_publicTime = 0;
                hallClass.isshowTip = true;
                hallClass.isShowTipPanel = true;
                break;

            /*踢号*/
            case MsgID.USER.ANOTHER_LOCATION_LOGIN:
                // The notice is shown directly with a Sure button. Pressing it returns to login
                // unless the current tip code is "14" or "30" to "34".
                TipsUI.TipsPanel.SetActive(true);
                TipsUI.Label_Tips.text = "本账号已在其他地方登录，如果不是本人操作，请及时修改密码并保护账号信息。";

                TipsUI.Btn_TipsSure.SetActive(true);
                break;

            case MsgID.DiceGame.BEGIN_SEND:
                Debug.Log ("HallPanelController:401 " + gbk);
                // Dice replies are JSON parsed from the same text. Their "code" field separates a
                // start reply from a reconnect reply under this one MainID.
                JsonData jsonData = JsonMapper.ToObject (gbk);
                int code = int.Parse (jsonData["code"].ToString());
                if (code == MsgID.DiceGame.BEGIN_SEND)
                {

                    string ret = jsonData["ret"].ToString();
                    string reasonType = null;
                    // For ret "1", the balance comes from info.ownP and is copied as both owner
                    // and opponent points before "DiceGame" loads. For ret "0", reasonType "1009"
                    // shows "12" and anything else shows "37".
                    if (ret == "1")
                    {

                        GlobalClass.UserInfo.str_Hall_totalScore = jsonData["info"]["ownP"].ToString();
                        GlobalClass.DiceGameClass.ownerPoint = GlobalClass.DiceGameClass.opponentPoint = long.Parse(GlobalClass.UserInfo.str_Hall_totalScore);
                        PluginsSDK.FinishLevel("2_Hall");
                        Application.LoadLevel("DiceGame");
                    }
                    else if (ret == "0")
                    {
                        reasonType = jsonData["info"]["reasonType"].ToString();
                        if (reasonType == "1009")
                        {
                            hallClass.str_errorCause = "12";
                        }
                        else
                        {
                            hallClass.str_errorCause = "37";
                        }
                        hallClass.f_publicTime = 0;
                        hallClass.isshowTip = true;
                        hallClass.isShowTipPanel = true;
                    }
                }
                else if (code == MsgID.DiceGame.RELINK_SEND)
                {
                    Debug.Log ("断线重连! " + gbk);
                    // The text is parsed a second time here. Values come from info, and int.Parse
                    // throws on non-numeric text.
                    JsonData RelinkJsonData = JsonMapper.ToObject (gbk);

                    string RelinkRet = RelinkJsonData["ret"].ToString();
                    if (RelinkRet == "1")
                    {
                        string RelinkSendMsg_Password = RelinkJsonData["info"]["pwd"].ToString ();//房间密码(2位数)
                        GlobalClass.DiceGameClass.RoomNum = RelinkSendMsg_Password;

                        string RelinkSendMsg_Bidding = RelinkJsonData["info"]["betP"].ToString ();//约定点数(10的倍数)
                        GlobalClass.DiceGameClass.RoomScore = int.Parse (RelinkSendMsg_Bidding);

                        string RelinkSendMsg_GuaranteePoint = RelinkJsonData["info"]["protectPoint"].ToString();//开房方保底点数
                        GlobalClass.DiceGameClass.GuaranteePoint = int.Parse (RelinkSendMsg_GuaranteePoint);

                        string RelinkSendMsg_WaitTime = RelinkJsonData["info"]["waitTime"].ToString ();//等待时间
                        GlobalClass.DiceGameClass.waitTime = int.Parse (RelinkSendMsg_WaitTime);

                        string RelinkSendMsg_AutoTime = RelinkJsonData["info"]["autoTime"].ToString ();//托管时间
                        GlobalClass.DiceGameClass.autoTime = int.Parse (RelinkSendMsg_AutoTime);

                        string RelinkSendMsg_OwnerLeftTime = RelinkJsonData["info"]["oLeftTime"].ToString ();//开房方剩余时间
                        GlobalClass.DiceGameClass.ownerLeftTime = int.Parse (RelinkSendMsg_OwnerLeftTime);

                        string RelinkSendMsg_OpponentLeftTime = RelinkJsonData["info"]["cLeftTime"].ToString ();//应战方剩余时间
                        GlobalClass.DiceGameClass.opponentLeftTime = int.Parse (RelinkSendMsg_OpponentLeftTime);

                        string RelinkSendMsg_IsOwner = RelinkJsonData["info"]["isOwner"].ToString ();//是否房主，1为房主，0为非房主
                        // isRoomOwner is only ever set to true here; "0" leaves its earlier value.
                        // ownerCanBid and opponentCanBid below behave the same way.
                        if (RelinkSendMsg_IsOwner == "1")
                        {
                            GlobalClass.DiceGameClass.isRoomOwner = true;
                        }

                        string RelinkSendMsg_OwnerNickName = RelinkJsonData["info"]["oName"].ToString ();//开房方昵称
                        GlobalClass.DiceGameClass.ownerPlayerName = RelinkSendMsg_OwnerNickName;

                        string RelinkSendMsg_OpponentNickName = RelinkJsonData["info"]["cName"].ToString ();//应战方昵称
                        GlobalClass.DiceGameClass.opponentPlayerName = RelinkSendMsg_OpponentNickName;

                        string RelinkSendMsg_OwnerUid = RelinkJsonData["info"]["owner"].ToString ();//开房方Uid
                        string RelinkSendMsg_OpponentUid = RelinkJsonData["info"]["challenger"].ToString ();//应战方Uid
                        // Any challenger ID above 0 marks the opponent as joined.
                        if (int.Parse (RelinkSendMsg_OpponentUid) > 0)
                        {
                            GlobalClass.DiceGameClass.opponentIsJoin = true;
                        }
                        // The local user's ID and nickname are replaced by the owner's or the
                        // challenger's, depending on isOwner.
                        if (RelinkSendMsg_IsOwner == "1")
                        {
                            GlobalClass.UserInfo.str_UserID = RelinkSendMsg_OwnerUid;
                            GlobalClass.UserInfo.str_UserNickname = RelinkSendMsg_OwnerNickName;
                        }
                        else
                        {
                            GlobalClass.UserInfo.str_UserID = RelinkSendMsg_OpponentUid;
                            GlobalClass.UserInfo.str_UserNickname = RelinkSendMsg_OpponentNickName;
                        }
                        string RelinkSendMsg_OwnerPlayerDeposit = RelinkJsonData["info"]["oAuto"].ToString ();//开房方托管
                        GlobalClass.DiceGameClass.ownerPlayerDeposit = RelinkSendMsg_OwnerPlayerDeposit;

                        string RelinkSendMsg_OpponentDeposit = RelinkJsonData["info"]["cAuto"].ToString ();//应战方托管
                        GlobalClass.DiceGameClass.opponentPlayerDeposit = RelinkSendMsg_OpponentDeposit;

                        string RelinkSendMsg_OwnerReadyState = RelinkJsonData["info"]["oReady"].ToString ();//开房方准备状态：1为准备，0为未准备
                        GlobalClass.DiceGameClass.ownerIsReady = RelinkSendMsg_OwnerReadyState;

                        string RelinkSendMsg_OpponentReadyState = RelinkJsonData["info"]["cReady"].ToString ();//应战方准备状态：1为准备，0为未准备
                        GlobalClass.DiceGameClass.opponentIsReady = RelinkSendMsg_OpponentReadyState;

                        string RelinkSendMsg_OwnerBidding = RelinkJsonData["info"]["oBid"].ToString ();//开房方叫点
                        int RelinkOwnerValue = int.Parse (RelinkSendMsg_OwnerBidding);
                        // A bid packs count and face into one number: 35 gives face 5 (units
                        // digit) and count 3 (tens).
                        int RelinkOwnerValueOne = RelinkOwnerValue % 10;
                        int RelinkOwnerValueTwo = RelinkOwnerValue / 10;
                        GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber = RelinkOwnerValueOne;
                        GlobalClass.DiceGameClass.ownerPlayerCallDiceCount = RelinkOwnerValueTwo;

                        string RelinkSendMsg_OpponentBidding = RelinkJsonData["info"]["cBid"].ToString ();//应战方叫点
                        int RelinkOpponentValue = int.Parse (RelinkSendMsg_OpponentBidding);
                        int RelinkOpponentValueOne = RelinkOpponentValue % 10;
                        int RelinkOpponentValueTwo = RelinkOpponentValue / 10;
                        GlobalClass.DiceGameClass.opponentPlayerCallDiceCount = RelinkOpponentValueTwo;
                        GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber = RelinkOpponentValueOne;

                        string RelinkSendMsg_OwnerPoint = RelinkJsonData["info"]["oPoint"].ToString ();//开房方点数
                        string RelinkSendMsg_OpponentPoint = RelinkJsonData["info"]["cPoint"].ToString ();//应战方点数
                        // The balance comes from the point field of whichever side this player is
                        // on.
                        if (RelinkSendMsg_IsOwner == "1")
                        {
                            GlobalClass.UserInfo.str_Hall_totalScore = RelinkSendMsg_OwnerPoint;
                        }
                        else
                        {
                            GlobalClass.UserInfo.str_Hall_totalScore = RelinkSendMsg_OpponentPoint;
                        }

                        string RelinkSendMsg_IsRunning = RelinkJsonData["info"]["isRunning"].ToString ();//是否已经开局
                        if (RelinkSendMsg_IsRunning == "0")
                        {
                            GlobalClass.DiceGameClass.isRunning = false;
                        }
                        else
                        {
                            GlobalClass.DiceGameClass.isRunning = true;
                        }

                        string RelinkSendMsg_DiceContent = RelinkJsonData["info"]["diceContent"].ToString ();//骰子点数，以 "-" 分割 
                        // diceContent holds ten "-"-separated values. The first five go to
                        // ownerPlayerDice when isRoomOwner is true and to opponentPlayerDice
                        // otherwise; the last five go to the other array. Empty content leaves
                        // both arrays as they were.
                        if (!string.IsNullOrEmpty (RelinkSendMsg_DiceContent))
                        {
                            string[] spits = RelinkSendMsg_DiceContent.Split ('-');
                            if (GlobalClass.DiceGameClass.isRoomOwner)//房主收到自己先的骰子点数，然后收到对方的骰子点数
                            {
                                GlobalClass.DiceGameClass.ownerPlayerDice = new int[5];
                                for (int i = 0; i < 5; i++)
                                {
                                    GlobalClass.DiceGameClass.ownerPlayerDice [i] = int.Parse (spits [i]);
                                }
                                GlobalClass.DiceGameClass.opponentPlayerDice = new int[5];
                                for (int i = 5; i < 10; i++)
                                {
                                    GlobalClass.DiceGameClass.opponentPlayerDice [i - 5] = int.Parse (spits [i]);
                                }
                            }
                            else//非房主收到对方先的骰子点数，然后收到自己的骰子点数
                            {
                                GlobalClass.DiceGameClass.opponentPlayerDice = new int[5];
                                for (int i = 0; i < 5; i++)
                                {
                                    GlobalClass.DiceGameClass.opponentPlayerDice [i] = int.Parse (spits [i]);
                                }
                                GlobalClass.DiceGameClass.ownerPlayerDice = new int[5];
                                for (int i = 5; i < 10; i++)
                                {
                                    GlobalClass.DiceGameClass.ownerPlayerDice [i - 5] = int.Parse (spits [i]);
                                }
                            }
                        }

                        string RelinkSendMsg_IsOwnerCanBid = RelinkJsonData["info"]["oCanBid"].ToString ();//开房方是否可以叫点：1为是，0为否
                        if (RelinkSendMsg_IsOwnerCanBid == "1")
                        {
                            GlobalClass.DiceGameClass.ownerCanBid = true;
                        }

                        string RelinkSendMsg_IsOpponentCanBid = RelinkJsonData["info"]["cCanBid"].ToString ();//应战方是否可以叫点：1为是，0为否
                        if (RelinkSendMsg_IsOpponentCanBid == "1")
                        {
                            GlobalClass.DiceGameClass.opponentCanBid = true;
                        }
                        Debug.Log ("RelinkSendMsg,pwd: " + RelinkSendMsg_Password + " betP: " + RelinkSendMsg_Bidding + " isOwner: " + RelinkSendMsg_IsOwner + " cName: " + RelinkSendMsg_OpponentNickName);
                        // DiceGame is only loaded for ret "1"; for ret "0", info.desc is just
                        // logged.
                        Application.LoadLevel("DiceGame");

                    }
                    else if (RelinkRet == "0")
                    {
                        Debug.Log (RelinkJsonData["info"]["desc"].ToString());
                    }
                }
                break;

            case MsgID.CLUB.CLUBMSG:
            case MsgID.CLUB.CREAT_CLUB:
            case MsgID.CLUB.SEARCH_CLUB:
            case MsgID.CLUB.JOIN_CLUB:
            case MsgID.CLUB.UPGRADE_INFO_CLUB:
            case MsgID.CLUB.UPGRADE_SURE_CLUB:
            case MsgID.CLUB.CLUBTASKLIST_INOF:
            case MsgID.CLUB.SIGNOUT_CLUB:
            case MsgID.CLUB.APPLICANTION_CLUB:
            case MsgID.CLUB.VERIFYTYPE_CLUB:
            case MsgID.CLUB.CONTRIBUTION_DOLE:
            case MsgID.CLUB.RECEIVE_DOLE:
            case MsgID.CLUB.POSITIONSETTING_CLUB:
            case MsgID.CLUB.SIGNOUT_CLUB_MEMBER:
            case MsgID.CLUB.MEMBER_APPLY_CLUB:
                // Every club reply is passed unchanged to ClubPanel's own handler.
                ClubPanel.clubPanel.OnExtensionResponse (dataObj);
                break;
        }
    }
}
