/*
 * Runs the phone scene of a treasure-search round in which a fireball drops through rows of cubes
 * onto one of five numbered slots. Awake looks up scene objects and wires the buttons. Start
 * resets the ball, shuffles the five slot labels and shows the saved scores. Pressing the begin
 * button or Enter sends SEARCH_BEGIN. The server's "103" reply sets the scores and the target
 * slot, and Update then builds a three-step path and wakes the ball. NextFloor, run after each
 * collision the fireball reports, pushes the ball sideways along that path, and a landing shows
 * the win marker and opens the clearing panel two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 寻回失落的宝藏：控制器类
/// </summary>
public class SearchPanelController_Phone : MonoBehaviour
{
    /// <summary>
    /// Static handle that Awake sets to the live instance so other scripts can reach this
    /// controller; it holds whichever instance woke most recently.
    /// </summary>
    public static SearchPanelController_Phone searchpanelcontroller;
    //清算面板UI
    public UIElement_Phone.ClearingElement ClearingUI = new UIElement_Phone.ClearingElement();
    //自定义提示框UI
    public UIElement_Phone.TipsElement TipsUI = new UIElement_Phone.TipsElement();
    //搜索面板UI
    public UIElement_Phone.SearchElement SearchUI = new UIElement_Phone.SearchElement();
    //寻回失落的宝藏类
    public GlobalClass.SearchClass searchClass = new GlobalClass.SearchClass();
    //所有面板的集合，初始化用
    List<GameObject> PanelList = new List<GameObject>();
    //存放拥有UIPlaySound的GameObject
    List<UIPlaySound> SoundVolumeList = new List<UIPlaySound>();

    //最早执行
    void Awake()
    {
        // Awake runs before Start, so every lookup below is done before Start touches the
        // fireball, labels and jewels. The UI lookup must come first: the button events attach to
        // buttons found there, and Search_Init writes into Label_QQ, which is also found there.
        searchpanelcontroller = this;
        //初始化UI Go对象
        SearchScene_InitUI();
        //添加按钮事件
        Search_AddButtonEnvent();
        //初始化游戏关卡
        Search_Init();
    }
    // Use this for initialization
    void Start()
    {
        // The level is reported to the SDK as started here; the back-to-hall button later reports
        // it as finished and the tips confirm button reports it as failed.
        PluginsSDK.StartLevel("Search_Phone");
        //播放背景音乐
        if (MusicSwitch.GetPlayMusic())
        {
            
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.BG2);
        }
        else
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.None);
        }
        //默认不显示
        SearchUI.Go_Sprite_win.SetActive(false);

        //关闭龙珠预制体
        searchClass.Go_longzhu.SetActive(false);

        //可能性矩阵
        searchClass.str_available = new string [5][][];
        GlobalClass.SearchClass.str_colliderName = string.Empty;
        searchClass.issearchBegin = false;
       
        // Table indexed as str_available[targetSlot][row]. Each entry lists the path codes for
        // that row, and each code's first digit is the row plus one, matching the Cube1x, Cube2x
        // and Cube3x names NextFloor checks. getPath reads only row 2; for example, slot 2 allows
        // "31" or "32" on the last row, and slots 0 and 4 have a single code per row.
        string[][] available0 = new string[3][];
        available0[0] = new string[1] { "10" };
        available0[1] = new string[1] { "20" };
        available0[2] = new string[1] { "30" };
        searchClass.str_available[0] = available0;
      
        string[][] available1 = new string[3][];
        available1[0] = new string[2] { "10", "11" };
        available1[1] = new string[2] { "20", "21" };
        available1[2] = new string[2] { "30", "31" };
        searchClass.str_available[1] = available1;
      
        string[][] available2 = new string[3][];
        available2[0] = new string[2] { "10", "11" };
        available2[1] = new string[3] { "20", "21", "22" };
        available2[2] = new string[2] { "31", "32" };
        searchClass.str_available[2] = available2;
      
        string[][] available3 = new string[3][];
        available3[0] = new string[2] { "10", "11" };
        available3[1] = new string[2] { "21", "22" };
        available3[2] = new string[2] { "32", "33" };
        searchClass.str_available[3] = available3;
     
        string[][] available4 = new string[3][];
        available4[0] = new string[1] { "11" };
        available4[1] = new string[1] { "22" };
        available4[2] = new string[1] { "33" };
        searchClass.str_available[4] = available4;

        //重置导火索的状态
        searchClass.Go_fireBall.rigidbody.velocity = new Vector3(0f, 0f, 0f);
        // The ball is parked at a fixed start point with zero velocity and put to sleep, so it
        // hangs still until Update wakes it after the server reply.
        searchClass.Go_fireBall.transform.localPosition = new Vector3(1.6f, 2.5f, 2f);
        searchClass.Go_fireBall.rigidbody.Sleep();

        //初始化五颗砖块
        System.Random rd = new System.Random();
        // Five random bytes act as sort keys: Array.Sort reorders str_dragonOption in step with
        // them, shuffling the five option strings before they go onto the slot labels.
        // OnExtensionResponse later finds the target slot by searching this same shuffled order,
        // so the labels and the index agree.
        byte[] bytes = new byte[5];
        rd.NextBytes(bytes);
        Array.Sort(bytes, GlobalClass.SearchClass.str_dragonOption);
        SearchUI.Label_winSlot0.text = GlobalClass.SearchClass.str_dragonOption[0];
        SearchUI.Label_winSlot1.text = GlobalClass.SearchClass.str_dragonOption[1];
        SearchUI.Label_winSlot2.text = GlobalClass.SearchClass.str_dragonOption[2];
        SearchUI.Label_winSlot3.text = GlobalClass.SearchClass.str_dragonOption[3];
        SearchUI.Label_winSlot4.text = GlobalClass.SearchClass.str_dragonOption[4];

        // Each child of Jewel_Objs gets a StartRotate message; OnBeginPress stops them again
        // through Piece.isRotate.
        foreach (Transform item in searchClass.Go_Jewel_Objs.transform)
        {
            item.gameObject.SendMessage("StartRotate");
        }
        //开始监听键盘的输入
        searchClass.isbeginListen = true;
        // With isshowTip false, ShowTip leaves the tips label alone until TestConnection sets it
        // again.
        searchClass.isshowTip = false;
        //初始化提示框。在onclick时赋值为true
        GlobalClass.GameClass.isquitAtOnce = false;
        //大厅界面最后显示的今日排行。在搜索界面显示最新的今日排行
        SearchUI.Label_Slot.text = GlobalClass.UserInfo.str_Search_lastSlotScore;
        SearchUI.Label_TodayScore.text = GlobalClass.UserInfo.str_Search_lastTodayScore;
        SearchUI.Label_TotalScore.text = GlobalClass.UserInfo.str_Search_lastTotalScore;
        
    }
    //初始化UI
    void SearchScene_InitUI()
    {
        // GameObject.Find only returns active objects, so the panels are found here while still
        // active and are hidden only by the loop at the end of this method.
        ClearingUI.Go_ClearingPanel = GameObject.Find("ClearingPanel");
        SearchUI.Go_SearchPanel = GameObject.Find("SearchPanel");
        TipsUI.TipsPanel = GameObject.Find("TipsPanel");

        PanelList.Add(TipsUI.TipsPanel);
        PanelList.Add(ClearingUI.Go_ClearingPanel);

        //Search搜索面版
        SearchUI.Label_Slot = SearchUI.Go_SearchPanel.transform.Find("Label_Slot").GetComponent<UILabel>();
        SearchUI.Label_TodayScore = SearchUI.Go_SearchPanel.transform.Find("Label_TodayScore").GetComponent<UILabel>();
        SearchUI.Label_TotalScore = SearchUI.Go_SearchPanel.transform.Find("Label_TotalScore").GetComponent<UILabel>();
        SearchUI.Label_QQ = SearchUI.Go_SearchPanel.transform.Find("Bg_Search/Label").GetComponent<UILabel>();

        //Search按钮
        GameObject Go_BtnBeginPanel = GameObject.Find("BtnBeginPanel");
        SearchUI.Btn_BeginSearch = Go_BtnBeginPanel.transform.Find("Btn_BeginSearch").gameObject;

        //Search提示标签
        SearchUI.Go_Sprite_win = Go_BtnBeginPanel.transform.Find("Sprite_win").gameObject;
        SearchUI.Label_winSlot0 = Go_BtnBeginPanel.transform.Find("Label_winSlot0").GetComponent<UILabel>();
        SearchUI.Label_winSlot1 = Go_BtnBeginPanel.transform.Find("Label_winSlot1").GetComponent<UILabel>();
        SearchUI.Label_winSlot2 = Go_BtnBeginPanel.transform.Find("Label_winSlot2").GetComponent<UILabel>();
        SearchUI.Label_winSlot3 = Go_BtnBeginPanel.transform.Find("Label_winSlot3").GetComponent<UILabel>();
        SearchUI.Label_winSlot4 = Go_BtnBeginPanel.transform.Find("Label_winSlot4").GetComponent<UILabel>();

        //Clearing清算面版
        ClearingUI.Btn_BackHall = ClearingUI.Go_ClearingPanel.transform.Find("Btn_BackHall").gameObject;
        ClearingUI.Label_TodayScore = ClearingUI.Go_ClearingPanel.transform.Find("Label_TodayScore").GetComponent<UILabel>();
        ClearingUI.Label_TotalScore = ClearingUI.Go_ClearingPanel.transform.Find("Label_TotalScore").GetComponent<UILabel>();

        //自定义提示框UI
        TipsUI.Label_Tips = TipsUI.TipsPanel.transform.Find("Label_Tips").GetComponent<UILabel>();
        TipsUI.Btn_TipsSure = TipsUI.TipsPanel.transform.Find("Btn_TipsSure").gameObject;

        // Hides the tips and clearing panels; the search panel is not in PanelList and stays
        // visible.
        for (int i = 0; i < PanelList.Count; i++)
        {
            PanelList[i].SetActive(false);
        }
    }
    //添加按钮事件
    public void Search_AddButtonEnvent()
    {
        // Assigning onClick replaces any earlier handler on each button's listener rather than
        // adding another one.
        UIEventListener.Get(SearchUI.Btn_BeginSearch).onClick = OnBtn_BeginSearchClick;
        UIEventListener.Get(ClearingUI.Btn_BackHall).onClick = OnBtn_BackHallClick;
        UIEventListener.Get(TipsUI.Btn_TipsSure).onClick = OnBtn_TipsSureClick;
    }
    //初始化游戏关卡
    void Search_Init()
    {
        // Objects are found by their exact scene names, and Start and NextFloor rely on all of
        // these being present.
        searchClass.Go_fireBall = GameObject.Find("fireball");
        searchClass.Go_longzhu = GameObject.Find("longzhu");
        searchClass.Go_Jewel_Objs = GameObject.Find("Jewel_Objs");
        searchClass.Go_Cube0 = GameObject.Find("Cube0");
        searchClass.Go_Cube1 = GameObject.Find("Cube1");
        searchClass.Go_Cube2 = GameObject.Find("Cube2");
        searchClass.Go_Cube3 = GameObject.Find("Cube3");
        searchClass.Go_Cube4 = GameObject.Find("Cube4");

        GlobalClass.MusicInfo.Go_Radio_DragonBallTo = (AudioClip)Resources.Load("MusicPrefabs/DragonBallTo");

        //显示QQ
        SearchUI.Label_QQ.text = GlobalClass.GameInfoForConfig.QQ;
    }
    void Update()
    {
        //接受服务器的信息
        if (searchClass.issearchBegin)
        {
            // issearchBegin is set by the "103" reply. Handling it here on the main loop computes
            // the path before the ball wakes, and clearing the flag afterwards makes this run once
            // per reply.
            getPath();
            foreach (string str_v in searchClass.str_path)
            {
                print(str_v);
            }
            searchClass.Go_fireBall.rigidbody.WakeUp();
            searchClass.issearchBegin = false;
        }
        //监听龙珠页面的按键输入
        if (searchClass.isbeginListen)
        {
            // The Enter keys act like clicking the begin button, but only while isbeginListen is
            // true.
            if (Input.GetKeyDown((KeyCode.Return)) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                OnBeginPress();
            }
        }
    }

    //给输入或者点击编写的通用方法
    private void OnBeginPress()
    {
        //禁用按钮按下
        SearchUI.Btn_BeginSearch.SetActive(false);
        // Hiding the button and clearing isbeginListen together mean that neither a click nor the
        // Enter key can send a second SEARCH_BEGIN this round.
        searchClass.isbeginListen = false;
        //关闭宝石转动
        foreach (Transform item in searchClass.Go_Jewel_Objs.transform)
        {
            item.gameObject.GetComponent<Piece>().isRotate = false;
        }

        //发送寻回失落的宝藏事件
        JsonEvent.SendJsonMsg(MsgID.BSFB.SEARCH_BEGIN);
    }


    //获得路径
    private void getPath()
    {
        // Builds str_path from the bottom row up. The last-row code is drawn from str_available
        // for the target slot, then each upper code is chosen from the codes that can lead down to
        // the one below it. Example for slot 2: draw "32" from {"31","32"}, then "21" or "22" for
        // row 1; if "22" is chosen, row 0 must be "11".
        string[] str_diff = new string[3];
        //指定位置对应的路径选择
        str_diff = searchClass.str_available[searchClass.int_targetPos][2];
        //存放导火索行走路线的容器
        searchClass.str_path = new string[3];

        //选择 倒数第一层 路径编号
        if (str_diff.Length == 1)
        {
            searchClass.str_path[2] = str_diff[0];
        }
        else
        {
            // Reseeding with int_counter and then incrementing it makes each draw come from a
            // fresh seed set by the counter, not from the generator's running state. The same
            // counter value always gives the same draw. Values up to 0.5 take the first option.
            UnityEngine.Random.seed = searchClass.int_counter;
            searchClass.int_counter++;
            float f_value = UnityEngine.Random.value;
            if (f_value <= 0.5f)
            {
                searchClass.str_path[2] = str_diff[0];
            }
            else
            {
                searchClass.str_path[2] = str_diff[1];
            }
        }

        //选择 倒数第二层 路径编号
        if (searchClass.str_path[2] == "30")
        {
            searchClass.str_path[1] = "20";
        }
        else if (searchClass.str_path[2] == "33")
        {
            searchClass.str_path[1] = "22";
        }
        else if (searchClass.str_path[2] == "31")
        {
            // "31" can sit under "20" or "21", and "32" under "21" or "22", so these two cases
            // draw again; "30" and "33" each have only one parent.
            UnityEngine.Random.seed = searchClass.int_counter;
            searchClass.int_counter++;
            float f_value = UnityEngine.Random.value;
            if (f_value <= 0.5f)
            {
                searchClass.str_path[1] = "20";
            }
            else
            {
                searchClass.str_path[1] = "21";
            }
        }
        else if (searchClass.str_path[2] == "32")
        {
            UnityEngine.Random.seed = searchClass.int_counter;
            searchClass.int_counter++;
            float f_value = UnityEngine.Random.value;
            if (f_value <= 0.5f)
            {
                searchClass.str_path[1] = "21";
            }
            else
            {
                searchClass.str_path[1] = "22";
            }
        }

        //选择 倒数第三层 路径编号
        if (searchClass.str_path[1] == "20")
        {
            // Row 0 follows the same rule: "20" sits only under "10", "22" only under "11", and
            // "21" under either.
            searchClass.str_path[0] = "10";
        }
        else if (searchClass.str_path[1] == "22")
        {
            searchClass.str_path[0] = "11";
        }
        else if (searchClass.str_path[1] == "21")
        {
            UnityEngine.Random.seed = searchClass.int_counter;
            searchClass.int_counter++;
            float f_value = UnityEngine.Random.value;
            if (f_value <= 0.5f)
            {
                searchClass.str_path[0] = "10";
            }
            else
            {
                searchClass.str_path[0] = "11";
            }
        }
    }

    //下一层(继续坠落)
    private void NextFloor()
    {
        print("colliderName:" + GlobalClass.SearchClass.str_colliderName);
        // On a turn, the whole velocity is set to this sideways speed; a cube whose case leaves
        // velocity untouched lets the ball keep its current motion.
        float sideSpeed = 0.8f;
        // The collider name is a static field that fireball's collision handlers fill before they
        // send NextFloor; it is cleared in Start so a new round never starts from an old hit.
        switch (GlobalClass.SearchClass.str_colliderName)
        {
            // At the top cube, the row-0 code sends the ball toward negative x for "10" and
            // positive x for "11".
            case "Cube00":
                if (searchClass.str_path[0] == "10")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(-sideSpeed, 0f, 0f);
                }
                else if (searchClass.str_path[0] == "11")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;
            // Cube10 and Cube11 only push the ball when row 1 is "21". For example, with
            // str_path[1] "21", Cube10 sets x velocity to +0.8 and Cube11 sets it to -0.8; for
            // "20" or "22" the ball is left alone.
            case "Cube10":
                if (searchClass.str_path[1] == "21")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;

            case "Cube11":
                if (searchClass.str_path[1] == "21")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(-sideSpeed, 0f, 0f);
                }
                break;

            case "Cube20":
                if (searchClass.str_path[2] == "31")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;

            case "Cube21":
                if (searchClass.str_path[2] == "31")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(-sideSpeed, 0f, 0f);
                }
                else if (searchClass.str_path[2] == "32")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;

            case "Cube22":
                if (searchClass.str_path[2] == "32")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(-sideSpeed, 0f, 0f);
                }
                else if (searchClass.str_path[2] == "33")
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;

            // The bottom row steers by int_targetPos directly rather than by str_path. Cube3k
            // pushes toward negative x for slot k and toward positive x for slot k+1, except
            // Cube30, which only pushes, toward positive x, for slot 1.
            case "Cube30":
                if (searchClass.int_targetPos == 1)
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;

            case "Cube31":
                if (searchClass.int_targetPos == 1)
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(-sideSpeed, 0f, 0f);
                }
                else if (searchClass.int_targetPos == 2)
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;

            case "Cube32":
                if (searchClass.int_targetPos == 2)
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(-sideSpeed, 0f, 0f);
                }
                else if (searchClass.int_targetPos == 3)
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;

            case "Cube33":
                if (searchClass.int_targetPos == 3)
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(-sideSpeed, 0f, 0f);
                }
                else if (searchClass.int_targetPos == 4)
                {
                    searchClass.Go_fireBall.rigidbody.velocity = new Vector3(sideSpeed, 0f, 0f);
                }
                break;
            // Any name not listed above ends the round, including an empty name. The win marker,
            // the dragon ball, the sound, the score copy and the delayed Clearing call run in
            // every such case, while marker placement, the dragon ball animation and destroying
            // the fireball happen only for Cube0 to Cube4.
            default:
                //终点，开始清算
                //提示获胜方块
                SearchUI.Go_Sprite_win.SetActive(true);
                //播放龙珠降落
                searchClass.Go_longzhu.SetActive(true);
                //播放声音
                NGUITools.PlaySound(GlobalClass.MusicInfo.Go_Radio_DragonBallTo);
                //注资
                SearchUI.Label_TodayScore.text = GlobalClass.UserInfo.str_Search_currentTodayScore;
                SearchUI.Label_TotalScore.text = GlobalClass.UserInfo.str_Search_currentTotalScore;
                // Copying current into last makes the next Start of this scene show this round's
                // scores.
                GlobalClass.UserInfo.str_Search_lastTodayScore = GlobalClass.UserInfo.str_Search_currentTodayScore;
                GlobalClass.UserInfo.str_Search_lastTotalScore = GlobalClass.UserInfo.str_Search_currentTotalScore;

                //判断落点位置
                if (GlobalClass.SearchClass.str_colliderName == "Cube0")
                {
                    //提示框
                    SearchUI.Go_Sprite_win.transform.localPosition = new Vector3(-110f, -300f, 0f);
                    //龙珠种植地点
                    searchClass.Go_longzhu.transform.position = new Vector3(searchClass.Go_Cube0.transform.position.x, -2.4f, -7f);
                    // Each slot sets the win marker's x from a fixed table (-110, 0, 106, 212 and
                    // 320 for Cube0 to Cube4) and drops the dragon ball at that cube's x before
                    // playing its animation.
                    searchClass.Go_longzhu.GetComponent<Animation>().Play();
                    //销毁导火线
                    Destroy(searchClass.Go_fireBall);
                }
                else if (GlobalClass.SearchClass.str_colliderName == "Cube1")
                {
                    //提示框
                    SearchUI.Go_Sprite_win.transform.localPosition = new Vector3(0f, -300f, 0f);
                    //龙珠种植地点
                    searchClass.Go_longzhu.transform.position = new Vector3(searchClass.Go_Cube1.transform.position.x, -2.4f, -7f);
                    searchClass.Go_longzhu.GetComponent<Animation>().Play();
                    //销毁导火线
                    Destroy(searchClass.Go_fireBall);
                }
                else if (GlobalClass.SearchClass.str_colliderName == "Cube2")
                {
                    //提示框
                    SearchUI.Go_Sprite_win.transform.localPosition = new Vector3(106f, -300f, 0f);
                    //龙珠种植地点
                    searchClass.Go_longzhu.transform.position = new Vector3(searchClass.Go_Cube2.transform.position.x, -2.4f, -7f);
                    searchClass.Go_longzhu.GetComponent<Animation>().Play();
                    //销毁导火线
                    Destroy(searchClass.Go_fireBall);
                }
                else if (GlobalClass.SearchClass.str_colliderName == "Cube3")
                {
                    //提示框
                    SearchUI.Go_Sprite_win.transform.localPosition = new Vector3(212f, -300f, 0f);
                    //龙珠种植地点
                    searchClass.Go_longzhu.transform.position = new Vector3(searchClass.Go_Cube3.transform.position.x, -2.4f, -7f);
                    searchClass.Go_longzhu.GetComponent<Animation>().Play();
                    //销毁导火线
                    Destroy(searchClass.Go_fireBall);
                }
                else if (GlobalClass.SearchClass.str_colliderName == "Cube4")
                {
                    //提示框
                    SearchUI.Go_Sprite_win.transform.localPosition = new Vector3(320f, -300f, 0f);
                    //龙珠种植地点
                    searchClass.Go_longzhu.transform.position = new Vector3(searchClass.Go_Cube4.transform.position.x, -2.4f, -7f);
                    searchClass.Go_longzhu.GetComponent<Animation>().Play();
                    //销毁导火线
                    Destroy(searchClass.Go_fireBall);
                }
                //清算面板
                Invoke("Clearing", 2f);
                break;
        }
    }

    //显示清算面板
    private void Clearing()
    {
        // Invoke calls this by name two seconds after landing, so renaming the method breaks the
        // delayed call. It shows the same current scores that were written to the search labels at
        // landing.
        ClearingUI.Go_ClearingPanel.SetActive(true);

        ClearingUI.Label_TotalScore.text = GlobalClass.UserInfo.str_Search_currentTotalScore;
        ClearingUI.Label_TodayScore.text = GlobalClass.UserInfo.str_Search_currentTodayScore;
    }

    #region 注册按钮方法
   
    /// <summary>
    /// 点击下注按钮
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_BeginSearchClick(GameObject go)
    {
        //发送json事件，选择龙珠位置
        OnBeginPress();
        
    }
    /// <summary>
    /// 点击提示框确定按钮
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_TipsSureClick(GameObject go)
    {
        //清除登录页面的账号，密码文本信息
        GlobalClass.LoginClass.isclearEdit = true;

        // Reports the level as failed before loading the login scene.
        PluginsSDK.FailLevel("Search_Phone");

        //返回登录界面
        Application.LoadLevel("1_Login");

    }
    /// <summary>
    /// 点击回到大厅按钮
    /// </summary>
    /// <param name="go"></param>
    void OnBtn_BackHallClick(GameObject go)
    {
        //发送json事件，再需求图腾
        JsonEvent.SendJsonMsg(MsgID.BSFB.EXIT_BSFB);
        // Sends EXIT_BSFB before leaving, then reports the level as finished and loads the hall
        // scene.
        PluginsSDK.FinishLevel("Search_Phone");
        //跳转到大厅场景
        Application.LoadLevel("2_Hall");
    }
    #endregion

    /// <summary>
    /// 和服务器的连接。
    /// 提示面版
    /// </summary>
    public void TestConnection()
    {
        // Shows the tips panel with cause "3" and a zeroed timer, then starts ShowTip by name, so
        // the coroutine's name must stay as it is.
        TipsUI.TipsPanel.SetActive(true);
        searchClass.isshowTip = true;
        searchClass.str_errorCause = "3";
        searchClass.f_publicTime = 0f;
        StartCoroutine("ShowTip");
    }
    /// <summary>
    /// Each pass waits one frame. While isshowTip holds, it writes the disconnect text and adds the
    /// frame's delta time; once more than 3 seconds have built up, it clears isshowTip and the
    /// timer. Causes "2" and "3" show the same text and share the 3-second limit.
    /// </summary>
    IEnumerator ShowTip()
    {
        yield return null;

        if (searchClass.isshowTip)
        {
            if (searchClass.str_errorCause == "2")
            {
                TipsUI.Label_Tips.text = "您已断线，请重新登录";
            }
            else if(searchClass.str_errorCause == "3")
            {
                TipsUI.Label_Tips.text = "您已断线，请重新登录";
            }

            searchClass.f_publicTime += Time.deltaTime;
            if (searchClass.str_errorCause == "2" || searchClass.str_errorCause == "3")
            {
                if (searchClass.f_publicTime > 3f)
                {
                    searchClass.isshowTip = false;
                    searchClass.f_publicTime = 0;
                    StopCoroutine("ShowTip");
                }
            }
        }
        StartCoroutine("ShowTip");
    }
    /// <summary>
    /// 数据的接受
    /// </summary>
    /// <param name="dataObj"></param>
    public void OnExtensionResponse(SocketClass.MessageStruct dataObj)//回调方法中更新界面
    {
        // Only bodies containing '%' are handled; others are ignored. Splitting with
        // RemoveEmptyEntries drops empty fields, so an empty field shifts every later index down
        // by one.
        string str_BodyContent = ComClass.ByteToString(dataObj.Data);
        if (str_BodyContent.Contains("%"))
        {
            string[] str_Array = str_BodyContent.Split(new Char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);
            switch (dataObj.MainID.ToString())
            {
                //寻回失落的宝藏--开始下注
                case "103":
                    // For main ID 103, field 2 is the chosen option string, and fields 3 and 4 are
                    // the current today and total scores, which are shown only when the ball
                    // lands.
                    GlobalClass.UserInfo.str_Search_currentTodayScore = str_Array[3];
                    GlobalClass.UserInfo.str_Search_currentTotalScore = str_Array[4];
                    for (int i = 0; i < 5; i++)
                    {
                        // The target slot is the index of field 2 in the shuffled
                        // str_dragonOption. For example, if the labels read A, B, C, D, E and
                        // field 2 is "D", int_targetPos becomes 3. With no match, int_targetPos
                        // keeps its earlier value.
                        if (GlobalClass.SearchClass.str_dragonOption[i] == str_Array[2])
                        {                           
                            searchClass.int_targetPos = i;
                            break;
                        }
                    }
                    // Setting the flag hands the rest of the work to Update, which builds the path
                    // and wakes the ball on the main loop.
                    searchClass.issearchBegin = true;
                    break;
                case "10002":
                    // Main ID 10002 shows the tips panel with its confirm button, whose handler
                    // returns to the login scene.
                    TipsUI.TipsPanel.SetActive(true);//典型的重复登录操作  需要向用户显示提示
                    TipsUI.Label_Tips.text = "本账号已在其他地方登录，如果不是本人操作，请及时修改密码并保护账号信息。";
                    TipsUI.Btn_TipsSure.SetActive(true);//在经过确定后  返回到主界面登陆信息为空
                    break;
            }
        }

    }
}
