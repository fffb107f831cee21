/*
 * Sets up the phone game panel. Awake stores the instance in a static field and builds the scene
 * UI and button handlers. Start then loads the saved video keys for the last account, sets the
 * frame rate and piece speed, and runs the initial set-up. It also starts the MyUpdate coroutine.
 * For a newbie account, Start puts the panel into a guided state with most buttons hidden and
 * starts the NewBie coroutine, which continues the guide three seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GamePanelController_Phone : MonoBehaviour
{

    #region BackAll

    private List<GameObject> PanelList = new List<GameObject>();
    private List<GameObject> pieceList = new List<GameObject>();
    /// <summary>
    /// Unlike the other lists, this one has no initializer and starts null, so it must be assigned
    /// before any use.
    /// </summary>
    private List<GameObject> groupBallanceList;

    private List<GameObject> aniList = new List<GameObject>();

    private List<GameObject> LoudSpeakerList_Game = new List<GameObject>();
    private List<string> LoudSpeakerList_StrGame = new List<string>();
    private List<GameObject> Go_RanklistInfoList_CFPH = new List<GameObject>();
    private List<GameObject> Go_RanklistInfoList_JRXYX = new List<GameObject>();
    private List<GameObject> Go_RanklistInfoList_ZRXYX = new List<GameObject>();
    private List<GameObject> Go_RanklistInfoList_LJJ = new List<GameObject>();
    private List<GameObject> Go_RanklistInfoList_GDJ = new List<GameObject>();
    private List<string> VedioKeyList = new List<string>();

    private int int_Page;
    private int int_Ranking;
    /// <summary>
    /// Set in Awake, so whichever instance ran Awake last is the one this field refers to.
    /// </summary>
    public static GamePanelController_Phone gamepanelcontroller;

    private string str_NewBit_102;
    private int int_NewBitID = 1;
    private UISlider _slider;

    public UIElement_Phone.ExitElement ExitUI = new UIElement_Phone.ExitElement();
    public UIElement_Phone.GameElement GameUI = new UIElement_Phone.GameElement();
    public UIElement_Phone.HelpElement HelpUI = new UIElement_Phone.HelpElement();
    public UIElement_Phone.SettingElement SettingUI = new UIElement_Phone.SettingElement();
    public UIElement_Phone.TipsElement TipsUI = new UIElement_Phone.TipsElement();
    public UIElement_Phone.ClearingElement ClearingUI = new UIElement_Phone.ClearingElement();
    public UIElement_Phone.TaskElement TaskUI = new UIElement_Phone.TaskElement();
    public UIElement_Phone.ExitSurePanelElement ExitSureUI = new UIElement_Phone.ExitSurePanelElement();
    public UIElement_Phone.RanklistElement RanklistUI = new UIElement_Phone.RanklistElement();
    public UIElement_Phone.UpLoadingElement UpLoadingUI = new UIElement_Phone.UpLoadingElement();
    public GlobalClass.GameClass gameClass = new GlobalClass.GameClass();

    public static List<GameObject> Btn_MyLikeOrUnLikeList = new List<GameObject>();
    private GameObject Go_PropsPanel;
    #endregion

    /// <summary>
    /// Awake runs before Start, so the static reference and the UI set-up are ready before Start
    /// reads any GameUI element.
    /// </summary>
    void Awake()
    {
        gamepanelcontroller = this;
        GameUI_InitScene();
        Game_AddButtonEnvent();
    }
    //==========================================
    void Start()
    {
        /*获取视频KEY*/
        string[] strs = SaveDate.GetString(GlobalClass.UserInfo.str_lastUserAccount + "MyVedioKey").Split(new char[] { '&' }, System.StringSplitOptions.RemoveEmptyEntries);
        // The saved value holds all keys joined by '&'. RemoveEmptyEntries drops empty pieces, so
        // "a&&b&" gives the two keys "a" and "b", and an empty saved value adds nothing.
        for (int i = 0; i < strs.Length; i++)
        {
            VedioKeyList.Add(strs[i]);
        }
        /*获取视频KEY*/

        /*调试帧率*/
        Application.targetFrameRate = 40;
        // Caps rendering at 40 frames per second and starts pieces at the slow speed before the
        // game set-up below runs.
        PieceSpeed.SetSlowSpeed();
        /*调试帧率*/
        /*统计场景时间段*/
        PluginsSDK.StartLevel("Game_Phone");
        /*统计场景时间段*/

        Game_InitSet();
        Show_Go_Label_Line();
        UpdatePropsAmount();
        isshowPropsBtn();

        // The coroutine is started by its name string, which also lets StopCoroutine("MyUpdate")
        // stop it by the same name.
        StartCoroutine("MyUpdate");

        GameUI.Go_Hand_NewBie.SetActive(false);
        GameUI.Go_Tips_NewBie.SetActive(false);

        // The level background is shown by default and is hidden again further down for a newbie.
        GameUI.Bg_GameLevel.gameObject.SetActive(true);
        if (GlobalClass.UserInfo.isNewbie == true)
        {
            JsonEvent.SendJsonMsg(MsgID.BSFB.NEWBIE_102MSG);
            #region Newbie1
            // For the guide, the panel shows fixed values instead of the player's real ones: 1
            // line, a total score of 100, a slider at 0.05 and a today score of 0.
            GameUI.Label_Line.text = "1";
            GameUI.Label_TotalScore.text = "100";
            GameUI.Slider_Count.value = 0.05f;
            GameUI.Label_TodayScore.text = "0";
            GameUI.Bg_NewBie.SetActive(true);
            GameBtnCancelDisPlay();
            GameUI.Go_NewBie.SetActive(true);
            GameUI.Go_Sp_NewBie1.SetActive(true);
            GameUI.Go_Sp_NewBie2.SetActive(true);
            GameUI.Btn_NewBieSkip.SetActive(true);
            // These buttons are hidden so that, during the guide, the player can only follow the
            // steps or use the skip button.
            GameUI.Btn_Setting.SetActive(false);
            GameUI.Btn_HelpGame.SetActive(false);
            GameUI.Btn_MyBank.SetActive(false);
            GameUI.Btn_ClubDole.SetActive(false);
            GameUI.Btn_PropsGame.SetActive(false);
            GameUI.Btn_Ranklist.SetActive(false);
            GameUI.Btn_TaskGame.SetActive(false);
            GameUI.Btn_VedioGame.SetActive(false);
            GameUI.Btn_ExitGame.SetActive(false);

            GameUI.Bg_NewBie.transform.localPosition = new Vector3(-12, 135, 0);
            GameUI.Label_NewBie.text = "[00FF00]" + "欢迎闯入新手引导！" + "[-]";

            GameUI.Btn_NewBieBinding.SetActive(false);
            GameUI.Btn_NoBinding.SetActive(false);

            GameUI.Go_Arrow_NewBie.SetActive(false);
            GameUI.Go_Add_NewBie.SetActive(false);
            GameUI.Go_Minus_NewBie.SetActive(false);
            GameUI.Go_Drill_NewBie.SetActive(false);
            GameUI.Go_Bricks_NewBie.SetActive(false);
            GameUI.Go_Jewel_NewBie.SetActive(false);

            GameUI.Bg_GameLevel.gameObject.SetActive(false);

            Show_Go_Label_Line();
            // The next guide step runs in the NewBie coroutine so that it appears after a delay
            // instead of at once.
            StartCoroutine("NewBie");
            #endregion
        }
    }

    /// <summary>
    /// Waits three seconds after Start, then moves the hint bubble and shows the add and minus
    /// markers. It enables the add-line and minus-line buttons and places the arrow at them, so the
    /// player is asked to set the line count to 5.
    /// </summary>
    IEnumerator NewBie()
    {
        yield return new WaitForSeconds(3f);
        GameUI.Bg_NewBie.transform.localPosition = new Vector3(260, 100, 0);
        GameUI.Go_Add_NewBie.SetActive(true);
        GameUI.Go_Minus_NewBie.SetActive(true);
        GameUI.Label_NewBie.text = "[00FF00]" + "点击        或       选择线数到5" + "[-]";
        GameUI.Btn_Addline.GetComponent<UIButton>().isEnabled= true;
        GameUI.Btn_Minusline.GetComponent<UIButton>().isEnabled = true;
        GameUI.Go_Arrow_NewBie.transform.localPosition = new Vector3(336, 25, 0);
        GameUI.Go_Arrow_NewBie.SetActive(true);
    }
}
