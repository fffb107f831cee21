/*
 * Button, toggle and slider handlers for the phone slot-game screen, all acting on the shared
 * GameUI, TipsUI, ExitUI and other panel references and on the gameClass/GlobalClass state. Bet
 * size comes from Slider_Count via ControllerCount (steps of 10, up to 200) or from fixed presets,
 * and line count (1–5) from the add/minus line buttons; OnPayPress then starts a round, either
 * once per click or repeatedly while isAutoPay is set by trusteeship mode. During the newbie
 * tutorial, OnSplitEnd feeds canned BET replies to OnExtensionResponse instead of asking the
 * server, and the add-line and count handlers step the tutorial hints forward until ShowNewBie
 * ends it. Exit, tip and purchase handlers send JsonEvent messages and load the login or hall
 * scene, and the popup close handlers call isTrusteeship to re-enable buttons for the current
 * mode.
 */
using LitJson;
using Client.UIScript;
using System.Collections;
using UnityEngine;

public partial class GamePanelController_Phone : MonoBehaviour
{
    void OnSplitEnd()
    {
        // The previous round's objects are cleared and the balance-removal flag reset before the
        // next bet is built, in both tutorial and normal mode.
        ClearList();
        gameClass.isremoveBallanceObj = false;
        // In the tutorial nothing goes to the server: step n (1–6) picks canned reply n−1, turns
        // '&' into '%', and advances the step, so step 3 plays str_Newbie_102Data[2] and moves to
        // 4. A step outside 1–6 replays whatever str_NewBit_102 already holds.
        if (GlobalClass.UserInfo.isNewbie)
        {
            switch (int_NewBitID)
            {
                case 1:
                    GameUI.Bg_NewBie.SetActive(false);
                    str_NewBit_102 = GlobalClass.GameClass.str_Newbie_102Data[0].Replace('&', '%');
                    int_NewBitID = 2;
                    break;
                case 2:
                    GameUI.Bg_NewBie.SetActive(false);
                    GameUI.Go_Arrow_NewBie.SetActive(false);
                    str_NewBit_102 = GlobalClass.GameClass.str_Newbie_102Data[1].Replace('&', '%');
                    int_NewBitID = 3;
                    break;
                case 3:
                    GameUI.Bg_NewBie.SetActive(false);
                    GameUI.Go_Arrow_NewBie.SetActive(false);
                    str_NewBit_102 = GlobalClass.GameClass.str_Newbie_102Data[2].Replace('&', '%');
                    int_NewBitID = 4;
                    break;
                case 4:
                    GameUI.Go_Arrow_NewBie.SetActive(false);
                    str_NewBit_102 = GlobalClass.GameClass.str_Newbie_102Data[3].Replace('&', '%');
                    int_NewBitID = 5;
                    break;
                case 5:
                    GameUI.Go_Arrow_NewBie.SetActive(false);
                    str_NewBit_102 = GlobalClass.GameClass.str_Newbie_102Data[4].Replace('&', '%');
                    int_NewBitID = 6;
                    break;
                case 6:
                    GameUI.Bg_NewBie.SetActive(false);
                    str_NewBit_102 = GlobalClass.GameClass.str_Newbie_102Data[5].Replace('&', '%');
                    int_NewBitID = 7;
                    break;
            }
            // The canned reply is wrapped as a BET message and handed straight to the normal
            // response handler, so the tutorial round runs through the same code as a server
            // reply.
            SocketClass.MessageStruct message = new SocketClass.MessageStruct();
            message.MainID = MsgID.BSFB.BET;
            message.AssistantID = 0;
            message.Data = ComClass.StringToByte(str_NewBit_102);
            OnExtensionResponse(message);
        }
        else
        {
            // Outside the tutorial the current label texts are sent as the bet, so Label_Count and
            // Label_Line must already hold the values the player chose.
            JsonEvent.getInstance().SendJsonMsg("Count", "Line", GameUI.Label_Count.text, GameUI.Label_Line.text, MsgID.BSFB.BET);
        }
    }
    void OnBtn_TipsSureClick(GameObject go)
    {
        // A pay error takes precedence over str_errorCause: the tip is just closed and the flag
        // cleared.
        if (GlobalPanel.isPayError)
        {
            GlobalPanel.isPayError = false;
            TipsUI.TipsPanel.SetActive(false);
        }
        else
        {
            // Cause "1" opens the score page of the props panel when the shop is shown, then
            // leaves auto-pay and re-enables the manual bet and trusteeship buttons so play can
            // resume by hand.
            if (gameClass.str_errorCause == "1")
            {
                if (GlobalClass.SDKType.bShowShop)
                {
                    OnBtn_PropsGameClick(gameObject);
                }
                gameClass.isAutoPay = false;
                gameClass.isMakeSure = false;
                GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_Trusteeship.GetComponent<UIButton>().isEnabled = true;
                TipsUI.TipsPanel.SetActive(false);
            }
            else if (gameClass.str_errorCause == "30" || gameClass.str_errorCause == "31" || gameClass.str_errorCause == "32" || gameClass.str_errorCause == "33" || gameClass.str_errorCause == "34")
            {
                TipsUI.TipsPanel.SetActive(false);
                // Only cause "30" also refreshes the player's money and VIP state; causes 31–34
                // just close the tip.
                if (gameClass.str_errorCause == "30")
                {
                    JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
                    JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);
                }
            }
            else if (gameClass.str_errorCause == "101")
            {
                // Cause "101" retries a pending purchase; score purchase wins over VIP if both
                // flags are set, and each flag is cleared before the request so a second confirm
                // does not buy twice.
                if (GlobalClass.GameClass.isBuyScore)
                {
                    GlobalClass.GameClass.isBuyScore = false;
                    SendMsgForWebService.SendPayAndroid(GlobalClass.GameClass.str_ScoreIDindex, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, 0, null);
                }
                else if (GlobalClass.GameClass.isBuyVip)
                {
                    GlobalClass.GameClass.isBuyVip = false;
                    SendMsgForWebService.SendPayAndroid(GlobalClass.TaskClass.str_VIPID, GlobalClass.UserInfo.str_UserID, GlobalClass.UserInfo.str_lastUserAccount, 0, null);
                }
                TipsUI.TipsPanel.SetActive(false);
            }
            else
            {
                // Any other cause leaves the game: the login edit fields are marked for clearing,
                // the level is reported as failed, the login scene is loaded and every managed
                // window is destroyed.
                GlobalClass.LoginClass.isclearEdit = true;
                PluginsSDK.FailLevel("Game_Phone");
                Application.LoadLevel("1_Login");
                UIMgr.GetInstance().DestroyAllWindow();
            }
        }
    }

    public void OnPro_WallClick(GameObject go)
    {
        GameUI.Go_WallTips.SetActive(true);
        // Started by name so that OnBtn_CloseWallTipsClick can stop it with StopCoroutine(string),
        // which only halts coroutines started by name; otherwise the tip hides itself after 10
        // seconds.
        StartCoroutine("CloseWallTips");
    }
    public void OnBtn_CloseWallTipsClick(GameObject go)
    {
        GameUI.Go_WallTips.SetActive(false);
        StopCoroutine("CloseWallTips");
    }
    IEnumerator CloseWallTips()
    {
        yield return new WaitForSeconds(10);
        GameUI.Go_WallTips.SetActive(false);
    }

    /// <summary>
    /// Maps the slider's 0–1 value to a bet in steps of 10: value 0.35 gives Round(7)·10 = "70",
    /// and 1 gives "200". Below 0.026 the rounded step would be 0 (0.0255·20 = 0.51 still rounds to
    /// 1, but 0.02·20 rounds to 0), so the slider snaps to 0.05 and the bet to 10.
    /// </summary>
    public void ControllerCount()
    {
        GameUI.Label_Count.text = ((Mathf.Round(GameUI.Slider_Count.value * 20) * 10).ToString());
        if (GameUI.Slider_Count.value < 0.026)
        {
            GameUI.Slider_Count.value = 0.05f;
            GameUI.Label_Count.text = "10";
        }
        // Every line label shows the same per-line bet.
        for (int i = 0; i < GameUI.Go_Label_Line.Length; i++)
        {
            GameUI.Go_Label_Line[i].GetComponent<UILabel>().text = GameUI.Label_Count.text;
        }
        // In the tutorial the bet is capped at 20; reaching it disables the other game buttons,
        // keeps only the bet button enabled and moves the hint and arrow to it. The text must
        // parse as an integer, which the code above guarantees.
        if (GlobalClass.UserInfo.isNewbie && int.Parse(GameUI.Label_Count.text) >= 20)
        {
            GameUI.Label_Count.text = "20";
            for (int i = 0; i < GameUI.Go_Label_Line.Length; i++)
            {
                GameUI.Go_Label_Line[i].GetComponent<UILabel>().text = "20";
            }
            GameBtnCancelDisPlay();
            GameUI.Go_Hand_NewBie.SetActive(false);
            GameUI.Go_Arrow_NewBie.SetActive(true);
            GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = true;
            GameUI.Bg_NewBie.transform.localPosition = new Vector3(221f, -30f, 0f);
            GameUI.Go_Arrow_NewBie.transform.localPosition = new Vector3(226f, -100f, 0f);
            GameUI.Label_NewBie.text = "[00FF00]开始投注[-]";
        }
    }
    /// <summary>
    /// Only moves the slider by one step (0.05 = one bet unit of 10); the labels follow when
    /// ControllerCount runs. At the top (1) it wraps round to the lowest step.
    /// </summary>
    void OnBtn_AddcountClick(GameObject go)
    {
        if (GameUI.Slider_Count.value < 1f)
        {
            GameUI.Slider_Count.value += 0.05f;
        }
        else
        {
            GameUI.Slider_Count.value = 0.05f;
        }
    }
    void OnBtn_MinuscountClick(GameObject go)
    {
        // 0.074 lies between the lowest step 0.05 and the next 0.1, so float drift in the slider
        // value cannot skip the wrap; from the lowest step it wraps to the top value 1.
        if (GameUI.Slider_Count.value > 0.074f)
        {
            GameUI.Slider_Count.value -= 0.05f;
        }
        else
        {
            GameUI.Slider_Count.value = 1f;
        }
    }
    /// <summary>
    /// Shows the first N line labels with the active line sprite and hides the rest with the
    /// inactive one; with Label_Line "3" and five slots, indices 0–2 are shown and 3–4 hidden.
    /// Label_Line must hold an integer, as int.Parse throws otherwise.
    /// </summary>
    public void Show_Go_Label_Line()
    {
        for (int i = 0; i < GameUI.Go_Label_Line.Length; i++)
        {
            if (i < int.Parse(GameUI.Label_Line.text))
            {
                GameUI.Go_Label_Line[i].SetActive(true);
                GameUI.Go_Sprite_Line[i].GetComponent<UISprite>().spriteName = "Sprite_Line01";
            }
            else
            {
                GameUI.Go_Label_Line[i].SetActive(false);
                GameUI.Go_Sprite_Line[i].GetComponent<UISprite>().spriteName = "Sprite_Line02";
            }
        }
    }
    void OnBtn_AddlineClick(GameObject go)
    {
        // Line count is capped at 5; the display is refreshed either way.
        if (int.Parse(GameUI.Label_Line.text) < 5)
        {
            GameUI.Label_Line.text = (int.Parse(GameUI.Label_Line.text) + 1).ToString();
        }
        Show_Go_Label_Line();
        // In the tutorial, reaching 5 lines unlocks the bet-size controls (buttons, slider
        // collider, foreground and thumb) and moves the hint to the slider.
        if (GlobalClass.UserInfo.isNewbie && GameUI.Label_Line.text == "5")
        {
            GameBtnCancelDisPlay();
            GameUI.Go_Add_NewBie.SetActive(false);
            GameUI.Go_Minus_NewBie.SetActive(false);
            GameUI.Go_Hand_NewBie.SetActive(true);
            GameUI.Go_Arrow_NewBie.SetActive(false);
            GameUI.Btn_Addcount.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_Minuscount.GetComponent<UIButton>().isEnabled = true;
            GameUI.Slider_Count.gameObject.GetComponent<BoxCollider>().enabled = true;
            GameUI.Slider_Count.gameObject.GetComponent<UISlider>().enabled = true;
            GameUI.Slider_Count.transform.Find("Foreground").gameObject.SetActive(true);
            GameUI.Slider_Count.transform.Find("Thumb").gameObject.SetActive(true);
            GameUI.Bg_NewBie.transform.localPosition = new Vector3(48f, -70f, 0f);
            GameUI.Label_NewBie.text = "[00FF00]拖动滑块选择单线点数！[-]";
        }
    }
    void OnBtn_MinuslineClick(GameObject go)
    {
        // Line count never drops below 1.
        if (int.Parse(GameUI.Label_Line.text) > 1)
        {
            GameUI.Label_Line.text = (int.Parse(GameUI.Label_Line.text) - 1).ToString();
        }
        Show_Go_Label_Line();
    }

    void OnBtn_ExitGameClick(GameObject go)
    {
        ExitUI.Go_ExitPanel.SetActive(true);
        // The exit panel shows copies of the game screen's total and today scores at the moment it
        // opens.
        ExitUI.Label_TotalScore.text = GameUI.Label_TotalScore.text;
        ExitUI.Label_TodayScore.text = GameUI.Label_TodayScore.text;
    }

    void OnBtn_HelpGameClick(GameObject go)
    {
        HelpUI.Go_HelpPanel.SetActive(true);
        // The intro tab is selected and its handler called directly, so the help panel always
        // opens on the intro content.
        HelpUI.Toogle_Introduce.value = true;
        OnToogle_IntroduceClick(gameObject);
    }
    void OnBtn_MyBankClick(GameObject _go)
    {
        // The bank window is created through UIMgr and cast to Win_Bank so it can open straight on
        // its draw-money page.
        Win_Bank win_Bank = (Win_Bank)UIMgr.GetInstance().AddNewWindow(new Client.UIScript.Intent(typeof(Win_Bank)));
        win_Bank.ShowDrawMoneyPanel();
    }
    void OnBtn_ClubDoleClick(GameObject _go)
    {
        // str_ClubMsgRet must parse as an integer; at zero or below the dole panel is not opened,
        // and instead error cause "1001" is recorded and isShowPropsTips raised.
        if (int.Parse(GlobalClass.ClubClass.str_ClubMsgRet) <= 0)
        {
            gameClass.str_errorCause = "1001";
            gameClass.isShowPropsTips = true;
            return;
        }
        ClubDolePanel.clubDolePanel.ShowClubDolePanel(GameUI.Label_TotalScore.text);
    }
    void OnBtn_ShopGameClick(GameObject _go)
    {
        PropsPanel.PropsUI.Go_PropsPanel.SetActive(true);
        PropsPanel.PropsUI.Toggle_GameProps.value = true;
        PropsPanel.OnToggle_GamePropsClick(gameObject);
        // The props panel shows the last total minus today's score, e.g. 1500 − 300 = "1200"; both
        // strings must parse as integers.
        PropsPanel.PropsUI.Label_Props_TotalScore.text = (int.Parse(GlobalClass.UserInfo.str_Game_lastTotalScore) - int.Parse(GlobalClass.UserInfo.str_Game_lastTodayScore)).ToString();
        PropsPanel.PropsUI.Label_Props_NickName.text = GlobalClass.UserInfo.str_UserNickname;
    }

    /// <summary>
    /// Differs from OnBtn_PropsGameClick only in the page opened: game props here, game score
    /// there.
    /// </summary>
    void OnBtn_VedioGameClick(GameObject _go)
    {
        VedioPanel.vedioPanel.VedioUI.Go_VedioPanel.SetActive(true);
        if (GameUI.Go_VedioTip1.activeSelf)
        {
            GameUI.Go_VedioTip1.SetActive(false);
        }
        gameClass.isPlayVedio = true;
        // A fresh three-element copy of the brick values is taken each time the video opens, so
        // they can be compared or restored after playback; f_brickArray needs at least three
        // entries.
        gameClass.f_brickBeforeVedio = new float[3];
        gameClass.f_brickBeforeVedio[0] = GlobalClass.GameClass.f_brickArray[0];
        gameClass.f_brickBeforeVedio[1] = GlobalClass.GameClass.f_brickArray[1];
        gameClass.f_brickBeforeVedio[2] = GlobalClass.GameClass.f_brickArray[2];
        VedioPanel.vedioPanel.InitOpenVedioPanel();
        // The video panel always opens on the public-video tab with the per-person share label
        // hidden.
        VedioPanel.vedioPanel.VedioUI.Tg_PublicVedio.GetComponent<UIToggle>().value = true;
        VedioPanel.vedioPanel.VedioUI.Label_ShareVedioByPeople.gameObject.SetActive(false);
    }

    void OnBtn_PropsGameClick(GameObject go)
    {
        PropsPanel.PropsUI.Go_PropsPanel.SetActive(true);
        PropsPanel.PropsUI.Toggle_GameScore.value = true;
        PropsPanel.OnToggle_GameScoreClick(gameObject);
        PropsPanel.PropsUI.Label_Props_TotalScore.text = (int.Parse(GlobalClass.UserInfo.str_Game_lastTotalScore) - int.Parse(GlobalClass.UserInfo.str_Game_lastTodayScore)).ToString();
        PropsPanel.PropsUI.Label_Props_NickName.text = GlobalClass.UserInfo.str_UserNickname;
    }

    void OnBtn_TaskGameClick(GameObject _go)
    {
        TaskUI.Go_TaskPanel.SetActive(true);
        // Opening the task panel also asks the server with KEY "0" for the money-receive data.
        JsonEvent.getInstance().SendJsonMsg("KEY", "0", MsgID.BSFB.RECEIVE_MONEY);
    }

    void OnBtn_SettingClick(GameObject go)
    {
        SettingUI.Go_SettingPanel.SetActive(true);
    }

    void OnBtn_SoltHelpClick(GameObject _go)
    {
        GameUI.Go_SlotHelpPanel.SetActive(true);
    }

    void OnBtn_CloseSlotHelpClick(GameObject _go)
    {
        GameUI.Go_SlotHelpPanel.SetActive(false);
    }

    void OnBtn_RanklistClick(GameObject _go)
    {
        // The rows already liked today (173) are asked again, so the rebuilt board disables them.
        JsonEvent.SendJsonMsg(MsgID.BSFB.CHECK_LIKE_UNLIKEINFO);
        RanklistUI.Go_RanklistPanel.SetActive(true);
        // The fourth tab is selected and its handler called so the board is filled straight away.
        RanklistUI.Toggle_Ranklist[3].value = true;
        OnToggle_RanklistClick(RanklistUI.Toggle_Ranklist[3].gameObject);
    }
    /// <summary>
    /// Closes the super-bet box the same way as the closed branch of OnBtn_SuperBetClick, but first
    /// stops any left move still running so the two moves do not fight.
    /// </summary>
    void OnBtn_SuperBetSpriteClick(GameObject _go)
    {
        GameBtnDisPlay();
        StopCoroutine("MoveLeft_SuperBet");
        StartCoroutine("MoveRight_SuperBet");
        GameUI.Btn_SuperBetSprite.SetActive(false);
        GameUI.Go_SuperBetBoxClider.SetActive(false);
    }

    /// <summary>
    /// x == 218 means the button has fully slid out. Anywhere else (closed or still moving) the box
    /// opens: overlay and collider shown, other game buttons disabled except this one, and the
    /// slide reversed. At 218 the left move has already finished, so only the right move is
    /// started.
    /// </summary>
    void OnBtn_SuperBetClick(GameObject _go)
    {
        if (GameUI.Btn_SuperBet.transform.localPosition.x != 218)
        {
            GameUI.Btn_SuperBetSprite.SetActive(true);
            GameUI.Go_SuperBetBoxClider.SetActive(true);
            GameBtnCancelDisPlay();
            GameUI.Btn_SuperBet.GetComponent<UIButton>().isEnabled = true;
            StopCoroutine("MoveRight_SuperBet");
            StartCoroutine("MoveLeft_SuperBet");
        }
        else
        {
            GameBtnDisPlay();
            StartCoroutine("MoveRight_SuperBet");
            GameUI.Btn_SuperBetSprite.SetActive(false);
            GameUI.Go_SuperBetBoxClider.SetActive(false);
        }
    }
    /// <summary>
    /// Each run waits one frame, moves at most 10 units toward x 218, y −17, and restarts itself by
    /// name until it arrives; starting by name lets StopCoroutine("MoveLeft_SuperBet") break the
    /// chain. MoveTowards lands exactly on the target, so the exact x compare ends the loop; from x
    /// 418 this takes 20 frames.
    /// </summary>
    IEnumerator MoveLeft_SuperBet()
    {
        yield return null;
        GameUI.Btn_SuperBet.transform.localPosition = Vector3.MoveTowards(GameUI.Btn_SuperBet.transform.localPosition, new Vector3(218f, -17f, 0f), 10f);
        if (GameUI.Btn_SuperBet.transform.localPosition.x != 218)
        {
            StartCoroutine("MoveLeft_SuperBet");
        }
    }
    /// <summary>
    /// Same frame-by-frame chain toward the resting x stored in f_SuperBetLocalPosition_x.
    /// </summary>
    IEnumerator MoveRight_SuperBet()
    {
        yield return null;
        GameUI.Btn_SuperBet.transform.localPosition = Vector3.MoveTowards(GameUI.Btn_SuperBet.transform.localPosition, new Vector3(GlobalClass.GameClass.f_SuperBetLocalPosition_x, -17f, 0f), 10f);
        if (GameUI.Btn_SuperBet.transform.localPosition.x != GlobalClass.GameClass.f_SuperBetLocalPosition_x)
        {
            StartCoroutine("MoveRight_SuperBet");
        }
    }
    void OnBtn_MakeSureClick(GameObject go)
    {
        // A round starts only while the bet button is enabled, so clicks during a round or a
        // locked tutorial step are ignored.
        if (GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled)
        {
            OnPayPress();
        }
    }
    /// <summary>
    /// Enters auto-play: the manual bet and trusteeship buttons are hidden and cancel shown, and
    /// the controls that spend or move money, plus every prop buy button, are disabled with their
    /// tip labels shown.
    /// </summary>
    void OnBtn_TrusteeshipClick(GameObject go)
    {
        GameUI.Btn_Trusteeship.SetActive(false);
        GameUI.Btn_MakeSure.SetActive(false);
        GameUI.Btn_TrusteeshipCancel.SetActive(true);
        GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = false;
        GameUI.Btn_Trusteeship.GetComponent<UIButton>().isEnabled = false;
        GameUI.Btn_SuperBet.GetComponent<UIButton>().isEnabled = false;
        GameUI.Btn_VedioGame.GetComponent<UIButton>().isEnabled = false;
        GameUI.Btn_MyBank.GetComponent<UIButton>().isEnabled = false;
        GameUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled = false;
        for (int i = 0; i < PropsPanel.List_BtnBuyProps.Count; i++)
        {
            PropsPanel.List_BtnBuyProps[i].GetComponent<UIButton>().isEnabled = false;
        }
        for (int i = 0; i < PropsPanel.List_Label_Tips.Count; i++)
        {
            PropsPanel.List_Label_Tips[i].SetActive(true);
        }
        // The trusteeship notice is shown only to players below level 3; str_UserLevel must parse
        // as an integer.
        if (int.Parse(GlobalClass.UserInfo.str_UserLevel) < 3)
        {
            GameUI.Go_Bg_Trusteeship.SetActive(true);
        }
        // isAutoPay must be set before the first OnPayPress, and the piece animation is sped up
        // for auto rounds.
        gameClass.isAutoPay = true;
        PieceSpeed.SetQuickSpeed();
        OnPayPress();
    }

    /// <summary>
    /// Leaves auto-play: buttons back to manual mode, notice hidden, isAutoPay cleared and the slow
    /// piece speed restored.
    /// </summary>
    void OnBtn_TrusteeshipCancelClick(GameObject go)
    {
        GameUI.Btn_TrusteeshipCancel.SetActive(false);
        GameUI.Btn_Trusteeship.SetActive(true);
        GameUI.Btn_MakeSure.SetActive(true);
        GameBtnDisPlay();
        GameUI.Go_Bg_Trusteeship.SetActive(false);
        gameClass.isAutoPay = false;
        PieceSpeed.SetSlowSpeed();
    }
    void OnBtn_CloseTrusteeshipClick(GameObject _go)
    {
        GameUI.Go_Bg_Trusteeship.SetActive(false);
    }
    /// <summary>
    /// Re-enables buttons after a popup closes, according to the current mode. In manual mode with
    /// a bet in progress (isMakeSure) only the non-bet buttons come back, leaving MakeSure and
    /// trusteeship as they are; with no bet in progress all game buttons are restored. In auto mode
    /// the cancel button and the non-bet buttons are enabled.
    /// </summary>
    public void isTrusteeship()
    {
        if (GameUI.Btn_Trusteeship.activeSelf)
        {
            if (gameClass.isMakeSure)
            {
                GameUI.Btn_HelpGame.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_MyBank.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_Setting.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_PropsGame.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_TaskGame.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_ExitGame.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_Ranklist.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_Addline.GetComponent<UIButton>().isEnabled = true;
                GameUI.Btn_Minusline.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                GameBtnDisPlay();
            }
        }
        if (GameUI.Btn_TrusteeshipCancel.activeSelf)
        {
            GameUI.Btn_TrusteeshipCancel.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_HelpGame.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_MyBank.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_Ranklist.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_ExitGame.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_Setting.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_PropsGame.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_TaskGame.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_Addline.GetComponent<UIButton>().isEnabled = true;
            GameUI.Btn_Minusline.GetComponent<UIButton>().isEnabled = true;
        }
    }

    void OnLoudSpeakerBgClick(GameObject _go)
    {
        debug.Log(GameUI.Go_Sprite_LoudSpeakerBg.GetComponent<UISprite>().pixelSize);
        debug.Log(GameUI.Go_Sprite_LoudSpeakerBg.GetComponent<UISprite>().localSize);
        // The slider value works as the open amount of the loudspeaker strip: at or below 0.02 it
        // is closed, at 1 fully open; in between it is still animating and clicks do nothing. The
        // slider is kept in _slider for SpeakerOpen and SpeakerClose.
        _slider = GameUI.Go_Sprite_LoudSpeakerBg.transform.Find("GameObject").GetComponent<UISlider>();
        if (_slider.value <= 0.02f)
        {
            // Opening widens the click collider to the full 366-wide strip at once, and the text
            // panel appears only when SpeakerOpen reaches 1.
            InvokeRepeating("SpeakerOpen", 0, 0.001f);
            GameUI.Go_Sprite_LoudSpeakerBg.GetComponent<BoxCollider>().size = new Vector3(366f, 76f, 1f);
            GameUI.Go_Sprite_LoudSpeakerBg.GetComponent<BoxCollider>().center = new Vector3(183f, 0f, 0f);
        }
        else if (_slider.value >= 1f)
        {
            // Closing hides the panel and shrinks the collider to the 60-wide button right away,
            // then lets SpeakerClose slide it down.
            InvokeRepeating("SpeakerClose", 0, 0.001f);
            GameUI.Go_LoudSpeakerPanel.SetActive(false);
            GameUI.Go_Sprite_LoudSpeakerBg.GetComponent<BoxCollider>().size = new Vector3(60f, 76f, 1f);
            GameUI.Go_Sprite_LoudSpeakerBg.GetComponent<BoxCollider>().center = new Vector3(30f, 0f, 0f);
        }
    }
    /// <summary>
    /// Runs repeatedly from InvokeRepeating, 0.01 per call, and cancels itself once the value is
    /// back at or below 0.02, the same threshold the click handler treats as closed.
    /// </summary>
    void SpeakerClose()
    {
        _slider.value -= 0.01f;
        if (_slider.value <= 0.02f)
        {
            CancelInvoke("SpeakerClose");
        }
    }
    /// <summary>
    /// Counterpart of SpeakerClose: steps up 0.01 per call and, at 1, stops and shows the panel.
    /// </summary>
    void SpeakerOpen()
    {
        _slider.value += 0.01f;
        if (_slider.value >= 1f)
        {
            CancelInvoke("SpeakerOpen");
            GameUI.Go_LoudSpeakerPanel.SetActive(true);
        }
    }

    void OnToggle_CountClick(GameObject _go)
    {
        // Toggle indices 0–3 map to fixed bets 500, 1000, 2000 and 5000. If several were on, the
        // last checked wins; if none is on, the label keeps its value but is still copied to every
        // line label.
        for (int i = 0; i < GameUI.Toggle_Count.Length; i++)
        {
            if (GameUI.Toggle_Count[i].value)
            {
                if (i == 0)
                {
                    GameUI.Label_Count.text = "500";
                }
                else if (i == 1)
                {
                    GameUI.Label_Count.text = "1000";
                }
                else if (i == 2)
                {
                    GameUI.Label_Count.text = "2000";

                }
                else if (i == 3)
                {
                    GameUI.Label_Count.text = "5000";
                }
            }
        }
        for (int i = 0; i < GameUI.Go_Label_Line.Length; i++)
        {
            GameUI.Go_Label_Line[i].GetComponent<UILabel>().text = GameUI.Label_Count.text;
        }
    }
    void OnBtn_NewBieBindingClick(GameObject _go)
    {
        BindingPanel.bindingPanel.BindingUI.Go_BindingPanel.SetActive(true);
    }
    /// <summary>
    /// Hides both binding buttons and shows a notice for 4 seconds before ending the tutorial
    /// through ShowNewBie.
    /// </summary>
    void OnBtn_NoBindingClick(GameObject _go)
    {
        StartCoroutine("SkipNewBie");
        GameUI.Btn_NewBieBinding.SetActive(false);
        GameUI.Btn_NoBinding.SetActive(false);
    }
    IEnumerator SkipNewBie()
    {
        GameUI.Label_NewBie.text = "[00FF00]如果想要获取点数,可以在\n\r游戏大厅界面继续绑定。[-]";
        yield return new WaitForSeconds(4f);
        ShowNewBie();
    }
    /// <summary>
    /// Ends the tutorial and switches to normal play: the skip is reported to the server, the first
    /// brick value reset to 15 and redrawn, the game total taken from the hall total and today's
    /// score set to "0".
    /// </summary>
    public void ShowNewBie()
    {
        JsonEvent.SendJsonMsg(MsgID.BSFB.NEWBIE_SKIP);
        GameUI.Go_NewBie.SetActive(false);
        GameBtnDisPlay();
        GlobalClass.GameClass.f_brickArray[0] = 15f;
        ShowBrick();
        GlobalClass.UserInfo.str_Game_lastTotalScore = GlobalClass.UserInfo.str_Hall_totalScore;
        GameUI.Label_WinningScore.gameObject.SetActive(false);
        ClearList();
        GlobalClass.UserInfo.str_Game_lastTodayScore = "0";
        UpdateLastScore();
        // isNewbie must be cleared before the OnBtn_AddlineClick call at the end, so its tutorial
        // branch does not run again.
        GlobalClass.UserInfo.isNewbie = false;
        GameUI.Btn_NewBieSkip.SetActive(false);
        GameUI.Btn_NewBieBinding.SetActive(false);
        GameUI.Btn_NoBinding.SetActive(false);
        GameUI.Btn_Setting.SetActive(true);
        GameUI.Btn_HelpGame.SetActive(true);
        GameUI.Btn_MyBank.SetActive(true);
        GameUI.Btn_ClubDole.SetActive(true);
        // The props button is shown only when the SDK allows the shop; every other regular button
        // is shown unconditionally.
        GameUI.Btn_PropsGame.SetActive(GlobalClass.SDKType.bShowShop);
        GameUI.Btn_Ranklist.SetActive(true);
        GameUI.Btn_SuperBet.SetActive(true);
        GameUI.Btn_TaskGame.SetActive(true);
        GameUI.Btn_VedioGame.SetActive(true);
        GameUI.Btn_ExitGame.SetActive(true);
        GameUI.Bg_GameLevel.gameObject.SetActive(true);
        // Lines are set to 5 and OnBtn_AddlineClick(null) is called only to refresh the line
        // display; the cap keeps the count at 5.
        GameUI.Label_Line.text = "5";
        OnBtn_AddlineClick(null);
    }
    void OnBtn_NewBieSkipClick(GameObject go)
    {
        ShowNewBie();
        // After the tutorial ends, the binding panel opens only when int_OpenBinding is 1; 0 and
        // any other value open nothing.
        if (GlobalClass.HallClass.int_OpenBinding == 0)
        { }
        else if (GlobalClass.HallClass.int_OpenBinding == 1)
        {
            BindingPanel.bindingPanel.BindingUI.Go_BindingPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Each prop button is disabled only when its count label reads exactly "0"; any other text,
    /// empty included, enables it.
    /// </summary>
    void isshowPropsBtn()
    {
        if (GameUI.Label_LoudSpeakerAmount.text == "0")
        {
            GameUI.Btn_LoudSpeaker.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            GameUI.Btn_LoudSpeaker.GetComponent<UIButton>().isEnabled = true;
        }
        if (GameUI.Label_LuckyAmount.text == "0")
        {
            GameUI.Btn_Lucky.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            GameUI.Btn_Lucky.GetComponent<UIButton>().isEnabled = true;
        }
    }
    void OnBtn_LoudSpeakerClick(GameObject go)
    {
        GameUI.Go_Props_LoudSpeaker.SetActive(true);
    }
    void OnBtn_LuckyClick(GameObject go)
    {
        GameUI.Go_Props_Lucky.SetActive(true);
    }

    void OnBtn_LoudSpeakerCancelClick(GameObject go)
    {
        GameUI.Go_Props_LoudSpeaker.SetActive(false);
        isTrusteeship();
    }
    void OnBtn_LoudSpeakerSureClick(GameObject go)
    {
        // An empty message is not sent: cause "28" is shown by the ShowTip coroutine without a
        // confirm button, and the input popup stays open.
        if (GameUI.Input_LoudSpeaker.value != string.Empty)
        {
            gameClass.str_LoudSpeaker = GameUI.Input_LoudSpeaker.value;
            // Prop index 0 is the loudspeaker. Its id and text go to the server, and the use is
            // reported to the SDK with price index 0 parsed as a double.
            JsonEvent.getInstance().SendJsonMsg("PropsID", "LoudSpeakerInfo", GlobalClass.GameClass.str_PropsId[0], gameClass.str_LoudSpeaker, MsgID.USER.USE_PROPS);
            PluginsSDK.Use(GlobalClass.GameClass.str_PropsId[0], 1, System.Convert.ToDouble(GlobalClass.GameClass.str_PropsPrices[0]));
            GameUI.Go_Props_LoudSpeaker.SetActive(false);
        }
        else
        {
            TipsUI.TipsPanel.SetActive(true);
            TipsUI.Btn_TipsSure.SetActive(false);
            gameClass.isshowTip = true;
            gameClass.str_errorCause = "28";
            StartCoroutine("ShowTip");
        }
    }
    void OnBtn_LuckySureClick(GameObject go)
    {
        // Prop index 1 is the lucky prop; it needs no input, so it is sent and reported right
        // away.
        JsonEvent.getInstance().SendJsonMsg("PropsID", GlobalClass.GameClass.str_PropsId[1], MsgID.USER.USE_PROPS);
        PluginsSDK.Use(GlobalClass.GameClass.str_PropsId[1], 1, System.Convert.ToDouble(GlobalClass.GameClass.str_PropsPrices[1]));
        GameUI.Go_Props_Lucky.SetActive(false);
    }
    void OnBtn_LuckyCancelClick(GameObject go)
    {
        GameUI.Go_Props_Lucky.SetActive(false);
        isTrusteeship();
    }
    void OnBtn_CloseExitClick(GameObject go)
    {
        ExitUI.Go_ExitPanel.SetActive(false);
        isTrusteeship();
    }
    void OnBtn_GiveUpExitClick(GameObject go)
    {
        ExitSureUI.Go_ExitSurePanel.SetActive(true);
        GlobalClass.GameClass.isOpenExitSurePanel = true;
    }
    void OnBtn_KeepExitClick(GameObject go)
    {
        // Leaves to the hall and keeps the game (SAVEGAME_EXIT). CancelInvoke stops every pending
        // invoke on this behaviour, such as the speaker animation, before the scene changes.
        ClearList();
        JsonEvent.SendJsonMsg(MsgID.BSFB.SAVEGAME_EXIT);
        CancelInvoke();
        PluginsSDK.FailLevel("Game_Phone");
        Application.LoadLevel("2_Hall");
    }
    void OnBtn_ExitSureClick(GameObject _go)
    {
        ClearList();
        if (gameClass.isAutoPay)
        {
            gameClass.isAutoPay = false;
        }
        // Leaves to the hall and gives up the game: auto-play is turned off first, then
        // GIVE_UP_EXIT is sent.
        JsonEvent.SendJsonMsg(MsgID.BSFB.GIVE_UP_EXIT);
        CancelInvoke();
        PluginsSDK.FailLevel("Game_Phone");
        Application.LoadLevel("2_Hall");
    }
    void OnBtn_ExitCancelClick(GameObject _go)
    {
        ExitSureUI.Go_ExitSurePanel.SetActive(false);
        GlobalClass.GameClass.isOpenExitSurePanel = false;
        // Stops the CloseExitSurePanel coroutine, started by name outside this code, so it cannot
        // act on the panel after it is closed.
        StopCoroutine("CloseExitSurePanel");
    }
    void OnThumb_SurePress(GameObject go, bool state)
    {
        if (state)
        { 
        }
        else if (!state)
        {
            // Only on release does anything happen. A slider dragged fully to 1 counts as
            // confirmation and sends both the by-user give-up and the general give-up before going
            // to the hall; any lower value snaps the slider back to 0.
            if (ExitSureUI.Slider_Exit.value == 1f)
            {
                Debug.Log("2222222");
                ClearList();
                if (gameClass.isAutoPay)
                {
                    gameClass.isAutoPay = false;
                }
                JsonEvent.SendJsonMsg(MsgID.BSFB.GIVE_UP_EXIT_BYUSER);
                JsonEvent.SendJsonMsg(MsgID.BSFB.GIVE_UP_EXIT);
                CancelInvoke();
                PluginsSDK.FailLevel("Game_Phone");
                Application.LoadLevel("2_Hall");
            }
            else if (ExitSureUI.Slider_Exit.value < 1f)
            {
                Debug.Log("1111111");
                ExitSureUI.Slider_Exit.value = 0f;
            }
        }
    }

    /// <summary>
    /// Brings the music and sound toggles in line with the stored switch state, so the settings
    /// panel matches what is playing.
    /// </summary>
    void isPlay_Music_Sound()
    {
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
    void OnToggle_MusicClick(GameObject _go)
    {
        if (SettingUI.Toggle_Music.value)
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.BG);
        }
        else if (!SettingUI.Toggle_Music.value)
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.None);
        }
    }
    void OnToggle_SoundClick(GameObject _go)
    {
        MusicSwitch.soundSwitch(SettingUI.Toggle_Sound.value);
    }
}
