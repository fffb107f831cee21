/*
 * Binds the phone game panel's buttons and toggles to their click handlers, resets the panel's
 * state when it is set up, and drives the scrolling loudspeaker banner. Game_AddButtonEnvent only
 * assigns delegates. Game_InitSet maps the level to a grid size, hides overlays, clears shared
 * flags in gameClass and GlobalClass, sends start-up messages through JsonEvent and starts
 * DestroyInstruction. LoudSpeaker moves the head of LoudSpeakerList_Game one unit per frame and
 * starts itself again each frame. It keeps its position and pass count in gameClass fields, so
 * each run picks up where the last one stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.SceneManagement;

public partial class GamePanelController_Phone : MonoBehaviour {

    /// <summary>
    /// 游戏按钮注册事件
    /// </summary>
    void Game_AddButtonEnvent()
    {
        // Each binding assigns onClick rather than adding to it, so calling this method again
        // replaces the handlers instead of stacking duplicate calls.
        UIEventListener.Get(this.ExitUI.Btn_CloseExit).onClick = OnBtn_CloseExitClick;
        UIEventListener.Get(this.ExitUI.Btn_GiveUpExit).onClick = OnBtn_GiveUpExitClick;
        UIEventListener.Get(this.ExitUI.Btn_KeepExit).onClick = OnBtn_KeepExitClick;
        UIEventListener.Get(this.GameUI.Btn_Addcount).onClick = OnBtn_AddcountClick;
        UIEventListener.Get(this.GameUI.Btn_Addline).onClick = OnBtn_AddlineClick;
        UIEventListener.Get(this.GameUI.Btn_ExitGame).onClick = OnBtn_ExitGameClick;
        UIEventListener.Get(this.GameUI.Btn_HelpGame).onClick = OnBtn_HelpGameClick;
        UIEventListener.Get(this.GameUI.Btn_MyBank).onClick = OnBtn_MyBankClick;
        UIEventListener.Get(this.GameUI.Btn_ClubDole).onClick = OnBtn_ClubDoleClick;
        UIEventListener.Get(this.GameUI.Btn_MakeSure).onClick = OnBtn_MakeSureClick;
        UIEventListener.Get(this.GameUI.Btn_Minusline).onClick = OnBtn_MinuslineClick;
        UIEventListener.Get(this.GameUI.Btn_Minuscount).onClick = OnBtn_MinuscountClick;
        UIEventListener.Get(this.GameUI.Btn_PropsGame).onClick = OnBtn_PropsGameClick;
        UIEventListener.Get(this.GameUI.Btn_Setting).onClick = OnBtn_SettingClick;
        UIEventListener.Get(this.GameUI.Btn_SoltHelp).onClick = OnBtn_SoltHelpClick;
        UIEventListener.Get(this.GameUI.Btn_Ranklist).onClick = OnBtn_RanklistClick;
        UIEventListener.Get(this.GameUI.Btn_Trusteeship).onClick = OnBtn_TrusteeshipClick;
        UIEventListener.Get(this.GameUI.Btn_TrusteeshipCancel).onClick = OnBtn_TrusteeshipCancelClick;
        UIEventListener.Get(this.GameUI.Btn_LoudSpeaker).onClick = OnBtn_LoudSpeakerClick;
        UIEventListener.Get(this.GameUI.Btn_Lucky).onClick = OnBtn_LuckyClick;
        UIEventListener.Get(this.GameUI.Btn_LoudSpeakerSure).onClick = OnBtn_LoudSpeakerSureClick;
        UIEventListener.Get(this.GameUI.Btn_LoudSpeakerCancel).onClick = OnBtn_LoudSpeakerCancelClick;
        UIEventListener.Get(this.GameUI.Btn_LuckySure).onClick = OnBtn_LuckySureClick;
        UIEventListener.Get(this.GameUI.Btn_LuckyCancel).onClick = OnBtn_LuckyCancelClick;
        UIEventListener.Get(this.GameUI.Btn_TaskGame).onClick = OnBtn_TaskGameClick;
        UIEventListener.Get(this.GameUI.Btn_VedioGame).onClick = OnBtn_VedioGameClick;
        UIEventListener.Get(this.GameUI.Btn_SuperBet).onClick = OnBtn_SuperBetClick;
        UIEventListener.Get(this.GameUI.Btn_SuperBetSprite).onClick = OnBtn_SuperBetSpriteClick;
        UIEventListener.Get(this.GameUI.Btn_CloseTrusteeship).onClick = OnBtn_CloseTrusteeshipClick;

        //开启/关闭自动连接按钮
        for (int i = 0; i < this.GameUI.Toggle_Count.Length; i++)
        {
            // All Toggle_Count entries share one handler, so OnToggle_CountClick can tell them
            // apart only by the GameObject it receives. DestroyInstruction later indexes entries 0
            // to 3, so the array needs at least four.
            UIEventListener.Get(this.GameUI.Toggle_Count[i].gameObject).onClick = OnToggle_CountClick;
        }

        UIEventListener.Get(GameUI.Go_Sprite_LoudSpeakerBg).onClick = OnLoudSpeakerBgClick;
        UIEventListener.Get(GameUI.Btn_CloseSlotHelp).onClick = OnBtn_CloseSlotHelpClick;

        //免费墙注册事件
        UIEventListener.Get(this.GameUI.Btn_Pro_WallLeft).onClick = OnPro_WallClick;
        // The left, right and bottom wall buttons all call the same handler, which gets the
        // clicked GameObject to tell them apart.
        UIEventListener.Get(this.GameUI.Btn_Pro_WallRight).onClick = OnPro_WallClick;
        UIEventListener.Get(this.GameUI.Btn_Pro_WallButton).onClick = OnPro_WallClick;
        UIEventListener.Get(GameUI.Btn_CloseWallTips).onClick = OnBtn_CloseWallTipsClick;
        //新手任务免费墙按钮注册事件
        UIEventListener.Get(GameUI.Btn_NewBieSkip).onClick = OnBtn_NewBieSkipClick;
        UIEventListener.Get(GameUI.Btn_NewBieBinding).onClick = OnBtn_NewBieBindingClick;
        UIEventListener.Get(GameUI.Btn_NoBinding).onClick = OnBtn_NoBindingClick;

        //帮助界面
        UIEventListener.Get(this.HelpUI.Btn_CloseHelp).onClick = OnBtn_CloseHelpClick;
        UIEventListener.Get(this.HelpUI.Btn_PageDown).onClick = OnBtn_PageDownClick;
        UIEventListener.Get(this.HelpUI.Btn_PageUp).onClick = OnBtn_PageUpClick;
        UIEventListener.Get(this.HelpUI.Toggle_Explain.gameObject).onClick = OnToggle_ExplainClick;
        UIEventListener.Get(this.HelpUI.Toogle_Introduce.gameObject).onClick = OnToogle_IntroduceClick;

        //设置界面
        UIEventListener.Get(this.SettingUI.Toggle_Music.gameObject).onClick = OnToggle_MusicClick;
        UIEventListener.Get(this.SettingUI.Toggle_Sound.gameObject).onClick = OnToggle_SoundClick;
        UIEventListener.Get(this.SettingUI.Btn_CloseSetting.gameObject).onClick = OnBtn_CloseSettingClick;

        //提示界面
        UIEventListener.Get(this.TipsUI.Btn_TipsSure).onClick = OnBtn_TipsSureClick;

        //清算界面
        UIEventListener.Get(this.ClearingUI.Btn_BackHall).onClick = OnBtn_BackHallClick;

        //任务界面
        UIEventListener.Get(this.TaskUI.Btn_CloseTask).onClick = OnBtn_CloseTaskClick;
        UIEventListener.Get(this.TaskUI.Btn_ReceiveGame).onClick = OnBtn_ReceiveGameClick;

        //排行榜界面
        UIEventListener.Get(this.RanklistUI.Btn_CloseRanklist).onClick = OnBtn_CloseRanklistClick;
        // Like the count toggles, every ranking toggle shares OnToggle_RanklistClick and is told
        // apart only by the GameObject passed in.
        for (int j = 0; j < this.RanklistUI.Toggle_Ranklist.Length; j++)
        {
            UIEventListener.Get(this.RanklistUI.Toggle_Ranklist[j].gameObject).onClick = OnToggle_RanklistClick;
        }
        UIEventListener.Get(this.RanklistUI.Btn_Receive).onClick = OnBtn_ReceiveClick;
        UIEventListener.Get(this.RanklistUI.Btn_Pay).onClick = OnRanklistBtn_PayClick;
        UIEventListener.Get(this.RanklistUI.Toggle_AwardFixed.gameObject).onClick = OnToggle_AwardFixedClick;
        UIEventListener.Get(this.RanklistUI.Toggle_JackPot.gameObject).onClick = OnToggle_JackPotClick;

        //上传数据界面
        UIEventListener.Get(this.UpLoadingUI.Btn_CloseUpLoading).onClick = OnBtn_CloseUpLoadingClick;
        UIEventListener.Get(this.UpLoadingUI.Btn_Up).onClick = OnBtn_UpClick;

        //退出二次确认界面
        UIEventListener.Get(this.ExitSureUI.Btn_ExitCancel).onClick = OnBtn_ExitCancelClick;
        // Thumb_Sure uses onPress instead of onClick, so its handler is called on both press and
        // release, with a bool giving the state.
        UIEventListener.Get(this.ExitSureUI.Thumb_Sure).onPress = OnThumb_SurePress;
    }

    /// <summary>
    /// 游戏界面信息初始化
    /// </summary>
    void Game_InitSet()
    {
        // Levels 0, 1 and 2 map to grid sizes 4, 5 and 6. Any other level leaves int_grid as it
        // was. It is set before ShowLevel and ShowBrick run, so any read of it in those calls sees
        // the new value.
        switch(GlobalClass.GameClass.int_level)
        {
            case 0:
                GlobalClass.GameClass.int_grid = 4;
                break;
            case 1:         
                GlobalClass.GameClass.int_grid = 5;
                break;
            case 2:
                GlobalClass.GameClass.int_grid = 6;
                break;

        }

        GameUI.Btn_TrusteeshipCancel.SetActive(false);
        GameUI.Go_Sprite_LoudSpeakerBg.SetActive(false);
        GameUI.Label_WinningScore.gameObject.SetActive(false);
        GameUI.Go_Slot.SetActive(false);
        GameUI.Go_NewBie.SetActive(false);
        GameUI.Go_WallTips.SetActive(false);//关闭免费墙已完成提示
        GameUI.Btn_SuperBetSprite.SetActive(false);
        GameUI.Go_SuperBetBoxClider.SetActive(false);
        // Unity runs a coroutine synchronously up to its first yield, so the super-bet toggles and
        // their notice are already set when ShowLevel is called. Only the saving of the button
        // position waits.
        StartCoroutine(DestroyInstruction());

        ShowLevel();//显示游戏难度信息
        
        ShowBrick();//显示砖块
        UpdateLastScore();//刷新积分信息
        gameClass.gameInput = KeyCode.None;
        gameClass.configInput = KeyCode.None;
        // Only the current scores are blanked here. str_Game_lastTotalScore is left untouched, and
        // DestroyInstruction parses it as an integer.
        GlobalClass.UserInfo.str_Game_currentTotalScore = string.Empty;
        GlobalClass.UserInfo.str_Game_currentTodayScore = string.Empty;
        GameUI.Label_Line.text= "5";
        GameUI.Slider_Count.value = 0.1f;//设置滑动条到起点位置

        //游戏界面变量初始化
        gameClass.f_publicTime = 0;
        // A zero f_LoudSpeakerTime is what makes LoudSpeaker treat its head message as new and
        // reset its start position and pass count.
        gameClass.f_LoudSpeakerTime = 0f;

        gameClass.isFirstRound = true;
        gameClass.isremoveBallanceObj = false;
        gameClass.isupdateScore = false;
        gameClass.isshowTip = false;
        gameClass.isenterDragon = false;
        gameClass.isnewRound = false;
        gameClass.isnewGroup = false;
        gameClass.isAutoPay = false;
        GlobalClass.GameClass.isquitAtOnce = false;
        gameClass.isLoudSpeaker = false;
        gameClass.isenoughfunds = false;//余额不足，不能进行自动游戏      
        GlobalClass.GameClass.isShowPlay = false;
        GlobalClass.TaskClass.isUpdateTaskInfo = false;
        gameClass.isSendStartLevel1 = false;
        gameClass.isSendStartLevel2 = false;
        gameClass.isSendStartLevel3 = false;
        GlobalClass.GameClass.isOpenExitSurePanel = false;
        // This only disables the video button. When bShowVedio is true, nothing here enables it,
        // so it keeps whatever state it had.
        if (!(GlobalClass.SDKType.bShowVedio))
        {
            GameUI.Btn_VedioGame.GetComponent<UIButton>().isEnabled = false;
        }


        gameClass.int_currentTurn = 0;
        gameClass.int_currentGroup = 0;
        groupBallanceList = null;
        groupBallanceList = new List<GameObject>();
       
        //清空列表
        ClearList();
        // The VIP loudspeaker message goes out once and the flag is cleared, so later
        // initialisations skip it until something sets the flag true again.
        if (GlobalClass.GameClass.isSendVIPLoginMessage)
        {
            JsonEvent.SendJsonMsg(MsgID.USER.VIPLOGIN_LOUDSPEAKER);
            GlobalClass.GameClass.isSendVIPLoginMessage = false;
        }
        JsonEvent.SendJsonMsg(MsgID.BSFB.CHECK_LIKE_UNLIKEINFO);
        JsonEvent.getInstance().SendJsonMsg("KEY", "0", MsgID.BSFB.AWARD_LUCKYSTAR);//发送免费墙消息

        //音乐开关检测
        isPlay_Music_Sound();

        // Any value other than exactly "0", null included, shows the slot sprite. Nothing here
        // hides it, so with "0" it keeps its prior state.
        if (GlobalClass.HallClass.str_isOpenSlot != "0")
        {
            GameUI.Go_Slot_Sprite.SetActive(true);
        }

        GameUI.Label_QQMsg.text = GlobalClass.GameInfoForConfig.QQ;
    }

    /// <summary>
    /// 根据玩家点数显示超级投注选项，并保存超级投注按钮位置
    /// </summary>
    IEnumerator DestroyInstruction()
    {
        // The notice text is built from the same str_SuperBetCount string that is compared below,
        // so the text and the check use one threshold.
        GameUI.Sprite_50W.GetComponent<UILabel>().text = "玩家现有点数大于等于\n\r"
                                                            + GlobalClass.HallClass.str_SuperBetCount
                                                            + "才能使用。";//更改显示文字

        // Both values go through int.Parse, which throws on null, non-numeric or out-of-range
        // strings. For example, a last total of 600000 against 500000 shows the four toggles and
        // hides the notice, while 400000 hides them and shows it.
        if (int.Parse(GlobalClass.UserInfo.str_Game_lastTotalScore) >= int.Parse(GlobalClass.HallClass.str_SuperBetCount))
        {
            GameUI.Toggle_Count[0].gameObject.SetActive(true);
            GameUI.Toggle_Count[1].gameObject.SetActive(true);
            GameUI.Toggle_Count[2].gameObject.SetActive(true);
            GameUI.Toggle_Count[3].gameObject.SetActive(true);
            GameUI.Sprite_50W.SetActive(false);
        }
       
        else
        {
            GameUI.Toggle_Count[0].gameObject.SetActive(false);
            GameUI.Toggle_Count[1].gameObject.SetActive(false);
            GameUI.Toggle_Count[2].gameObject.SetActive(false);
            GameUI.Toggle_Count[3].gameObject.SetActive(false);
            GameUI.Sprite_50W.SetActive(true);
        }

        // The wait means the super-bet button's x position is read at least a frame later, not
        // during initialisation.
        yield return new WaitForSeconds(0.01f);
        GlobalClass.GameClass.f_SuperBetLocalPosition_x = GameUI.Btn_SuperBet.transform.localPosition.x;//超级投注按钮x坐标保存
        
    }

    /// <summary>
    /// 播放跑马灯公告
    /// </summary>
    /// <returns></returns>
    IEnumerator LoudSpeaker()
    {     
        // Yielding first makes each run do one step per frame, starting on the frame after
        // StartCoroutine is called.
        yield return null;

        // LoudSpeakerList_Game must hold at least one entry here, since index 0 is read without a
        // check.
        if (gameClass.f_LoudSpeakerTime == 0)
        {
            // Types "0", "1" and "2" set the pass counter to 3, and type "3" sets it to 1. Any
            // other type keeps the counter left by the previous message. Traced with the wrap
            // below, a type "3" message crosses three times (counter 1, 2, 3), while types 0 to 2
            // cross once.
            if (gameClass.str_LoudSpeaker_type == "0" || gameClass.str_LoudSpeaker_type == "1" || gameClass.str_LoudSpeaker_type == "2")
            {
                // 不同类型的跑马灯轮播次数不同
                gameClass.int_LoudSpeakerTime = 3;
            }
            else if (gameClass.str_LoudSpeaker_type == "3")
            {
                gameClass.int_LoudSpeakerTime = 1;
            }

            // int_LoudSpeaker_x is the position that is written back each frame, and each new head
            // starts at x 156, y 170.
            gameClass.int_LoudSpeaker_x = 156;
            LoudSpeakerList_Game[0].transform.localPosition = new Vector3(156, 170, 0);

        }

        gameClass.f_LoudSpeakerTime += Time.deltaTime;
        // Movement is one unit per frame whatever the frame time. f_LoudSpeakerTime only
        // accumulates deltaTime, which makes it non-zero after the first step.
        gameClass.int_LoudSpeaker_x -= 1;
        LoudSpeakerList_Game[0].transform.localPosition = new Vector3(gameClass.int_LoudSpeaker_x, 170, 0);


        //将跑马灯顶到最前端
        if (LoudSpeakerList_Game[0].transform.localPosition.x < -190 - LoudSpeakerList_Game[0].GetComponent<UILabel>().width && gameClass.int_LoudSpeakerTime < 3)
        {

            // With a 200-wide label, x first drops below -390 at -391, which is 547 frames after
            // 156. If the counter is below 3, it goes up and x returns to 156.
            gameClass.int_LoudSpeakerTime += 1;
            gameClass.int_LoudSpeaker_x = 156;



        }

        // While the counter is below 3, the wrap at -190 fires first, so removal at -230 minus the
        // width can only happen on the last pass.
        if(LoudSpeakerList_Game[0].transform.localPosition.x < -230 - LoudSpeakerList_Game[0].GetComponent<UILabel>().width)
        {
            // The label object is destroyed and then removed from the list, so the next message
            // moves up to index 0.
            Destroy(LoudSpeakerList_Game[0]);
            LoudSpeakerList_Game.Remove(LoudSpeakerList_Game[0]);
            if(LoudSpeakerList_Game.Count == 0)
            {
                GameUI.Go_Sprite_LoudSpeakerBg.SetActive(false);
                gameClass.f_LoudSpeakerTime = 0;
            }
            else
            {
                // Resetting the time in both branches makes the next run treat the new head as a
                // fresh message with its own start position and pass count.
                gameClass.f_LoudSpeakerTime = 0;
            }

        }

        if (LoudSpeakerList_Game.Count != 0)
        {
            // The chain goes on only while the list is non-empty and the head is still right of
            // -280 minus its width. Otherwise no new run is started here.
            if (LoudSpeakerList_Game[0].transform.localPosition.x > -280 - LoudSpeakerList_Game[0].GetComponent<UILabel>().width)
            {
                // Starting by string name begins this same method as a new coroutine each frame
                // instead of looping. A chain started this way can be stopped with
                // StopCoroutine("LoudSpeaker").
                StartCoroutine("LoudSpeaker");
            }
        }

    }
}
