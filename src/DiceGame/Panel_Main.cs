/*
 * Runs the main table view of a two-player dice game. Button clicks become JSON commands sent to
 * the server, and server messages, routed through HandleEvent by their code, become widget
 * updates. Game state lives in the shared GlobalClass.DiceGameClass fields, where owner and
 * opponent mean room roles; the Owner widgets at Position.LeftDown always show the local player
 * and the Opponent widgets at Position.RightUp the other player. A round goes from ready messages
 * through StartGame, the dice result and the shake animation callback, then alternating calls,
 * until an open message plays the reveal, shows the score and schedules Init to reset the table.
 * Init also rebuilds the view after a reconnect when offLine is set, and usable points are a total
 * minus GuaranteePoint, floored at zero.
 */
using Client.UIScript;
using System;
using UnityEngine;
using LitJson;

namespace DiceGame
{
    // 按钮有： ＋， 规则，返回，改变游戏点数，准备，自动游戏
    public class Panel_Main : Client.UIScript.UIPanel
    {
       
        // 主界面控件
        public class UIInfo
        {
            /// <summary>
            /// Both point displays are read and written through their first child's UILabel, as
            /// SetRoomPoints, SetTotlePoints and CubeDoleBtnHandler do, so that label has to stay
            /// the first child.
            /// </summary>
            public GameObject InputRoomPoints; // 对局点数
            public GameObject InputAllPoints; // 总点数

            /// <summary>
            /// Owner holds the local player's seat and Opponent the other player's, whatever their
            /// room roles; code looks up children named Name, Dice, Piont and Result under both.
            /// </summary>
            public GameObject Owner;
            public GameObject Opponent;
            public GameObject ReadyBtn;
            public GameObject AutoBtn;

            /// <summary>
            /// Win and Lost each need a child UILabel and a UIPlaySound component on the root, used
            /// by ShowWinInfo and ShowLostInfo.
            /// </summary>
            public GameObject Win;
            public GameObject Lost;
            /// <summary>
            /// Shown, hidden and re-enabled only through ShowOrHideOpenBtn and
            /// ShowOrHideDotOpenBtn.
            /// </summary>
            public GameObject OpenBtn;
            public GameObject NotOpenBtn;

            /// <summary>
            /// ModifyRoomBtn and RoomCode are UIItem wrappers, so their UIButton or text is reached
            /// through Content or text; RoomNum is the container SetRoomCode hides, holding a
            /// RoomCode label child.
            /// </summary>
            public UIItem ModifyRoomBtn;
            public GameObject RoomNum;
            public UIItem RoomCode;
            /// <summary>
            /// Despite its name this is treated as a label: ShowOrHideIsReadyTitle writes its
            /// UILabel text to mark the other side as ready, or as offline in
            /// OpponentOffLineResponseMsg.
            /// </summary>
            public GameObject IsReadyBtn;

            /// <summary>
            /// Visible only while GlobalClass.DiceGameClass.allIn is set; SetRoomPoints refreshes
            /// it each time the stake is redrawn.
            /// </summary>
            public UIItem AllIn_Label;

            // 起手叫骰
            public GameObject CallDicePiont;
            /// <summary>
            /// CallDicePiont shows the chosen first-hand call in a Label and a Sprite child, and
            /// GetFirstHandPoint reads the call back from them, so those widgets are its only
            /// storage. CallDiceBtn is hidden for a challenger, and its first child's label is
            /// turned off while a first-hand call is set.
            /// </summary>
            public GameObject CallDiceBtn;
            public GameObject FirstCallDice;

            /// <summary>
            /// Visibility follows the SDK flags set in the constructor; Init, StartGame and EndGame
            /// disable both while a round runs and re-enable them afterwards.
            /// </summary>
            public GameObject Btn_MyBank;
            public GameObject Btn_ClubDole;

			/// <summary>
			/// The only field given an explicit child path; its GameObject name has to stay
			/// Btn_PropShop to match Button.AddBtn in the click switch.
			/// </summary>
			[AssignInChild("Top/Btn_PropShop")]
			public GameObject AddBtn;
        }

        // 按钮
        struct Button
        {
            /// <summary>
            /// Each constant has to equal a clickable GameObject's name exactly, because the
            /// constructor's click handler switches on btn.name; an object whose name matches no
            /// constant is ignored.
            /// </summary>
            public const string HelpBtn = "HelpBtn";
            public const string BackBtn = "BackBtn";
            public const string ModifyRoomBtn = "ModifyRoomBtn";
            /// <summary>
            /// The plus button is matched by the object name Btn_PropShop, not by the field name
            /// AddBtn.
            /// </summary>
            public const string AddBtn = "Btn_PropShop";
            public const string ReadyBtn = "ReadyBtn";
            public const string AutoBtn = "AutoBtn";

            public const string OpenBtn = "OpenBtn";
            public const string NotOpenBtn = "NotOpenBtn";
            public const string BtnRoomNum = "BtnRoomNum";

            // 起手叫骰
            public const string CallDiceBtn = "CallDiceBtn";
            /// <summary>
            /// Closes the first-hand call; it has no UIInfo field and is reached only through the
            /// click listener.
            /// </summary>
            public const string CloseFirstDiceBtn = "CloseFirstDiceBtn";

            public const string Btn_MyBank = "Btn_MyBank";
            public const string Btn_ClubDole = "Btn_ClubDole";
        }

        /// <summary>
        /// Filled by View.AssignAssetsInChildren in the constructor; nearly every method
        /// dereferences these fields, so that call has to come before any of them.
        /// </summary>
        private UIInfo uiInfo = new UIInfo();

        /// <summary>
        /// Set true by StartGame and cleared in SakeDiceAnimationCallBack right before the stored
        /// first-hand call is sent, so that call goes out at most once per round.
        /// </summary>
        private bool firstCallDice = false; // 是否是第一次叫骰

        /// <summary>
        /// Clip names picked at random by PlayDotOpenSound, PlayOpenSound and PlayWinSound;
        /// Random.Range with int bounds excludes the upper bound, so indexes 0 to Length - 1 can
        /// come up.
        /// </summary>
        private string[] believeSndArray = new string[] { "believe0", "believe1", "believe2", "believe3" };
        private string[] unbelieveSndArray = new string[] { "disbelieve0", "disbelieve1", "disbelieve2", "disbelieve3" };
        private string[] winSndArray = new string[] { "win0", "win1", "win2", "win3" };

        /// <summary>
        /// Local view of this player's ready state: ReadyBtnHandler flips it before sending, and
        /// ReadyMsg, Init and the error path overwrite it from what the server reports.
        /// </summary>
        bool bReadyGame = false;
        /// <summary>
        /// Mirrors this player's auto-play state; AutoBtnHandler flips it and SetAutoBtnStatue sets
        /// it from server replies. While true, a call of ten sixes does not trigger OpenBtnHandler.
        /// </summary>
        bool bAutoGame = false;

        /// <summary>
        /// True once the owner has opened the first-hand call menu; while true, Init and
        /// ModifyRoomScoreSendMsg skip the automatic ReadyBtnHandler. EndGame clears it.
        /// </summary>
        bool isFirstSetCallDiceBtn = false;

        /// <summary>
        /// Set from the dice result message and read in SakeDiceAnimationCallBack: a room owner
        /// acts on oCanBid, a challenger on cCanBid, and "1" means the local player calls first.
        /// The defaults of "1" apply until the first dice result arrives.
        /// </summary>
        string cCanBid = "1";
        string oCanBid = "1";

        /// <summary>
        /// Order matters: widgets are bound first, then the click listener is installed, both call
        /// markers and the first-hand display are hidden, Init lays out the table, and only then
        /// are the shop, bank and dole buttons shown or hidden by the SDK flags.
        /// </summary>
        public Panel_Main(UIBaseWindow window, string path = "") : base(window, path)
        {

            View.AssignAssetsInChildren(uiInfo);

            // 加按钮响应事件
            View.SetOnClickListener(delegate (GameObject btn) {
                // Dispatch is by the clicked object's name against the Button constants; a name
                // with no case falls out of the switch without any effect.
                switch (btn.name)
                {
                    // 叫加点数
                    case Button.AddBtn:
                        AddPointBtnHandler();
                        break;
                    // 返回
                    case Button.BackBtn:
                        BackBtnHandler();
                        break;
                    // 游戏规则
                    case Button.HelpBtn:
                        HelpBtnHandler();
                        break;
                    // 修改对局点数
                    case Button.ModifyRoomBtn:
                        ModifyRoomPointBtnHandler();
                        break;
                    // 准备
                    case Button.ReadyBtn:
                        ReadyBtnHandler();
                        break;
                    // 自动游戏
                    case Button.AutoBtn:
                        AutoBtnHandler();
                        break;
                    // 揭骰
                    case Button.OpenBtn:
                        OpenBtnHandler();
                        break;
                    // 不揭骰
                    case Button.NotOpenBtn:
                        DotOpenBtnHandler();
                        break;
                    // 拷贝房间号
                    case Button.BtnRoomNum:
                        CopyRoomBtnHandler();
                        break;

                    // 起手叫骰
                    case Button.CallDiceBtn:
                        FirstCallDiceBtnHandler();
                        break;
                    case Button.CloseFirstDiceBtn:
                        CloseFirstCallDiceBtnHandler();
                        break;

                    // 银行按钮
                    case Button.Btn_MyBank:
                        // The new window is cast straight to Win_Bank, so AddNewWindow has to
                        // return that type for an Intent built from it, or the cast throws.
                        Win_Bank winBank = (Win_Bank)UIMgr.GetInstance().AddNewWindow(new Intent(typeof(Win_Bank)));
                        winBank.ShowDrawMoneyPanel();
                        break;

                    // 救济金按钮
                    case Button.Btn_ClubDole:
                        CubeDoleBtnHandler();
                        break;
                }
            });

            // Init
            HidePlayerPoint(Position.LeftDown);
            HidePlayerPoint(Position.RightUp);


            // 起手叫骰菜单
            uiInfo.CallDicePiont.SetActive(false);
            // Init lays out the table on construction; ShowWinOrLoseScore and
            // GotoLoginWinResponseMsg call it again to reset the table between rounds.
            Init();


            //控制改变游戏点数按钮(+按钮)，是否显示
            uiInfo.AddBtn.SetActive(GlobalClass.SDKType.bShowShop);
            // The plus, bank and dole buttons follow the SDK flags only here; later code enables
            // or disables the bank and dole buttons but never changes their visibility.
            uiInfo.Btn_MyBank.SetActive(GlobalClass.SDKType.bShowBank2);
           
            uiInfo.Btn_ClubDole.SetActive(GlobalClass.SDKType.bShowClub2);
        }

        /// <summary>
        /// Rebuilds the table from GlobalClass.DiceGameClass. Without offLine it resets bids and
        /// ready flags and shows a fresh waiting room; with offLine it clears that flag and
        /// restores either the running round or the ready state from the reconnect data. Both paths
        /// then refresh the ready tag and the modify button, and enable the bank and dole buttons
        /// only when no round is running.
        /// </summary>
        public void Init()
        {
            // Read before any reset below, so both values come from the point totals already in
            // the shared state.
            long ownerUsedPoint = GetOwnerUsedPoint();
            long opponentUsedPoint = GetOpponentUsedPoint();

            // 起手叫骰菜单（如果不是房主,隐藏起手叫骰的按钮）
            if (!GlobalClass.DiceGameClass.isRoomOwner)
            {
                uiInfo.CallDiceBtn.SetActive(false);
            }

            // 是否断线重连
            if (!GlobalClass.DiceGameClass.offLine) // 非掉线重连
            {
                // Outside a reconnect, both stored calls reset to count 2 and point 1 and both
                // ready flags to "0", so CanStartGame is false until new ready messages arrive.
                GlobalClass.DiceGameClass.opponentPlayerCallDiceCount = 2;
                GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber = 1;
                GlobalClass.DiceGameClass.ownerPlayerCallDiceCount = 2;
                GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber = 1;
                GlobalClass.DiceGameClass.ownerIsReady = "0";
                GlobalClass.DiceGameClass.opponentIsReady = "0";

                // The ready button keeps its label across rounds, so it is set back to 准备 only
                // when the previous round left it in the ready state.
                if (bReadyGame)
                {
                    bReadyGame = false;
                    SetBtnState(uiInfo.ReadyBtn, "准备");
                }

                // ShowOrHideAutoBtn(false) returns at once, so these calls leave the auto button
                // as it was.
                ShowOrHideAutoBtn(false);
                ShowOrHideReadyBtn(true);

                ShowOrHideOwnerResultDices(false);
                ShowOrHideOpponentResultDices(false);

                ShowOrHideOpenBtn(false);
                ShowOrHideDotOpenBtn(false);
                ShowOrHideAutoBtn(false);

                HideWinInfo();
                HideLostInfo();

                HidePlayerPoint(Position.LeftDown);
                HidePlayerPoint(Position.RightUp);

                // 初始化头像
                uiInfo.Owner.transform.FindChild("Dice").GetComponent<UISprite>().spriteName = "dice_self_01";
                uiInfo.Opponent.transform.FindChild("Dice").GetComponent<UISprite>().spriteName = "dice_opponent_01";

                // The local name always goes to the Owner widgets. An owner shows the other player
                // only once one has joined; a challenger sees the room owner in the top seat with
                // the owner's usable points and can never change the stake.
                if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    ShowOrHideOwnerPlayerName("房主: " + GlobalClass.UserInfo.str_UserNickname, ownerUsedPoint.ToString());
                    if (!GlobalClass.DiceGameClass.opponentIsJoin)
                    {
                        ShowOrHideOpponentPlayerName(null, null, false);
                    }
                    else
                    {
                        ShowOrHideOpponentPlayerName(GlobalClass.DiceGameClass.opponentPlayerName, opponentUsedPoint.ToString());
                    }
                }
                else
                {
                    // A challenger's own usable points come from opponentUsedPoint, because in the
                    // shared state the challenger is the opponent.
                    ShowOrHideOwnerPlayerName(GlobalClass.UserInfo.str_UserNickname, opponentUsedPoint.ToString());
                    ShowOrHideOpponentPlayerName("房主：" + GlobalClass.DiceGameClass.ownerPlayerName, ownerUsedPoint.ToString());
                    uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;
                }

                // 初始化游戏状态(可用点数，对局点数，自己昵称，自己番数)
                SetRoomPoints(GlobalClass.DiceGameClass.RoomScore.ToString());
                SetTotlePoints(GlobalClass.UserInfo.str_Hall_totalScore);

                if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    // An owner can neither ready nor change the stake until a challenger is in the
                    // room.
                    uiInfo.ReadyBtn.GetComponent<UIButton>().isEnabled = GlobalClass.DiceGameClass.opponentIsJoin;
                    uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = GlobalClass.DiceGameClass.opponentIsJoin;
                }

                // 隐藏叫点菜单
                Window.GetUIPanel<Panel_TimeTips>(string.Empty).Hide();
                Window.GetUIPanel<Panel_CallDice>(string.Empty).Hide();

                // 非掉线状态
                GlobalClass.DiceGameClass.ownerPlayerDeposit = "0";

                if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    // Only the owner sees the room number; for a challenger the whole room number
                    // widget is hidden.
                    SetRoomCode(GlobalClass.DiceGameClass.RoomNum.ToString(), true);
                }
				else
				{
					SetRoomCode(null, false);
				}
                

                // A first-hand round needs the owner to act without a click: with allIn the stake
                // is set from both players' points, and the server's reply reaches
                // ModifyRoomScoreSendMsg, which readies the owner; otherwise the owner is readied
                // directly unless the first-hand menu was opened by hand. bReadyGame is false at
                // this point, so ReadyBtnHandler's toggle sends isReady "1".
                if (GlobalClass.DiceGameClass.isRoomOwner && GlobalClass.DiceGameClass.firstHandTag)
                {
                    SetFirstDiceStatue(true);
                    if (GlobalClass.DiceGameClass.allIn)
                    {
                        SetRoomPointALLIN();
                    }
                    else
                    {
                        // 处理掉线重连的时候，设置gameRoomScore
                        if (!isFirstSetCallDiceBtn)
                        {
                            ReadyBtnHandler();
                        }
                    }
                }
                else if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    SetFirstDiceStatue(false);
                }
            }
            else if (GlobalClass.DiceGameClass.offLine) // 掉线重连
            {

				UnityEngine.Debug.Log("掉线重连 ++++++++++++++++++++++++===");
                // Cleared first, so any later Init, such as the one scheduled after a round, takes
                // the normal path.
                GlobalClass.DiceGameClass.offLine = false;
				ShowOrHideDotOpenBtn (false);
                // 初始化游戏状态(可用点数，对局点数，自己昵称，自己番数)
                if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    SetRoomCode(GlobalClass.DiceGameClass.RoomNum.ToString(), true);
                }
				else
				{
					SetRoomCode(null, false);
				}
                SetRoomPoints(GlobalClass.DiceGameClass.RoomScore.ToString());
                SetTotlePoints(GlobalClass.UserInfo.str_Hall_totalScore);

                if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    ShowOrHideOwnerPlayerName("房主：" + GlobalClass.DiceGameClass.ownerPlayerName, ownerUsedPoint.ToString());
                    // The owner's own ready flag chooses between the waiting-room layout and the
                    // ready or in-round layout.
                    if (GlobalClass.DiceGameClass.ownerIsReady == "0")
                    {
                        // 设置自动游戏按钮
                        SetAutoBtnStatue(GlobalClass.DiceGameClass.ownerPlayerDeposit, GlobalClass.DiceGameClass.opponentPlayerDeposit, "1");

                        // 是否显示准备游戏按钮
                        ShowOrHideOpenBtn(false);
                        ShowOrHideReadyBtn(true);
                        ShowOrHideAutoBtn(false);

                        // 是否显示修改游戏点数
                        uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = true;

                        // 隐藏自己骰子
                        ShowOrHideOwnerResultDices(false);

                        // With a challenger present the owner may ready; the stake button stays
                        // enabled only until the challenger has readied.
                        if (GlobalClass.DiceGameClass.opponentIsJoin)
                        {
                            uiInfo.ReadyBtn.GetComponent<UIButton>().isEnabled = true;
                            ShowOrHideOpponentPlayerName(GlobalClass.DiceGameClass.opponentPlayerName, opponentUsedPoint.ToString());
                            ShowOrHideOpponentResultDices(false);
                            // 如果对手已经在准备状态，就禁用修改房间点数的按钮
                            if (GlobalClass.DiceGameClass.opponentIsReady == "1")
                            {
                                uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;
                            }
                        }
                        else
                        {
                            uiInfo.ReadyBtn.GetComponent<UIButton>().isEnabled = false;
                            // The name widget is hidden with bEnabled false, but its label still
                            // receives the stored name.
                            ShowOrHideOpponentPlayerName(GlobalClass.DiceGameClass.opponentPlayerName, null, false);
                            ShowOrHideOpponentResultDices(false);
                            // 当没有对手，并且房间已经准备好，则禁用修改对局点数
                            uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;
                        }
                    }
                    else // 房主ownerIsReady == "1" （房主已经准备）
                    {
                        // 禁用修改对局点数
                        uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;

                        // The auto label is restored only when the owner was in auto mode;
                        // otherwise it keeps its current text.
                        if (GlobalClass.DiceGameClass.ownerPlayerDeposit == "1")
                        {
                            // 设置自动游戏按钮
                            SetAutoBtnStatue(GlobalClass.DiceGameClass.ownerPlayerDeposit, GlobalClass.DiceGameClass.opponentPlayerDeposit, "1");
                        }

                        // 是否显示准备游戏按钮
                        ShowOrHideAutoBtn(true);
                        // isRunning decides whether the reconnect lands in a live round, with
                        // dice, calls and whose turn it is, or only in the ready state.
                        if (GlobalClass.DiceGameClass.isRunning) // 正在游戏
                        {

                            //显示自己的骰子数
                            SetSakeDicePoint(GlobalClass.DiceGameClass.ownerPlayerDice, Position.LeftDown);
                            SetSakeDicePoint(GlobalClass.DiceGameClass.opponentPlayerDice, Position.RightUp);

                            ShowOrHideOwnerResultDices(true);
                            ShowOrHideOpponentPlayerName(GlobalClass.DiceGameClass.opponentPlayerName, opponentUsedPoint.ToString());
                            ShowOrHideOpponentResultDices(false);
                            ShowOrHideReadyBtn(false);

                            // The own dice cup is set to a fixed frame of the dice_self sequence
                            // instead of replaying the shake.
                            uiInfo.Owner.transform.FindChild("Dice").GetComponent<UISprite>().spriteName = "dice_self_16";

                            // ownerCanBid true means the owner calls next, so the opponent's last
                            // call is shown in the top seat and the owner gets the countdown and
                            // the call menu.
                            if (GlobalClass.DiceGameClass.ownerCanBid) //（该你叫骰了）
                            {
                                ShowPlayerPoint(GlobalClass.DiceGameClass.opponentPlayerCallDiceCount.ToString(),
                                        GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber.ToString(), Position.RightUp);

                                ShowOrHideTimer(Position.LeftDown, true, GlobalClass.DiceGameClass.ownerLeftTime);

                                Window.GetUIPanel<Panel_CallDice>(string.Empty).Show();
                            }
                            else
                            {
                                // 显示本家叫的骰子 
                                ShowPlayerPoint(GlobalClass.DiceGameClass.ownerPlayerCallDiceCount.ToString(),
                                        GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber.ToString(), Position.LeftDown);

                                // Otherwise the owner's own last call stays at LeftDown and the
                                // countdown runs at the other seat with opponentLeftTime.
                                ShowOrHideTimer(Position.RightUp, true, GlobalClass.DiceGameClass.opponentLeftTime);

                                //隐藏揭骰按钮
                                ShowOrHideOpenBtn(false);

                                Window.GetUIPanel<Panel_CallDice>(string.Empty).Hide();
                            }
                        }
                        else
                        {
                            // Ready but not yet playing: the button switches to 取消准备 and
                            // bReadyGame is set so the next click sends isReady "0".
                            ShowOrHideReadyBtn(true);
                            SetBtnState(uiInfo.ReadyBtn, "取消准备");
                            bReadyGame = true;

                            ShowOrHideOpenBtn(false);
                            ShowOrHideOpponentPlayerName(GlobalClass.DiceGameClass.opponentPlayerName, opponentUsedPoint.ToString(), false);
                            ShowOrHideOpponentResultDices(false);
                        }
                    }
                }
                else if (GlobalClass.DiceGameClass.opponentIsJoin)
                {
                    ShowOrHideOwnerPlayerName(GlobalClass.DiceGameClass.opponentPlayerName, opponentUsedPoint.ToString());
                    ShowOrHideOpponentPlayerName("房主: " + GlobalClass.DiceGameClass.ownerPlayerName, ownerUsedPoint.ToString());
                    uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;

                    // The challenger's ready flag chooses between the waiting layout and the ready
                    // or in-round layout, as the owner's does above.
                    if (GlobalClass.DiceGameClass.opponentIsReady == "0")
                    {
                        // 是否显示准备游戏按钮
                        ShowOrHideOpenBtn(false);
                        ShowOrHideReadyBtn(true);
                        ShowOrHideAutoBtn(false);
                        // Passing "0" as isOwner makes SetAutoBtnStatue act for a challenger and
                        // read opponentPlayerDeposit.
                        SetAutoBtnStatue(GlobalClass.DiceGameClass.ownerPlayerDeposit, GlobalClass.DiceGameClass.opponentPlayerDeposit, "0");

                        // 隐藏房主和挑战者骰子
                        ShowOrHideOwnerResultDices(false);
                        ShowOrHideOpponentResultDices(false);
                    }
                    else  // 挑战者ownerIsReady == "1" （溜了已经准备）
                    {
                        if (GlobalClass.DiceGameClass.opponentPlayerDeposit == "1") // 这里不恢复挑战者自动模式
                        {
                            // 设置自动游戏按钮
                            SetAutoBtnStatue(GlobalClass.DiceGameClass.ownerPlayerDeposit, GlobalClass.DiceGameClass.opponentPlayerDeposit, "0");
                        }

                        // 是否显示准备游戏按钮
                        ShowOrHideAutoBtn(true);

                        if (GlobalClass.DiceGameClass.isRunning) // 手机断线的时候，正在游戏
                        {
                            ShowOrHideReadyBtn(false);
                            // 设置骰子数
                            SetSakeDicePoint(GlobalClass.DiceGameClass.opponentPlayerDice, Position.LeftDown);
                            SetSakeDicePoint(GlobalClass.DiceGameClass.ownerPlayerDice, Position.RightUp);

                            ShowOrHideOwnerResultDices(true);
                            ShowOrHideOpponentResultDices(false);

                            uiInfo.Owner.transform.FindChild("Dice").GetComponent<UISprite>().spriteName = "dice_self_16";

                            // opponentCanBid true means the challenger calls next, so the owner's
                            // last call is shown in the top seat and the challenger's countdown
                            // and menu come up.
                            if (GlobalClass.DiceGameClass.opponentCanBid)
                            {
                                ShowPlayerPoint(GlobalClass.DiceGameClass.ownerPlayerCallDiceCount.ToString(),
                                       GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber.ToString(), Position.RightUp);

                                // 显示出计时
                                ShowOrHideTimer(Position.LeftDown, true, GlobalClass.DiceGameClass.opponentLeftTime);
                                // 显示叫骰菜单
                                Window.GetUIPanel<Panel_CallDice>(string.Empty).Show();

                                // 显示自动游戏按钮（就算房主没有发送 auto_send 命令，但是这边也显示自动游戏按钮，以后收到 auto_response 消息会设置自动游戏按钮）
                                ShowOrHideAutoBtn(true);
                            }
                            else
                            {
                                //  显示本家叫的骰子
                                ShowPlayerPoint(GlobalClass.DiceGameClass.opponentPlayerCallDiceCount.ToString(),
                                       GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber.ToString(), Position.LeftDown);

                                ShowOrHideTimer(Position.RightUp, true, GlobalClass.DiceGameClass.ownerLeftTime);

                                // 隐藏叫骰菜单
                                Window.GetUIPanel<Panel_CallDice>(string.Empty).Hide();

                                // 隐藏揭骰按钮
                                ShowOrHideOpenBtn(false);
                            }
                        }
                        else 
                        {
                            // Ready but not yet playing: same ready-button state as the owner's
                            // matching branch.
                            ShowOrHideOpenBtn(false);
                            ShowOrHideOpponentResultDices(false);
                            ShowOrHideReadyBtn(true);
                            SetBtnState(uiInfo.ReadyBtn, "取消准备");
                            bReadyGame = true;
                        }
                    }
                }
            }

            // 设置从备动态字符的显示与隐藏
            SetIsReadyTitleStatue();
            SetModifyBtnStatue();

            // The bank and dole buttons are usable only between rounds.
            if (GlobalClass.DiceGameClass.isRunning)
            {
                uiInfo.Btn_MyBank.GetComponent<UIButton>().isEnabled = false;
                uiInfo.Btn_ClubDole.GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                uiInfo.Btn_MyBank.GetComponent<UIButton>().isEnabled = true;
                uiInfo.Btn_ClubDole.GetComponent<UIButton>().isEnabled = true;
            }
        }

        #region 注册事件
        /// <summary>
        /// Each event name is a message code turned into a string. HandleEvent receives all of them
        /// and RemoveListen takes down the same list, so a code added here also needs a case in
        /// HandleEvent and a matching removal.
        /// </summary>
        protected override void RegisterListen()
        {
            // 注册：修改游戏点数发送响应
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_MODIFY_POINT_SEND_CMD).ToString());
            // 注册：修改游戏点数接收消息响应
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_MODIFY_POINT_RESPONSE_CMD).ToString());
            // 返回登录界面
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_GOTO_LOGIN_SEND_CMD).ToString());
            // 返回登录界面响应
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_GOTO_LOGIN_RESPONSE_CMD).ToString());
            // 注册：对手加入房间响应
            Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.JOINPRIVATEROOM_RESPONSE.ToString());
            // Some codes come from MessageSocket.MSG and others from MsgID.DiceGame; HandleEvent's
            // switch uses the same constants, so each has to be registered under the one it is
            // switched on.
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD).ToString());
            Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.READY_RESPONSE.ToString());
            Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.DICEPOINTS_RESPONSE.ToString());
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_CALLDICE_SEND_CMD).ToString());
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_CALLDICE_RESPONSE_CMD).ToString());
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_OPENDICE_SEND_CMD).ToString());
            Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.OPENDICE_RESPONSE.ToString());
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_SEND_CMD).ToString());
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_RESPONSE_CMD).ToString());
            Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.RELINK_RESPONSE.ToString());
            Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.ROOMCLOSE_RESPONSE.ToString());
            Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.OPPONENTOFFLINE_RESPONSE.ToString());
            Singleton<EventMgr>.Instance.AddListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_UPDATE_COIN_POINT_RESPONSE_CMD).ToString());

            // 更新房主和挑战者的点数
            Singleton<EventMgr>.Instance.AddListener(this, MsgID.DiceGame.UPDATAPOINTS.ToString());
        }

        // 撤销注册
        protected override void RemoveListen()
        {
            // Removal only runs when HaveInstance reports an EventMgr exists.
            if (Singleton<EventMgr>.HaveInstance())
            {
                // 修改游戏点数发送响应
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_MODIFY_POINT_SEND_CMD).ToString());

                // 修改游戏点数消息发送
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_MODIFY_POINT_RESPONSE_CMD).ToString());

                // 返回登录界面
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_GOTO_LOGIN_SEND_CMD).ToString());

                // 返回登录界面响应
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_GOTO_LOGIN_RESPONSE_CMD).ToString());

                // 对手加入房间响应
                Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.JOINPRIVATEROOM_RESPONSE.ToString());

                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD).ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.READY_RESPONSE.ToString());
				Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.DICEPOINTS_RESPONSE.ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_CALLDICE_SEND_CMD).ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_CALLDICE_RESPONSE_CMD).ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_OPENDICE_SEND_CMD).ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.OPENDICE_RESPONSE.ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_SEND_CMD).ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_RESPONSE_CMD).ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.RELINK_RESPONSE.ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.ROOMCLOSE_RESPONSE.ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.OPPONENTOFFLINE_RESPONSE.ToString());
                Singleton<EventMgr>.Instance.RemoveListener(this, ((int)MessageSocket.MSG.SERVER_T_CLIENT_UPDATE_COIN_POINT_RESPONSE_CMD).ToString());

                // 更新房主和挑战者的点数
                Singleton<EventMgr>.Instance.RemoveListener(this, MsgID.DiceGame.UPDATAPOINTS.ToString());
            }
        }
        #endregion

        #region 处理消息响应
        /// <summary>
        /// Every event carries a SocketClass.MessageStruct in eventData1 whose Data bytes are
        /// turned into the message text. The coin-point update is plain text split on '%'; every
        /// other message is JSON whose "code" field picks the handler. The method returns false on
        /// every path.
        /// </summary>
        public override bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null)
        {
            SocketClass.MessageStruct mssage = (SocketClass.MessageStruct)eventData1;
            string readBuffer = ComClass.ByteToString(mssage.Data);
            Debug.Log(this.GetType().Name + ": " + readBuffer);

            // 修改国家点数也走这个命令发送消息
            if (eventName == ((int)MessageSocket.MSG.SERVER_T_CLIENT_UPDATE_COIN_POINT_RESPONSE_CMD).ToString())
            {
                // Text without a '%' is dropped before any state changes.
                if (!readBuffer.Contains("%"))
                {
                    return false;
                }

                // Empty fields are dropped, so index 2 means the third non-empty field, which is
                // taken as the new total. For "a%b%120000", newTotal is 120000.
                string[] everyStr = readBuffer.Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);

                //使得变成动态修改
                var newTotal = int.Parse(everyStr[2]);
                GlobalClass.UserInfo.str_Hall_totalScore = newTotal.ToString();
                PropsPanel.PropsUI.Label_Props_TotalScore.text = GlobalClass.UserInfo.str_Hall_totalScore;
                // The new total replaces the local player's role total, and its usable points are
                // redrawn at LeftDown, the local seat, in both branches.
                if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    GlobalClass.DiceGameClass.ownerPoint = newTotal;
                    var ownerUsablePoint = GetOwnerUsedPoint();
                    UpDateUsablePoint(Position.LeftDown, ownerUsablePoint.ToString());
                }
                else
                {
                    GlobalClass.DiceGameClass.opponentPoint = newTotal;
                    var opponentUbalblePoint = GetOpponentUsedPoint();
                    UpDateUsablePoint(Position.LeftDown, opponentUbalblePoint.ToString());
                }


                // The total label gets the raw field text rather than the parsed number.
                SetTotlePoints(everyStr[2]);

                return false;
            }


            // The "code" field, parsed as an int, selects the case below; a code with no case
            // falls to default and the message is ignored.
            JsonData jsonData = JsonMapper.ToObject(readBuffer);
            switch (int.Parse(jsonData["code"].ToString()))
            {
                // 对手加入房间： roomNum -》 id -》 oppid -》 oppname -》 oppauto -》oppready -》 oppscore
                case MsgID.DiceGame.JOINPRIVATEROOM_RESPONSE:
                    OpponentJoinRoom_Response_Msg(jsonData);
                    break;
                // 修改游戏点数消息广播
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_MODIFY_POINT_RESPONSE_CMD:
                    // 对方修改房间点数，该玩家是房主（如果在拷贝房间号，则不修改RoomScore）
                    if (!GlobalClass.DiceGameClass.isCopyRoomNum)
                    {
                        ModifyRoomScoreResponseMsg(jsonData);
                    }
                    break;
                // 返回登录界面
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_GOTO_LOGIN_SEND_CMD:
                    GotoLoginWinSendMsg(jsonData);
                    break;
                // 返回登录界面响应
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_GOTO_LOGIN_RESPONSE_CMD:
                    GotoLoginWinResponseMsg(jsonData);
                    break;

                // 修改游戏点数发送命令
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_MODIFY_POINT_SEND_CMD:
                    // Only the owner processes the reply to a stake change; a challenger ignores
                    // it.
                    if (GlobalClass.DiceGameClass.isRoomOwner)
                    {
                        ModifyRoomScoreSendMsg(jsonData);
                    }
                    break;

                // 准备
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD:
                    ReadyMsg(jsonData);    
                    break;

                case MsgID.DiceGame.READY_RESPONSE:
                    ReadyResponseMsg(jsonData);
                    break;

                // 掷骰子命令
                case MsgID.DiceGame.DICEPOINTS_RESPONSE:
                    DicePointResponseMsg(jsonData);
                    break;

                //叫骰 id, bid
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_CALLDICE_SEND_CMD:
                    CallDiceMsg(jsonData);
                    break;
                // 叫骰响应
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_CALLDICE_RESPONSE_CMD:        
                    CallDiceResponseMsg(jsonData);            
                    break;
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_OPENDICE_SEND_CMD:
                    OpenDiceSendMsg(jsonData);
                    break;
                // 对手开骰
                case MsgID.DiceGame.OPENDICE_RESPONSE:
                    OpenDiceResponseMsg(jsonData);
                    break;

                // 自动游戏
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_SEND_CMD:
                    DepositSendMsg(jsonData);
                    break;
                // 自动游戏响应
                case (int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_RESPONSE_CMD:
                    DepositResponseMsg(jsonData);
                    break;

                // 重新建立连接
                case MsgID.DiceGame.RELINK_RESPONSE:
                    RelinkResponseMsg(jsonData);
                    break;
                case MsgID.DiceGame.ROOMCLOSE_RESPONSE:
                    RoomClosePrsponseMsg(jsonData);
                    break;

                // 对手掉线
                case MsgID.DiceGame.OPPONENTOFFLINE_RESPONSE:
                    OpponentOffLineResponseMsg(jsonData);
                    break;

                //更新房主和挑战者的点数
                case MsgID.DiceGame.UPDATAPOINTS:
                    UpdataOwnerAndOpponentsPointsMsg(jsonData);
                    break;
                // Codes not listed above are ignored.
                default:
                    return false;
            }

            return false;
        }

        // 对手加入房间响应
        private void OpponentJoinRoom_Response_Msg(JsonData jsonData)
        {
            // 设置对手的名字和番数
            string opponentName = jsonData["cname"].ToString();
            GlobalClass.DiceGameClass.opponentPlayerName = opponentName;
            string opponentAuto = jsonData["cAuto"].ToString();
            string opponentReady = jsonData["cReady"].ToString();
            string opponentPoint = jsonData["cPoint"].ToString();
            // long.Parse throws if cPoint is not a whole number.
            GlobalClass.DiceGameClass.opponentPoint = long.Parse(opponentPoint);

            long opponentUsedPoint = GetOpponentUsedPoint();

            // 设置对手信息
            ShowOrHideOpponentPlayerName(opponentName, opponentUsedPoint.ToString());

            // 加入房间
            GlobalClass.DiceGameClass.opponentIsJoin = true;

            // 设置准备按钮可用
            uiInfo.ReadyBtn.GetComponent<UIButton>().isEnabled = true;
            uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = true;
        }

        /// <summary>
        /// Reply to the owner's own stake change: ret "1" stores and shows the new betP, ret "0"
        /// shows the server's reason, and any other ret changes nothing.
        /// </summary>
        private void ModifyRoomScoreSendMsg(JsonData jsonData)
        {
            string ret = jsonData["ret"].ToString();
            string roomPoint = null;
            if (ret == "1")
            {
                roomPoint = jsonData["info"]["betP"].ToString();
                GlobalClass.DiceGameClass.RoomScore = int.Parse(roomPoint);
                SetRoomPoints(roomPoint);
                // In a first-hand round this reply is what readies the owner after the all-in
                // stake sent from Init is accepted, unless the first-hand menu was opened by hand.
                if (GlobalClass.DiceGameClass.firstHandTag && !isFirstSetCallDiceBtn)
                {
                    ReadyBtnHandler();
                }
            }
            else if (ret == "0")
            {
                string reasonType = jsonData["info"]["reasonType"].ToString();
                string reasonText = DiceGameController.Instance.GetDescription(reasonType);
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                // Reason type "1000" alone gets a dialog whose callback returns to the login
                // scene; any other reason gets a plain tip. The same split recurs in CallDiceMsg,
                // GotoLoginWinSendMsg and ReadyMsg.
                if (reasonType != "1000")
                {
                    pb.SetTipsPanel(null, reasonText, 2, 0);
                }
                else
                {
                    pb.SetTipsPanel(null, reasonText, 0, 1, delegate (object arg) {
                                     DiceGameController.Instance.GotoLoginScene(null);

                                 });
                }
            }
        }

        /// <summary>
        /// Broadcast of a stake change to the other player: betP sits at the top level here, not
        /// under info, and a tip shows the new value.
        /// </summary>
        private void ModifyRoomScoreResponseMsg(JsonData jsonData)
        {
            string roomPoint = jsonData["betP"].ToString();
            GlobalClass.DiceGameClass.RoomScore = int.Parse(roomPoint);
            SetRoomPoints(roomPoint);

            Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
            pb.SetTipsPanel(null, "对局点数修改为：" + roomPoint, 2, 0);
        }

        /// <summary>
        /// Each stake refresh also re-evaluates the all-in tip, so callers need not toggle it
        /// themselves.
        /// </summary>
        private void SetRoomPoints(string roomPoints)
        {
            uiInfo.InputRoomPoints.transform.GetChild(0).GetComponent<UILabel>().text = roomPoints;
            ShowOrHideAllInTip();
        }

        private void ShowOrHideAllInTip()
        {
            bool isAllIn = GlobalClass.DiceGameClass.allIn;
            uiInfo.AllIn_Label.Content.SetActive(isAllIn);
        }

        private void SetTotlePoints(string totlePoints)
        {
            uiInfo.InputAllPoints.transform.GetChild(0).GetComponent<UILabel>().text = totlePoints;
        }

        /// <summary>
        /// //修改房主名字和昵称
        /// </summary>
        /// <param name="name"></param>
        /// <param name="usablePoint"></param>
        /// <param name="bEnabled"></param>
        public void ShowOrHideOwnerPlayerName(string name, string usablePoint, bool bEnabled = true)
        {
            // The labels are written even when bEnabled is false, so a hidden name widget still
            // holds whatever name and points were passed.
            Transform playerName = uiInfo.Owner.transform.Find("Name");
            playerName.gameObject.SetActive(bEnabled);
            playerName.FindChild("Label").GetComponent<UILabel>().text = name;
            playerName.FindChild("Point").GetComponent<UILabel>().text = usablePoint;
        }

        public void ShowOrHideOpponentPlayerName(string name, string usablePoint, bool bEnabled = true)
        {
            Transform playerName = uiInfo.Opponent.transform.Find("Name");
            playerName.gameObject.SetActive(bEnabled);
            // The opponent's name label is taken as the first child of Name, not looked up by name
            // as on the owner side.
            playerName.GetChild(0).GetComponent<UILabel>().text = name;
            playerName.FindChild("Point").GetComponent<UILabel>().text = usablePoint;
        }

        /// <summary>
        /// Only the points label changes; a Position other than LeftDown or RightUp changes
        /// nothing.
        /// </summary>
        public void UpDateUsablePoint(Position position, string point)
        {
            if (position == Position.LeftDown)
            {
                Transform playerName = uiInfo.Owner.transform.Find("Name");
                playerName.FindChild("Point").GetComponent<UILabel>().text = point;
            }
            else if (position == Position.RightUp)
            {
                Transform playerName = uiInfo.Opponent.transform.Find("Name");
                playerName.FindChild("Point").GetComponent<UILabel>().text = point;
            }
        }

        // 叫骰完成显示
        public void CallDiceFinished(string diceNum, string dicePoint)
        {
            // Shows the same call in both seats.
            ShowPlayerPoint(diceNum, dicePoint, Position.LeftDown);
            ShowPlayerPoint(diceNum, dicePoint, Position.RightUp);
        }

        /// <summary>
        /// diceNum becomes the count label and dicePoint picks the sprite DiceNum_&lt;point&gt;:
        /// for "3" and "5" the label reads "3 个" with sprite DiceNum_5.
        /// </summary>
        public void ShowPlayerPoint(string diceNum, string dicePoint, Position type)
        {
            // 第一次不显示 “1个 1”
            if (diceNum == "1" && dicePoint == "1")
            {
                return;
            }

            Transform play = null;
            switch (type)
            {
                case Position.LeftDown:
                    // The marker is the child named Piont under each seat; if it is missing only a
                    // log line is written.
                    play = uiInfo.Owner.transform.FindChild("Piont");
                    break;
                case Position.RightUp:
                    play = uiInfo.Opponent.transform.FindChild("Piont");
                    break;
                default:
                    break;
            }

            if (play != null)
            {
                play.gameObject.SetActive(true);
                play.FindChild("Label").GetComponent<UILabel>().text = diceNum + " 个";
                play.FindChild("Sprite").GetComponent<UISprite>().spriteName = "DiceNum_" + dicePoint;
            }
            else
            {
                Debug.Log("can not find Piont");
            }
        }

        /// <summary>
        /// Hides the call marker of one seat, using the same Piont lookup as ShowPlayerPoint.
        /// </summary>
        public void HidePlayerPoint(Position type)
        {
            Transform play = null;
            switch (type)
            {
                case Position.LeftDown:
                    play = uiInfo.Owner.transform.FindChild("Piont");
                    break;
                case Position.RightUp:
                    play = uiInfo.Opponent.transform.FindChild("Piont");
                    break;
                default:
                    break;
            }

            if (play != null)
            {
                play.gameObject.SetActive(false);
            }
            else
            {
                Debug.Log("can not find Piont");
            }
        }

        /// <summary>
        /// Shows the win banner, writes info into its first child label and plays its sound;
        /// ShowWinOrLoseScore passes the prize with a leading "+".
        /// </summary>
        public void ShowWinInfo(string info)
        {
            uiInfo.Win.SetActive(true);

            // 显示数字
            uiInfo.Win.GetComponentInChildren<UILabel>().text = info;

            uiInfo.Win.GetComponent<UIPlaySound>().Play();
        }

        public void HideWinInfo()
        {
            uiInfo.Win.SetActive(false);
        }

        /// <summary>
        /// Same as ShowWinInfo for the loss banner; ShowWinOrLoseScore passes the prize with a
        /// leading "-".
        /// </summary>
        public void ShowLostInfo(string info)
        {
            uiInfo.Lost.SetActive(true);

            // 显示数字
            uiInfo.Lost.GetComponentInChildren<UILabel>().text = info;

            uiInfo.Lost.GetComponent<UIPlaySound>().Play();
        }

        public void HideLostInfo()
        {
            uiInfo.Lost.SetActive(false);
        }

        #region 骰子动画
        // （对骰）动画
        public void ShakeDiceAnimation()
        {
            // 自己的骰子动画
            Transform ownerDiceTrans = uiInfo.Owner.transform.FindChild("Dice");
            // Both cups run their frames at 20 fps without looping; only the opponent's cup passes
            // SakeDiceAnimationCallBack, so the turn logic hangs on that animation, and does not
            // run if that Dice child is missing. StartGame and DicePointResponseMsg both call
            // this.
            if (ownerDiceTrans != null)
            {
                RunSpriteAnimation(ownerDiceTrans.gameObject, 20, false, "dice_self");
                ownerDiceTrans.GetComponent<UIPlaySound>().Play();
            }

            // 对家的骰子动画
            Transform opponentDiceTrans = uiInfo.Opponent.transform.FindChild("Dice");
            if (opponentDiceTrans != null)
            {
                RunSpriteAnimation(opponentDiceTrans.gameObject, 20, false, "dice_opponent", SakeDiceAnimationCallBack);
            }
        }

        // 开骰动画
        private void OpponentOpenDiceAnimation()
        {
            // 对家的骰子动画
            Transform opponentDiceTrans = uiInfo.Opponent.transform.FindChild("Dice");
            // Plays the reveal frames on the opponent's cup with a sound; the callback lays out
            // the matching dice and schedules the score.
            if (opponentDiceTrans != null)
            {
                opponentDiceTrans.GetComponent<UIPlaySound>().Play();
                RunSpriteAnimation(opponentDiceTrans.gameObject, 20, false, "dices_open", OpponentOpenDiceAnimationCallBack);
            }
        }

        // 播放精灵动画
        private void RunSpriteAnimation(GameObject go, int fps, bool loop, string namePrefix,
            ArgCallback argCallback = null)
        {
            // Fetches the custom animation component on go, sets rate, loop and frame name prefix,
            // and hands argCallback to Play.
            UICustomSpriteAnimation animationCustom = UICustomSpriteAnimation.Get(go);
            animationCustom.framesPerSecond = fps;
            animationCustom.loop = loop;
            animationCustom.namePrefix = namePrefix;
            animationCustom.Play(argCallback);
        }

        // 摇色子动画结束回调
        private void SakeDiceAnimationCallBack(object go)
        {

            // Runs when the opponent cup's shake animation calls back: shows the local dice, hides
            // the ready button and decides from oCanBid or cCanBid whose turn it is.
            Debug.Log("++++++++++++++++++++++SakeDiceAnimationCallBack, cCanBid: " 
                + cCanBid + " oCanBid: " + oCanBid + " isRoomOwner: " + GlobalClass.DiceGameClass.isRoomOwner);
            ShowOrHideOwnerResultDices(true);
            ShowOrHideReadyBtn(false);
            // The role picks the flag: an owner with oCanBid "1" or a challenger with cCanBid "1"
            // calls first.
            if (GlobalClass.DiceGameClass.isRoomOwner ? oCanBid == "1" : cCanBid == "1") // 轮到自己叫骰
            {
                // A first-hand round sends the call chosen earlier straight away instead of
                // opening the menu; firstCallDice is cleared first so later turns in the round use
                // the menu.
                if (GlobalClass.DiceGameClass.firstHandTag && firstCallDice) // 起手叫骰
                {
                    firstCallDice = false;
                    string firstBid = GetFirstHandPoint();
                    Debug.Log("起手叫骰 calldice_send：" + firstBid);
                    JsonEvent.getInstance().SendJsonMsg("rid", "id", "bid",
                        GlobalClass.DiceGameClass.RoomNum, GlobalClass.UserInfo.str_UserID, firstBid,
                        (int)MessageSocket.MSG.SERVER_T_CLIENT_CALLDICE_SEND_CMD);
                }
                else
                {
                    Window.GetUIPanel<Panel_CallDice>(string.Empty).Show();
                }
                // The other seat's timer is hidden before the local one starts, because both
                // positions drive the same Panel_TimeTips.
                ShowOrHideTimer(Position.RightUp, false, 30);
                ShowOrHideTimer(Position.LeftDown, true, GlobalClass.DiceGameClass.waitTime);
            }
            else
            {
                ShowOrHideTimer(Position.LeftDown, false, 30);
                ShowOrHideTimer(Position.RightUp, true, GlobalClass.DiceGameClass.waitTime);
            }
        }

        // 叫骰通知信息
        private void CallDiceMsg(JsonData jsonData)
        {
            // Reply to a call sent by the local player; ret "1" carries both players' current
            // calls under info.
            string ret = jsonData["ret"].ToString(); // 0有错误 1正确
            
            if (ret == "1")
            {

                // A bid packs count and point into one integer, tens for the count and units for
                // the point: 36 gives a count of 3 and point 6, and 106 gives 10 and 6.
                int oUint = int.Parse(jsonData["info"]["oBid"].ToString());
                int oPoint = oUint % 10;
                int oPointCount = oUint / 10;

                GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber = oPoint;
                GlobalClass.DiceGameClass.ownerPlayerCallDiceCount = oPointCount;

                int cUint = int.Parse(jsonData["info"]["cBid"].ToString());
                int cPoint = cUint % 10;
                int cPointCount = cUint / 10;

                GlobalClass.DiceGameClass.opponentPlayerCallDiceCount = cPointCount;
                GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber = cPoint;

                // isOwner names the player who just called, "1" for the room owner.
                string isOwner = jsonData["info"]["isOwner"].ToString();

                Debug.Log("CallDiceResponseMsg, oPointCount: " + oPointCount + " oPoint:" + oPoint
                    + " cPointCount: " + cPointCount + " cPoint: " + cPoint + " isOwner: " + isOwner);

                SetCallDiceFinishState(isOwner, oPointCount, oPoint, cPointCount, cPoint);
            }
            else
            {
                string reasonType = jsonData["info"]["reasonType"].ToString();
                string reasonText = DiceGameController.Instance.GetDescription(reasonType);
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                if (reasonType != "1000")
                {
                    pb.SetTipsPanel(null, reasonText, 2, 0);
                }
                else
                {
                    pb.SetTipsPanel(null, reasonText, 0, 1, delegate (object arg) {
                                     DiceGameController.Instance.GotoLoginScene(null);

                                 });
                }
            }
        }

        // 叫骰通知响应
        private void CallDiceResponseMsg(JsonData jsonData)
        {
            // Broadcast of a call made by the other player; the same fields as in CallDiceMsg sit
            // at the top level, without ret.
            int oUint = int.Parse(jsonData["oBid"].ToString());
            int oPoint = oUint % 10;
            int oPointCount = oUint / 10;

            GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber = oPoint;
            GlobalClass.DiceGameClass.ownerPlayerCallDiceCount = oPointCount;

            int cUint = int.Parse(jsonData["cBid"].ToString());
            int cPoint = cUint % 10;
            int cPointCount = cUint / 10;

            GlobalClass.DiceGameClass.opponentPlayerCallDiceCount = cPointCount;
            GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber = cPoint;

            string isOwner = jsonData["isOwner"].ToString();

            Debug.Log("CallDiceResponseMsg, oPointCount: " + oPointCount + " oPoint:" + oPoint
                + " cPointCount: " + cPointCount + " cPoint: " + cPoint + " isOwner: " + isOwner);

            SetCallDiceFinishState(isOwner, oPointCount, oPoint, cPointCount, cPoint);
        }

        /// <summary>
        /// 设置对家叫骰后的叫骰状态,顶部显示超时时间
        /// </summary>
        /// <param name="isOwner"></param>
        /// <param name="oPointCount"></param>
        /// <param name="oPoint"></param>
        /// <param name="cPointCount"></param>
        /// <param name="cPoint"></param>
        private void SetCallDiceFinishState(string isOwner, int oPointCount, int oPoint, int cPointCount, int cPoint)
        {
            // isOwner names who just called. If that is the local player, the call shows at
            // LeftDown, the menu and open button hide and the other seat's timer starts; if it is
            // the other player, the call shows at RightUp and the local player either opens at
            // once or gets the menu and the open button.
            Debug.Log("+++++++++++++++++SetCallDiceFinishState, isOwner: " + isOwner + " oPointCount: "
                + oPointCount + " oPoint: " + oPoint + " cPointCount: " + cPointCount + " cPoint: " + cPoint);
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                int waitForTime;
                // The timer length follows the local player's own auto flag: autoTime while it is
                // "1", waitTime otherwise.
                if (GlobalClass.DiceGameClass.ownerPlayerDeposit == "1")
                {
                   waitForTime = GlobalClass.DiceGameClass.autoTime;
                }
                else
                {
                    waitForTime = GlobalClass.DiceGameClass.waitTime;
                }
                if (isOwner == "1")
                {
                    Panel_CallDice.PlaySound(oPointCount.ToString(), oPoint.ToString());

                    // 设置成挑战者叫骰结束
                    SetCallDiceFinishStatus_LeftDown(oPointCount.ToString(), oPoint.ToString(), waitForTime);
                    Window.GetUIPanel<Panel_CallDice>(string.Empty).Hide();
                    ShowOrHideOpenBtn(false);
                }
                else
                {
                    Panel_CallDice.PlaySound(cPointCount.ToString(), cPoint.ToString());
                    SetCallDiceFinishStatus_RightUp(cPointCount.ToString(), cPoint.ToString(), waitForTime);
                    // A call of 10 sixes (encoded 106) is answered by opening at once, but only
                    // while the local player is not in auto mode.
                    if (cPointCount == 10 && cPoint == 6 && !bAutoGame)
                    {
                        OpenBtnHandler();
                    }
                    else
                    {
                        Window.GetUIPanel<Panel_CallDice>(string.Empty).Show();
                        ShowOrHideOpenBtn(true);
                    } 
                }
            }
            else
            {
                int waitForTime;
                if (GlobalClass.DiceGameClass.opponentPlayerDeposit == "1")
                {
                    waitForTime = GlobalClass.DiceGameClass.autoTime;
                }
                else
                {
                    waitForTime = GlobalClass.DiceGameClass.waitTime;
                }
                if (isOwner == "1")
                {
                    Panel_CallDice.PlaySound(oPointCount.ToString(), oPoint.ToString());
                    SetCallDiceFinishStatus_RightUp(oPointCount.ToString(), oPoint.ToString(), waitForTime);
                    if (oPointCount == 10 && oPoint == 6 && !bAutoGame)
                    {
                        OpenBtnHandler();
                    }
                    else
                    {
                        Window.GetUIPanel<Panel_CallDice>(string.Empty).Show();
                        ShowOrHideOpenBtn(true);
                    }
                }
                else
                {
                    Panel_CallDice.PlaySound(cPointCount.ToString(), cPoint.ToString());
                    SetCallDiceFinishStatus_LeftDown(cPointCount.ToString(), cPoint.ToString(), waitForTime);
                    Window.GetUIPanel<Panel_CallDice>(string.Empty).Hide();
                    ShowOrHideOpenBtn(false);
                }
            }
        }

        /// <summary>
        /// Order matters: ShowOrHideTimer hides and shows the same Panel_TimeTips, so the hide has
        /// to come first or it would remove the countdown just started.
        /// </summary>
        private void SetCallDiceFinishStatus_LeftDown(string pointCount, string point, int waitForTime = 30)
        {
            ShowPlayerPoint(pointCount, point, Position.LeftDown);
            ShowOrHideTimer(Position.LeftDown, false, 30);
            ShowOrHideTimer(Position.RightUp, true, waitForTime);
        }

        private void SetCallDiceFinishStatus_RightUp(string pointCount, string point, int waitForTime = 30)
        {
            ShowPlayerPoint(pointCount, point, Position.RightUp);
            ShowOrHideTimer(Position.RightUp, false, 30);
            ShowOrHideTimer(Position.LeftDown, true, waitForTime);
        }

        /// <summary>
        /// Both positions drive one Panel_TimeTips; the position only chooses where WaitForTime
        /// places it, at (-320, 60) for the local seat and (335, 140) for the other. Hiding either
        /// position hides the single panel, and time is ignored when hiding.
        /// </summary>
        private void ShowOrHideTimer(Position type, bool enable, int time = 30)
        {
            Panel_TimeTips timeTips = Window.GetUIPanel<Panel_TimeTips>(string.Empty);
            if (type == Position.LeftDown) // 自己
            {
                if (enable)
                {
                    timeTips.WaitForTime(time, null, -320, 60);
                }
                else
                {
                    timeTips.Hide();
                }
            }
            else if (enable)
            {
                timeTips.WaitForTime(time, null, 335, 140);
            }
            else
            {
                timeTips.Hide();
            }
        }

        // 设置骰子的数字
        private void SetSakeDicePoint(int[] points, Position type)
        {
            // Needs points with at least five entries and a Result child with at least five
            // children. Each child is renamed to its point, so a die showing 4 becomes a child
            // named "4", which OpponentOpenDiceAnimationCallBack later matches against the called
            // point. Points outside 1 to 6 leave that child unchanged.
            Transform diceTrans = null;
            if (type == Position.LeftDown)
            {
                diceTrans = uiInfo.Owner.transform.FindChild("Result");
            }
            else if (type == Position.RightUp)
            {
                diceTrans = uiInfo.Opponent.transform.FindChild("Result");
            }

            for (int i = 0; i < 5; i++)
            {
                int point = points[i];
                string diceSpriteName = GetDiceSpriteName(point);

                if (!string.IsNullOrEmpty(diceSpriteName))
                {
                    UISprite spriteDice = diceTrans.GetChild(i).GetComponent<UISprite>();
                    spriteDice.spriteName = diceSpriteName;
                    diceTrans.GetChild(i).name = point.ToString();  // 把骰子点数设置成游戏对象的名字
                }
            }
        }

        /// <summary>
        /// 得到骰子显示图片的名字
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string GetDiceSpriteName(int num)
        {
            // Only 1 to 6 map to a sprite name; anything else returns null, which SetSakeDicePoint
            // skips.
            if (num < 1 || num > 6)
            {
                return null;
            }

            return "DiceNum_" + num.ToString();
        }

        // 对家开骰动画回调
        private void OpponentOpenDiceAnimationCallBack(object go)
        {
            // 显示骰子
            ShowOrHideOpponentResultDices(true);

            // After the reveal, each die on both sides whose name equals the point of the call
            // being checked moves into a row. The call checked is the opponent's when the room
            // owner opened and the owner's otherwise.
            string ownerPoint, opponentPoint;
            int ownerIndex = 0;
            int opponentIndex = 0;
            string diceIndex = null;
            ownerPoint = GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber.ToString();
            opponentPoint = GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber.ToString();
            if (GlobalClass.DiceGameClass.openDiceIsOwner)
            {
                diceIndex = opponentPoint;
            }
            else
            {
                diceIndex = ownerPoint;
            }

            Transform ownerDiceTrans = uiInfo.Owner.transform.FindChild("Result");
            for (int i = 0; i < ownerDiceTrans.childCount; i++)
            {
                Transform item = ownerDiceTrans.GetChild(i);
                if (item.name == diceIndex)
                {
                    // Matches are spaced 42 units apart: the first Owner-side match moves to x 285
                    // and the second to 327, while Opponent-side matches start at x -295 on
                    // another row. Each is scaled up to 2.
                    MoveDiceToCenter(item, new Vector3(285 + ownerIndex * 42, 110, 0), new Vector3(2, 2, 2));
                    ownerIndex++;
                }
            }

            Transform opponentDiceTrans = uiInfo.Opponent.transform.FindChild("Result");
            for (int i = 0; i < opponentDiceTrans.childCount; i++)
            {
                Transform item = opponentDiceTrans.GetChild(i);
                if (item.name == diceIndex)
                {
                    MoveDiceToCenter(item, new Vector3(-295 + opponentIndex * 42, -49, 0), new Vector3(2, 2, 2));
                    opponentIndex++;
                }
            }
            // ShowWinOrLoseScore runs 1.5 seconds after the dice start moving.
            Singleton<TimerMgr>.Instance.AddTimer(1.5f, ShowWinOrLoseScore);

        }

        // 开骰动画移动骰子到中间
        private void MoveDiceToCenter(Transform go, Vector3 position, Vector3 scale)
        {
            // from is reset to the die's current local position each time, and ResetDicePos later
            // puts the die back at that from value. The position tween keeps its own duration; the
            // scale tween always runs from one to scale in 0.2 seconds.
            TweenPosition tween = go.gameObject.GetComponent<TweenPosition>();
            tween.from = tween.transform.localPosition;
            tween.to = position;

            tween.ResetToBeginning();
            tween.PlayForward();

            TweenScale tweenScale = go.gameObject.GetComponent<TweenScale>();
            tweenScale.from = Vector3.one;
            tweenScale.to = scale;
            tweenScale.duration = 0.2f;

            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }

        /// <summary>
        /// 显示赢的积分或者输的积分
        /// </summary>
        private void ShowWinOrLoseScore(object arg)
        {
            // 隐藏计时和叫骰菜单（如果因为超时导致的开骰，没有隐藏这些菜单的处理）
            Window.GetUIPanel<Panel_CallDice>(string.Empty).Hide();
   
            // Shown as "+" or "-" followed by Prize, chosen by isWinner; both values come from the
            // open message.
            if (GlobalClass.DiceGameClass.isWinner)
            {
                ShowWinInfo("+" + GlobalClass.DiceGameClass.Prize);
            }
            else
            {
                ShowLostInfo("-" + GlobalClass.DiceGameClass.Prize);
            }

            // 更新总番数
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                GlobalClass.UserInfo.str_Hall_totalScore = GlobalClass.DiceGameClass.ownerPoint.ToString();
            }
            else
            {
                GlobalClass.UserInfo.str_Hall_totalScore = GlobalClass.DiceGameClass.opponentPoint.ToString();
            }
            SetTotlePoints(GlobalClass.UserInfo.str_Hall_totalScore);

            // EndGame clears isRunning before Init runs 2.5 seconds later, so that Init lays out
            // the ready state and re-enables the bank and dole buttons.
            EndGame();

            Singleton<TimerMgr>.Instance.AddTimer(2.5f, Init);
        }

        // 游戏结束
        private void EndGame()
        {
            // Ends the round locally: isRunning false, open button hidden, first-hand menu flag
            // cleared, bank and dole buttons enabled again.
            GlobalClass.DiceGameClass.isRunning = false;
            ShowOrHideOpenBtn(false);
            isFirstSetCallDiceBtn = false;
            // 恢复银行按钮和救济金按钮的可用点击状态
            uiInfo.Btn_MyBank.GetComponent<UIButton>().isEnabled = true;
            uiInfo.Btn_ClubDole.GetComponent<UIButton>().isEnabled = true;
        }

        #region 声音处理
        /// <summary>
        /// Picks one win clip at random from the man folder for the room owner and the wom folder
        /// for a challenger, passing ShowWinOrLoseScore to PlayOneShot as its callback.
        /// </summary>
        private void PlayWinSound()
        {
            string dir = null;
            string file = null;
            // 房主播放男方声音，挑战者女方声音
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                dir = "Sound/putong/man/";
            }
            else
            {
                dir = "Sound/putong/wom/";
            }
            int index = UnityEngine.Random.Range(0, winSndArray.Length);
            file = winSndArray[index];
            SoundMgr.Instance.PlayOneShot(Vector3.zero, dir, file, 1.0f, ShowWinOrLoseScore);
        }
        #endregion

        // 还原骰子位置, 在Owner和Partner置空前调用
        private void ResetDicePos()
        {
            // Puts each die on both sides back at its tween's from position and unit scale; each
            // die needs a TweenPosition component.
            Transform diceTrans = uiInfo.Owner.transform.FindChild("Result");
            for (int i = 0, childNum = diceTrans.childCount; i < childNum; i++)
            {
                Transform item = diceTrans.GetChild(i);
                TweenPosition tween = item.GetComponent<TweenPosition>();

                tween.transform.localPosition = tween.from;
                tween.transform.localScale = Vector3.one;
            }

            diceTrans = uiInfo.Opponent.transform.FindChild("Result");
            for (int i = 0, childNum = diceTrans.childCount; i < childNum; i++)
            {
                Transform item = diceTrans.GetChild(i);
                TweenPosition tween = item.GetComponent<TweenPosition>();

                tween.transform.localPosition = tween.from;
                tween.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Hiding the own dice also resets every die on both sides, which is how dice moved by the
        /// last reveal go back before the next round; showing does not reset them.
        /// </summary>
        private void ShowOrHideOwnerResultDices(bool bShow)
        {
            Transform diceTrans = uiInfo.Owner.transform.FindChild("Result");
            if (!bShow)
            {
                ResetDicePos();
            }
            if (diceTrans != null)
            {
                diceTrans.gameObject.SetActive(bShow);
            }
        }

        private void ShowOrHideOpponentResultDices(bool bShow)
        {
            // Unlike the own side, hiding here does not reset positions.
            Transform diceTrans = uiInfo.Opponent.transform.FindChild("Result");
            if (diceTrans != null)
            {
                diceTrans.gameObject.SetActive(bShow);
            }
        }

        #endregion
        #endregion

        #region 按钮处理
        private void AddPointBtnHandler()
        {
            // Opens the point shop from the dice skin's Common folder.
            Window.GetUIPanel<Panel_PropShop>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/").Show();
        }

        private void BackBtnHandler()
        {
            // Asks for confirmation before leaving; once both players are ready the text warns
            // that RoomScore points will be deducted. Confirming sends the leave command with rid
            // and userid; the reply is handled in GotoLoginWinSendMsg.
            Debug.Log("dialog path: " + SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
            Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
            string content = "确定退出房间?";
            if (GlobalClass.DiceGameClass.opponentIsReady == "1" && GlobalClass.DiceGameClass.ownerIsReady == "1")
            {
                content = "中途退出游戏，将被扣除分数：" + GlobalClass.DiceGameClass.RoomScore.ToString();
            }
            pb.SetTipsPanel(null, content, 0, 2, delegate (object obj)
                             {
                                 JsonEvent.getInstance().SendJsonMsg("rid", "userid", GlobalClass.DiceGameClass.RoomNum, GlobalClass.UserInfo.str_UserID, (int)MessageSocket.MSG.SERVER_T_CLIENT_GOTO_LOGIN_SEND_CMD);
                             });
        }

        // 返回登录界面
        private void GotoLoginWinSendMsg(JsonData jsonData)
        {
            // Reply to the local leave request: ret "1" stores both totals, stops the round, sets
            // the hall total by role, clears the role flags and returns to the login window; ret
            // "0" shows the server's reason.
            string ret = jsonData["ret"].ToString();
            if (ret == "1")
            {
                string cPoint =  jsonData["info"]["cPoint"].ToString(); 
                string oPoint =  jsonData["info"]["oPoint"].ToString(); 
                GlobalClass.DiceGameClass.opponentPoint = long.Parse(cPoint);
                GlobalClass.DiceGameClass.ownerPoint = long.Parse(oPoint);

                GlobalClass.DiceGameClass.isRunning = false;

                if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    GlobalClass.UserInfo.str_Hall_totalScore = oPoint;
                }
                else
                {
                    GlobalClass.UserInfo.str_Hall_totalScore = cPoint;
                }

                // 退出房间
                if (!GlobalClass.DiceGameClass.isRoomOwner)
                {
                    GlobalClass.DiceGameClass.opponentIsJoin = false;
                }
                else
                {
                    // A challenger only clears opponentIsJoin; an owner also drops isRoomOwner.
                    GlobalClass.DiceGameClass.isRoomOwner = false;
                    GlobalClass.DiceGameClass.opponentIsJoin = false;
                }

                // 跳转回大厅（注意传参，不然界面不对）
                GotoLoginWin(null);
            }
            else if (ret == "0")
            {
                string reasonType = jsonData["info"]["reasonType"].ToString();
                string reasonText = DiceGameController.Instance.GetDescription(reasonType);
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                if (reasonType != "1000")
                {
                    pb.SetTipsPanel(null, reasonText, 2, 0);
                }
                else
                {
                    pb.SetTipsPanel(null, reasonText, 0, 1, delegate (object arg) {
                                     DiceGameController.Instance.GotoLoginScene(null);

                                 });
                }
            }
        }

        // 返回登录界面响应
        private void GotoLoginWinResponseMsg(JsonData jsonData)
        {
            // The other side left or was removed; isOwner names which. For a local owner, "1"
            // means the room was dissolved and the dialog leads to login, while "0" means the
            // challenger left and the owner stays and Init resets the table. A local challenger
            // always goes to login when the dialog closes.
            string rid = jsonData["rid"].ToString();
            string player = jsonData["player"].ToString();
            string isOwner = jsonData["isOwner"].ToString();
            string cPoint = jsonData["cPoint"].ToString();
            string oPoint = jsonData["oPoint"].ToString();
            GlobalClass.DiceGameClass.opponentPoint = long.Parse(cPoint);
            GlobalClass.DiceGameClass.ownerPoint = long.Parse(oPoint);

            Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");

            GlobalClass.DiceGameClass.isRunning = false;

            if (GlobalClass.DiceGameClass.isRoomOwner) // 自己是房主
            {
                // 清除挑战者的信息
                ShowOrHideOpponentPlayerName(null, null, false);
                GlobalClass.DiceGameClass.opponentIsJoin = false;

                GlobalClass.UserInfo.str_Hall_totalScore = oPoint;

                if (isOwner == "1") // 房主超时未准备，房间自动解散
                {
                    pb.SetTipsPanel(null, "超时未准备,房间解散！", 0, 1, GotoLoginWin);
                    GlobalClass.UserInfo.str_Hall_totalScore = oPoint;
                }
                else if (isOwner == "0")
                {
                    // The stake button is disabled because no challenger is present any more.
                    SetModiftBtnEnable(false);
                    // 如果是挑战者主动退出，则停留在房间等待重新加入挑战者
                    pb.SetTipsPanel(null, "挑战者 " + GlobalClass.DiceGameClass.opponentPlayerName + " 已经退出该房间", 0, 1);
                    Init();
                }
            }
            else // 自己是挑战者
            {
                // 清除房主的信息
                ShowOrHideOpponentPlayerName(null, null, false);
                GlobalClass.UserInfo.str_Hall_totalScore = cPoint;
                GlobalClass.DiceGameClass.opponentIsJoin = false;

                if (isOwner == "0") // 挑战者超时未准备，自动被踢出房间
                {
                    pb.SetTipsPanel(null, "超时未准备,您已被请出房间！", 0, 1, GotoLoginWin);
                }
                else if (isOwner == "1")
                {
                    // 如果是房主主动退出，则挑战者返回大厅
                    pb.SetTipsPanel(null, "房主 " + GlobalClass.DiceGameClass.ownerPlayerName + " 已经退出该房间，房间解散！", 0, 1, GotoLoginWin);
                }
            }
        }

        /// <summary>
        /// Resets firstHandTag and allIn so the next room does not start as a first-hand or all-in
        /// round, then switches to the login window.
        /// </summary>
        private void GotoLoginWin(object obj)
        {
            // 一定要重置，不重置的话，首局游戏过后会出现首局游戏
            GlobalClass.DiceGameClass.firstHandTag = false;
            GlobalClass.DiceGameClass.allIn = false;
            // Cancels timers under the name "Init", the method ShowWinOrLoseScore schedules,
            // before the window changes.
            Singleton<TimerMgr>.Instance.CancelAll("Init");
            UIMgr.GetInstance().StartWindow(new Intent(typeof(Win_Login)));
        }

        private void HelpBtnHandler()
        {
            // Opens the rules panel.
            Window.GetUIPanel<Panel_Help>(string.Empty).Show();
        }

        private void ModifyRoomPointBtnHandler()
        {
            // Opens the stake setting panel.
            Window.GetUIPanel<Panel_PointSetting>(string.Empty).Show();
        }

        private void ReadyBtnHandler()
        {
            // Ignored when the point check fails or a round is running. The flag flips before
            // sending: from false it sends isReady "1", from true "0", and the server's reply in
            // ReadyMsg then sets the real state.
            if (!CheckCanReady() || GlobalClass.DiceGameClass.isRunning)
            {
                return;
            }

            bReadyGame = !bReadyGame;

            if (bReadyGame)
            {
                // room_id userid, isReady
                JsonEvent.getInstance().SendJsonMsg("rid", "id", "isReady", GlobalClass.DiceGameClass.RoomNum,
                    GlobalClass.UserInfo.str_UserID, "1", (int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD);
            }
            else
            {
                JsonEvent.getInstance().SendJsonMsg("rid", "id", "isReady", GlobalClass.DiceGameClass.RoomNum,
                    GlobalClass.UserInfo.str_UserID, "0", (int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD);
            }
        }

        private bool CheckCanReady()
        {
            // The local role's usable points must reach the larger of GuaranteePoint and
            // RoomScore: with GuaranteePoint 1000 and RoomScore 2000, an owner with a total of
            // 2500 has 1500 usable and is refused with a tip and false.
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                long ownerSUsedPoint = GetOwnerUsedPoint();
                if (ownerSUsedPoint < Mathf.Max(GlobalClass.DiceGameClass.GuaranteePoint, (int)GlobalClass.DiceGameClass.RoomScore))
                {
                    Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                    pb.SetTipsPanel(null, "房主可用点数不足，请检查！", 2, 0);
                    return false;
                }
            }
            else
            {
                long opponentSUsedPoint = GetOpponentUsedPoint();
                if (opponentSUsedPoint < System.Math.Max(GlobalClass.DiceGameClass.GuaranteePoint, GlobalClass.DiceGameClass.RoomScore))
                {
                    Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                    pb.SetTipsPanel(null, "挑战者可用点数不足，请检查！", 2, 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// room_id userid, isReady
        /// </summary>
        /// <param name="jsonData"></param>
        private void ReadyMsg(JsonData jsonData)
        {
            // Reply to the local ready request: ret "1" carries both ready flags under info and
            // may start the round; any other ret shows the server's reason.
            string ret = jsonData["ret"].ToString(); // 0有错误 1正确

            // 检查返回值
            if (ret == "1")
            {
                string oReady = jsonData["info"]["oReady"].ToString();
                string cReady = jsonData["info"]["cReady"].ToString();

                // 自动准备判断处理
                if (GlobalClass.DiceGameClass.isRoomOwner) // 房主
                {
                    // An owner who is now ready cannot change the stake, gets the auto button, and
                    // leaves auto mode by sending auto "0" if it was on.
                    if (oReady == "1")
                    {
                        // 设置对局点数隐藏
                        uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;

                        // 恢复自动游戏按钮
                        ShowOrHideAutoBtn(true);
                        if (GlobalClass.DiceGameClass.ownerPlayerDeposit == "1")
                        {
                            // 房主处于自动游戏模式，则取消自动游戏，回复正常状态
                            JsonEvent.getInstance().SendJsonMsg("rid", "id", "auto", GlobalClass.DiceGameClass.RoomNum,
                                GlobalClass.UserInfo.str_UserID, "0", (int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_SEND_CMD); // 设置为0
                        }
                    }
                    else if (oReady == "0")
                    {
                        // 设置对局点数显示
                        uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = true;

                        // 恢复自动游戏按钮
                        ShowOrHideAutoBtn(false);
                    }
                }
                else // 挑战者
                {
                    // A challenger who is now ready gets the auto button and likewise leaves auto
                    // mode if it was on.
                    if (cReady == "1")
                    {
                        ShowOrHideAutoBtn(true);
                        if (GlobalClass.DiceGameClass.opponentPlayerDeposit == "1")
                        {
                            // 如果挑战者自动模式，则取消自动级游戏，恢复当前状态
                            JsonEvent.getInstance().SendJsonMsg("rid", "id", "auto", GlobalClass.DiceGameClass.RoomNum,
                                GlobalClass.UserInfo.str_UserID, "0", (int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_SEND_CMD); // 设置为0
                        }
                    }
                    else if (cReady == "0")
                    {
                        // 恢复自动游戏按钮
                        ShowOrHideAutoBtn(false);
                    }
                }

                Debug.Log("ReadyMsg oReady: " + oReady + " cReady:" + cReady);

                // Both flags are stored after the role handling and before the ready tag and the
                // start check read them.
                GlobalClass.DiceGameClass.ownerIsReady = oReady;
                GlobalClass.DiceGameClass.opponentIsReady = cReady;

                SetIsReadyTitleStatue();

                // When both flags are "1" the round starts here; otherwise the button label
                // follows the local player's own flag.
                if (CanStartGame()) //开局
                {
                    SetBtnState(uiInfo.ReadyBtn, "取消准备");
                    bReadyGame = true;

                    // 开始游戏: 房主和挑战者用掷骰
                    StartGame();
                }
                else
                {
                    if (GlobalClass.DiceGameClass.isRoomOwner)
                    {
                        if (oReady == "1")
                        {
                            SetBtnState(uiInfo.ReadyBtn, "取消准备");
                            bReadyGame = true;
                        }
                        else
                        {
                            SetBtnState(uiInfo.ReadyBtn, "准备");
                            bReadyGame = false;
                        }
                    }
                    else
                    {
                        if (cReady == "1")
                        {
                            SetBtnState(uiInfo.ReadyBtn, "取消准备");
                            bReadyGame = true;
                        }
                        else
                        {
                            SetBtnState(uiInfo.ReadyBtn, "准备");
                            bReadyGame = false;
                        }
                    }

                }


                return;
            }
            else // 0表示有错误
            {
                string reasonType = jsonData["info"]["reasonType"].ToString();
                string reasonText = DiceGameController.Instance.GetDescription(reasonType);
                // On an error the local ready state is set back to false before the reason is
                // shown.
                bReadyGame = false;
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                if (reasonType != "1000")
                {
                    pb.SetTipsPanel(null, reasonText, 2, 0);
                }
                else
                {
                    pb.SetTipsPanel(null, reasonText, 0, 1, delegate (object arg) {
                                     DiceGameController.Instance.GotoLoginScene(null);

                                 });
                }

                return;
            }
        }

        private void ReadyResponseMsg(JsonData jsonData)
        {
            // Broadcast of a ready change by the other player; both flags are stored, and for an
            // owner the stake button is disabled once either side is ready and enabled only when
            // both are "0".
            string oReady = jsonData["oReady"].ToString();
            string cReady = jsonData["cReady"].ToString();

            GlobalClass.DiceGameClass.ownerIsReady = oReady;
            GlobalClass.DiceGameClass.opponentIsReady = cReady;

            SetIsReadyTitleStatue();

            // 每次修改准备按钮的状态公用点数设置
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                if (oReady == "1" || cReady == "1")
                {
                    uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;
                }
                if (oReady == "0" && cReady == "0")
                {
                    uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = true;
                }
            }

            if (CanStartGame()) //开局
            {
                // 开始游戏: 房主和挑战者用掷骰
                StartGame();
            }
        }

        private bool CanStartGame()
        {
            // True only when both ready flags are exactly "1".
            if (GlobalClass.DiceGameClass.ownerIsReady == "1" && GlobalClass.DiceGameClass.opponentIsReady == "1")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 开始游戏
        /// </summary>
        private void StartGame()
        {
            // Marks the round as running, arms the first-hand call, disables bank and dole buttons
            // and plays the shake; the dice values arrive separately in the dice result message.
            Debug.Log("StartGame...");
            GlobalClass.DiceGameClass.isRunning = true;
            firstCallDice = true;
            // 隐藏银行按钮和救济金按钮的可用点击状态
            uiInfo.Btn_MyBank.GetComponent<UIButton>().isEnabled = false;
            uiInfo.Btn_ClubDole.GetComponent<UIButton>().isEnabled = false;
            // 播放摇色子声音动画效果广播
            ShakeDiceAnimation();
        }

        // 摇骰子响应（反序）
        private void DicePointResponseMsg(JsonData jsonData)
        {
            // result holds ten dash-separated values; isOwnerDice "1" means the first five are the
            // owner's and the last five the opponent's, "0" the reverse. For "1-2-3-4-5-6-6-6-1-2"
            // with "1", the owner gets 1,2,3,4,5 and the opponent 6,6,6,1,2. Fewer than ten parts
            // or a non-numeric part throws.
            string dicePoint = jsonData["result"].ToString();
            string[] everyPoint = dicePoint.Split('-');
            string isOwnerDice = jsonData["isOwnerDice"].ToString();

            oCanBid = jsonData["oCanBid"].ToString();
            cCanBid = jsonData["cCanBid"].ToString();
            Debug.Log("DicePointResponseMsg: " + isOwnerDice + " oCanBid: " + oCanBid + "cCanBid: " + cCanBid);

            if (isOwnerDice == "1")
            {
                GlobalClass.DiceGameClass.ownerPlayerDice = new int[5];

                for (int i = 0; i < 5; i++)
                {
                    GlobalClass.DiceGameClass.ownerPlayerDice[i] = int.Parse(everyPoint[i]);
                }

                GlobalClass.DiceGameClass.opponentPlayerDice = new int[5];

                for (int i = 5; i < 10; i++)
                {
                    GlobalClass.DiceGameClass.opponentPlayerDice[i - 5] = int.Parse(everyPoint[i]);
                }
            }
            else
            {
                GlobalClass.DiceGameClass.opponentPlayerDice = new int[5];

                for (int i = 0; i < 5; i++)
                {
                    GlobalClass.DiceGameClass.opponentPlayerDice[i] = int.Parse(everyPoint[i]);
                }

                GlobalClass.DiceGameClass.ownerPlayerDice = new int[5];

                for (int i = 5; i < 10; i++)
                {
                    GlobalClass.DiceGameClass.ownerPlayerDice[i - 5] = int.Parse(everyPoint[i]);
                }

            }

            // The local player's dice always go to LeftDown, so a challenger shows
            // opponentPlayerDice there.
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                SetSakeDicePoint(GlobalClass.DiceGameClass.ownerPlayerDice, Position.LeftDown);
                SetSakeDicePoint(GlobalClass.DiceGameClass.opponentPlayerDice, Position.RightUp);

            }
            else
            {
                SetSakeDicePoint(GlobalClass.DiceGameClass.opponentPlayerDice, Position.LeftDown);
                SetSakeDicePoint(GlobalClass.DiceGameClass.ownerPlayerDice, Position.RightUp);
            }
            // The shake plays again with the new dice in place; its callback decides whose turn it
            // is.
            ShakeDiceAnimation();
        }

        private void AutoBtnHandler()
        {
            // The flag flips before sending: from false it sends auto "1", from true "0";
            // DepositSendMsg then sets it from the server's answer.
            bAutoGame = !bAutoGame;
            if (bAutoGame)
            {
                JsonEvent.getInstance().SendJsonMsg("rid", "id", "auto", GlobalClass.DiceGameClass.RoomNum, GlobalClass.UserInfo.str_UserID, "1",
                    (int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_SEND_CMD);
            }
            else
            {
                JsonEvent.getInstance().SendJsonMsg("rid", "id", "auto", GlobalClass.DiceGameClass.RoomNum, GlobalClass.UserInfo.str_UserID, "0",
                    (int)MessageSocket.MSG.SERVER_T_CLIENT_DEPOSIT_SEND_CMD);
            }
        }

        private void SetBtnState(GameObject target, string label, bool changeBtnColor = true)
        {
            // Nothing changes when target has no UIButton; the text goes to the child named Label.
            UIButton button = target.GetComponent<UIButton>();

            if (button != null)
            {
                if (changeBtnColor)
                {
                    NGUIUtility.SwapButtonState(button, true, true);
                }
                target.transform.FindChild("Label").GetComponent<UILabel>().text = label;
            }
        }

        private void SetRoomCode(string code, bool showOrHide)
        {
            // When hidden, code is ignored and the label keeps its previous text.
            uiInfo.RoomNum.SetActive(showOrHide);
            if (showOrHide)
            {
                Transform roomCode = uiInfo.RoomNum.transform.FindChild("RoomCode");
                roomCode.GetComponent<UILabel>().text = code;
            }
        }

        private void DepositSendMsg(JsonData jsonData)
        {
            // Reply to an auto-play request: ret "1" stores both auto flags and updates the local
            // auto label; ret "0" shows the reason and resets bAutoGame.
            string ret = jsonData["ret"].ToString(); // 0有错误 1正确

            // 检查返回值
            if (ret == "1")
            {
                string oAuto = jsonData["info"]["oAuto"].ToString();
                string cAuto = jsonData["info"]["cAuto"].ToString();
               
                GlobalClass.DiceGameClass.ownerPlayerDeposit = oAuto;
                GlobalClass.DiceGameClass.opponentPlayerDeposit = cAuto;

                string isOwner = jsonData["info"]["isOwner"].ToString();
                Debug.Log("+++++++++++++++++++++++++++++++++++++++++===DepositResponseMsg,cAuto: "
                   + cAuto + " oAuto: " + oAuto + " isOwner: " + isOwner);

                SetAutoBtnStatue(oAuto, cAuto, isOwner);

                // If the side named by isOwner has just turned auto on while ready and no round is
                // running, an isReady "0" request is sent for the local user.
                if (isOwner == "1")
                {
                    //根据自动状态  如果退出要准备状态
                    if (oAuto == "1" && GlobalClass.DiceGameClass.ownerIsReady == "1" && !GlobalClass.DiceGameClass.isRunning)
                    {
                        // 发送取消准备命令
                        JsonEvent.getInstance().SendJsonMsg("rid", "id", "isReady", GlobalClass.DiceGameClass.RoomNum,
                                 GlobalClass.UserInfo.str_UserID, "0", (int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD);
                    }
                }
                else
                {
                    if (cAuto == "1" && GlobalClass.DiceGameClass.opponentIsReady == "1" && !GlobalClass.DiceGameClass.isRunning)
                    {
                        // 发送取消准备命令
                        JsonEvent.getInstance().SendJsonMsg("rid", "id", "isReady", GlobalClass.DiceGameClass.RoomNum,
                                GlobalClass.UserInfo.str_UserID, "0", (int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD);
                    }
                }
            }
            else if (ret == "0")
            {
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                string reasonType = jsonData["info"]["reasonType"].ToString();
                string reasonText = DiceGameController.Instance.GetDescription(reasonType);
                pb.SetTipsPanel(null, reasonText, 2, 0);

                // 重置自动游戏按钮
                bAutoGame = false;
            }
        }

        private void DepositResponseMsg(JsonData jsonData)
        {
            // Broadcast of an auto-play change: stores both ready and auto flags and updates the
            // local auto label.
            string oReady = jsonData["oReady"].ToString();
            string cReady = jsonData["cReady"].ToString();

            GlobalClass.DiceGameClass.ownerIsReady = oReady;
            GlobalClass.DiceGameClass.opponentIsReady = cReady;

            string cAuto = jsonData["cAuto"].ToString();
            string oAuto = jsonData["oAuto"].ToString();

            GlobalClass.DiceGameClass.opponentPlayerDeposit = cAuto;
            GlobalClass.DiceGameClass.ownerPlayerDeposit = oAuto;

            string isOwner = jsonData["isOwner"].ToString();
            Debug.Log("+++++++++++++++++++++++++++++++++++++++++===DepositResponseMsg,cAuto: "
               + cAuto + " oAuto: " + oAuto + " isOwner: " + isOwner + " oReady: " + oReady + " cReady:" + cReady);

            SetAutoBtnStatue(oAuto, cAuto, isOwner);

            // 加入条件 : 房主，没游戏，挑战者处于自动玩状态
            if (GlobalClass.DiceGameClass.isRoomOwner && !GlobalClass.DiceGameClass.isRunning
                && cAuto == "1" && GlobalClass.DiceGameClass.firstHandTag && CanStartGame())
            {
                // 开始游戏: 房主和挑战者用掷骰
                StartGame();
            }
        }

        private void SetModifyBtnStatue()
        {
            // For an owner the stake button is enabled only when neither side is ready and a
            // challenger has joined; a challenger never gets it.
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                if (GlobalClass.DiceGameClass.ownerIsReady == "1" || GlobalClass.DiceGameClass.opponentIsReady == "1" 
                    || !GlobalClass.DiceGameClass.opponentIsJoin)
                {
                    uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = true;
                }
            }
            else
            {
                // 如果不是房主，则禁用修改对局点数按钮
                uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = false;
            }
        }

        private void SetReadyBtnStatue(string isReady)
        {
            // Sets the ready label and bReadyGame from "1" or "0"; other values change nothing.
            if (isReady == "1")
            {
                SetBtnState(uiInfo.ReadyBtn, "取消准备");
                bReadyGame = true;
            }
            else if (isReady == "0")
            {
                SetBtnState(uiInfo.ReadyBtn, "准备");
                bReadyGame = false;
            }
        }

        private void SetAutoBtnStatue(string ownerAuto, string opponentAuto, string isOwner)
        {
            // Only a change for the local player's own role is applied: an owner reacts when
            // isOwner is "1" and reads ownerAuto, a challenger when it is "0" and reads
            // opponentAuto. The label is swapped without the button colour change.
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                if (isOwner == "1")
                {
                    // 设置自动游戏按钮状态
                    if (ownerAuto == "1")
                    {
                        bAutoGame = true;
                        SetBtnState(uiInfo.AutoBtn, "取消自动游戏", false);
                    }
                    else
                    {
                        bAutoGame = false;
                        SetBtnState(uiInfo.AutoBtn, "自动游戏", false);
                    }
                }
            }
            else
            {
                if (isOwner == "0")
                {
                    // 设置自动游戏按钮状态
                    if (opponentAuto == "1")
                    {
                        bAutoGame = true;
                        SetBtnState(uiInfo.AutoBtn, "取消自动游戏", false);
                    }
                    else
                    {
                        bAutoGame = false;
                        SetBtnState(uiInfo.AutoBtn, "自动游戏", false);
                    }
                }
            }
        }

        /// <summary>
        /// 显示开骰按钮
        /// </summary>
        /// <param name="bShow"></param>
        private void ShowOrHideOpenBtn(bool bShow)
        {
            // Showing also re-enables the button, undoing the disable in OpenBtnHandler.
            uiInfo.OpenBtn.SetActive(bShow);
            if (bShow)
            {
                uiInfo.OpenBtn.GetComponent<UIButton>().isEnabled = true;
            }
        }

        /// <summary>
        /// 显示不开骰按钮
        /// </summary>
        /// <param name="bShow"></param>
        private void ShowOrHideDotOpenBtn(bool bShow)
        {
            // Showing also re-enables the button.
            uiInfo.NotOpenBtn.SetActive(bShow);
            if (bShow)
            {
                uiInfo.NotOpenBtn.GetComponent<UIButton>().isEnabled = true;
            }
        }
        /// <summary>
        /// 显示自动按钮
        /// </summary>
        /// <param name="bShow"></param>
        private void ShowOrHideAutoBtn(bool bShow)
        {
            // Passing false returns at once; only true changes the button's active state.
            if (!bShow)
            {
                return;
            }

            uiInfo.AutoBtn.SetActive(bShow);
        }

        /// <summary>
        /// 显示准备按钮
        /// </summary>
        /// <param name="bShow"></param>
        private void ShowOrHideReadyBtn(bool bShow)
        {
            // Sets the ready button's active state directly.
            uiInfo.ReadyBtn.SetActive(bShow);
        }

        private void ShowOrHideIsReadyTitle(bool bShow, string title = "准备")
        {
            // The text is written before the visibility changes; any exception is caught and only
            // logged.
            try
            {
                uiInfo.IsReadyBtn.GetComponent<UILabel>().text = title;
                uiInfo.IsReadyBtn.SetActive(bShow);
            }
            catch (Exception)
            {
                Debug.Log("Exception: ShowOrHideIsReadyTitle!");
            }
        }
         
        private void SetIsReadyTitleStatue()
        {
            // The tag shows the other side's ready state: an owner watches opponentIsReady and a
            // challenger ownerIsReady; values other than "0" and "1" leave it unchanged.
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                if (GlobalClass.DiceGameClass.opponentIsReady == "1")
                {
                    ShowOrHideIsReadyTitle(true, "准备");
                }
                else if (GlobalClass.DiceGameClass.opponentIsReady == "0")
                {
                    ShowOrHideIsReadyTitle(false, "准备");
                }
            }
            else
            {
                if (GlobalClass.DiceGameClass.ownerIsReady == "1")
                {
                    ShowOrHideIsReadyTitle(true, "准备");
                }
                else if (GlobalClass.DiceGameClass.ownerIsReady == "0")
                {
                    ShowOrHideIsReadyTitle(false, "准备");
                }

            }
            // Both sides ready hides the tag whatever the branch above did.
            if (GlobalClass.DiceGameClass.ownerIsReady == "1" && GlobalClass.DiceGameClass.opponentIsReady == "1")
            {
                 ShowOrHideIsReadyTitle(false, "准备");
            }
		}

        // 开骰
        private void OpenBtnHandler()
        {
            // The open button is disabled at once and stays so until ShowOrHideOpenBtn(true)
            // re-enables it. Both call markers are hidden, a disbelieve clip plays, and the open
            // command is sent with the room number as text.
            uiInfo.OpenBtn.GetComponent<UIButton>().isEnabled = false;
            HidePlayerPoint(Position.LeftDown);
            HidePlayerPoint(Position.RightUp);
            
            // 发送开骰命令
            PlayOpenSound();
            JsonEvent.getInstance().SendJsonMsg("rid", "id", GlobalClass.DiceGameClass.RoomNum.ToString(),
                GlobalClass.UserInfo.str_UserID, (int)MessageSocket.MSG.SERVER_T_CLIENT_OPENDICE_SEND_CMD);
        }

        // 开骰通知
        private void OpenDiceSendMsg(JsonData jsonData)
        {
            // Reply to the local open request: ret "1" stores prize, result and both totals,
            // records who opened and starts the reveal; any other ret shows the reason.
            string ret = jsonData["ret"].ToString(); // 0有错误 1正确
            if (ret == "1")
            {
                string winner = jsonData["info"]["winner"].ToString();
                string loser = jsonData["info"]["loser"].ToString();
                string prize = jsonData["info"]["prize"].ToString();
                string oPoint = jsonData["info"]["oPoint"].ToString();
                string cPoint = jsonData["info"]["cPoint"].ToString();
                string isOwner = jsonData["info"]["isOwner"].ToString();
                Debug.Log("+++++++++++++++++OpenDiceSendMsg, winner: " + winner + " loser: "
                    + loser + " prize: " + prize + " oPoint:" + oPoint + " cPoint:" + cPoint);

                GlobalClass.DiceGameClass.Prize = prize;
                // The local player wins only if the winner id equals the local user id.
                GlobalClass.DiceGameClass.isWinner = CheckWinOrLost(winner);

                GlobalClass.DiceGameClass.ownerPoint = long.Parse(oPoint);
                GlobalClass.DiceGameClass.opponentPoint = long.Parse(cPoint);

                if (isOwner == "1")
                {
                    // Records whether the room owner opened, which picks the call checked in
                    // OpponentOpenDiceAnimationCallBack.
                    GlobalClass.DiceGameClass.openDiceIsOwner = true;
                }
                else
                {
                    GlobalClass.DiceGameClass.openDiceIsOwner = false;
                }

                // 开骰动画
                OpponentOpenDiceAnimation();

                //隐藏计时
                Window.GetUIPanel<Panel_TimeTips>(string.Empty).Hide();
            }
            else
            {
                string reasonType = jsonData["info"]["reasonType"].ToString();
                string reasonText = DiceGameController.Instance.GetDescription(reasonType);
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                pb.SetTipsPanel(null, reasonText, 2, 0);
            }
        }

        /// <summary>
        /// Broadcast of an open by the other player: the same fields as in OpenDiceSendMsg sit at
        /// the top level, without ret.
        /// </summary>
        private void OpenDiceResponseMsg(JsonData jsonData)
        {
            string winner = jsonData["winner"].ToString();
            string loser = jsonData["loser"].ToString();
            string prize = jsonData["prize"].ToString();
            string oPoint = jsonData["oPoint"].ToString();
            string cPoint = jsonData["cPoint"].ToString();
            string isOwner = jsonData["isOwner"].ToString();

            GlobalClass.DiceGameClass.Prize = prize;
            GlobalClass.DiceGameClass.isWinner = CheckWinOrLost(winner);
            GlobalClass.DiceGameClass.ownerPoint = long.Parse(oPoint);
            GlobalClass.DiceGameClass.opponentPoint = long.Parse(cPoint);

            if (isOwner == "1")
            {
                GlobalClass.DiceGameClass.openDiceIsOwner = true;
            }
            else
            {
                GlobalClass.DiceGameClass.openDiceIsOwner = false;
            }

            // 开骰动画
            OpponentOpenDiceAnimation();

            //隐藏计时
            Window.GetUIPanel<Panel_TimeTips>(string.Empty).Hide();
        }

        /// <summary>
        /// Sends isReady "1" for the local user when the auto flag of the local role is "1" and
        /// isOwner names that role.
        /// </summary>
        void AutoGameAfterOpenDiceHandler(string oAuto, string cAuto, string isOwner)
        {
            // 开骰后开始自动游戏
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                if (oAuto == "1" && isOwner == "1")
                {
                    // 发送准备
                    JsonEvent.getInstance().SendJsonMsg("rid", "id", "isReady", GlobalClass.DiceGameClass.RoomNum, GlobalClass.UserInfo.str_UserID, "1", (int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD);
                }
            }
            else
            {
                if (cAuto == "1" && isOwner == "0")
                {
                    // 发送准备
                    JsonEvent.getInstance().SendJsonMsg("rid", "id", "isReady", GlobalClass.DiceGameClass.RoomNum, GlobalClass.UserInfo.str_UserID, "1", (int)MessageSocket.MSG.SERVER_T_CLIENT_READY_RESPONSE_CMD);
                }
            }
        }
        private bool CheckWinOrLost(string winnerID)
        {
            // Exact string comparison against the local user id.
            if (winnerID == GlobalClass.UserInfo.str_UserID)
            {
                return true;
            }
            return false;
        }

        #region 声音处理
        /// <summary>
        /// Picks a disbelieve clip at random from the man folder for the owner and the wom folder
        /// for a challenger.
        /// </summary>
        private void PlayOpenSound()
        {
            string dir = null;
            string file = null;
            // 房主播放男方声音，挑战者女方声音
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                dir = "Sound/putong/man/";
            }
            else
            {
                dir = "Sound/putong/wom/";
            }
            int index = UnityEngine.Random.Range(0, unbelieveSndArray.Length);
            file = unbelieveSndArray[index];
            SoundMgr.Instance.PlayOneShot(Vector2.zero, dir, file);
        }

        private void DotOpenBtnHandler()
        {
        }

        // 拷贝房间号
        private void CopyRoomBtnHandler()
        {
            // Copies the room code text through the plugin copy event, then shows a confirmation
            // tip.
            string roomNum = uiInfo.RoomCode.text;
            Debug.Log("CopyRoomBtnHandler" + roomNum);
            Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");

            PluginsSDK.ExecutePluginsEvent(PluginsSDK.PluginsEvent.COPYTEXT, roomNum);

            pb.SetTipsPanel(null, "房间号复制成功", 1, 0);
        }

        /// <summary>
        /// Picks a believe clip at random, with the folder chosen by role as in PlayOpenSound.
        /// </summary>
        private void PlayDotOpenSound()
        {
            string dir = null;
            string file = null;
            // 房主播放男方声音，挑战者女方声音
            if (GlobalClass.DiceGameClass.isRoomOwner)
            {
                dir = "Sound/putong/man/";
            }
            else
            {
                dir = "Sound/putong/wom/";
            }
            int index = UnityEngine.Random.Range(0, believeSndArray.Length);
            file = believeSndArray[index];
            SoundMgr.Instance.PlayOneShot(Vector2.zero, dir, file);
        }
        #endregion

        private void RelinkResponseMsg(JsonData jsonData)
        {
			// Half a second after the other player reconnects, the tag is hidden and then rebuilt
			// from the ready flags, which replaces the offline text set by
			// OpponentOffLineResponseMsg.
			string rid = jsonData["rid"].ToString();
			string player = jsonData["player"].ToString();
			Debug.Log("++++++++++++++RelinkResponseMsg+++++++++++++: " + player);

            Singleton<TimerMgr>.Instance.AddTimer(0.5f, delegate ()
            {
                ShowOrHideIsReadyTitle(false, "准备");
                SetIsReadyTitleStatue();
            });
        }


        // 掉线超时未重连(该房间已经关闭了)
        private void RoomClosePrsponseMsg(JsonData jsonData)
        {


            // The room was closed by the server; the role flags are cleared and the dialog returns
            // to login when dismissed.
            if (!GlobalClass.DiceGameClass.isRoomOwner)
            {
                GlobalClass.DiceGameClass.opponentIsJoin = false;
            }
            else
            {
                GlobalClass.DiceGameClass.isRoomOwner = false;
                SetModiftBtnEnable(false);
            }

            string reason = jsonData["reason"].ToString();
            string nickName = jsonData["nickName"].ToString();

            // 退出房间
            if (!GlobalClass.DiceGameClass.isRoomOwner)
            {
                GlobalClass.DiceGameClass.opponentIsJoin = false;
            }
            else
            {
                GlobalClass.DiceGameClass.isRoomOwner = false;
                GlobalClass.DiceGameClass.opponentIsJoin = false;
            }

            Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
            //对家掉线超时
            if (reason == "0")
            {

                pb.SetTipsPanel(null, "房主超时未准备,房间解散", -1, 1, GotoLoginWin);
            }
            else if (reason == "1")
            {
                pb.SetTipsPanel(null, "房主掉线超时未重连,房间解散", -1, 1, GotoLoginWin);
            }
        }

        // 对手掉线，需要等待N秒显示计时器N秒，N秒结束还是不连接上则自动返回房间（断线重连协议－发送请求链接响应协议）
        private void OpponentOffLineResponseMsg(JsonData jsonData)
        {
            // Reuses the ready tag to show 掉线 for the other player until RelinkResponseMsg
            // restores it.
            string isOwner = jsonData["isOwner"].ToString();
            string nickName = jsonData["nickName"].ToString();

			Debug.Log("对手已经掉线：" + nickName);
            ShowOrHideIsReadyTitle(true, "掉线");
        }

        private void UpdataOwnerAndOpponentsPointsMsg(JsonData jsonData)
        {
            // Applies both totals only while an opponent has joined; otherwise the message is
            // ignored.
            string oPoint = jsonData["oPoint"].ToString();
            string cPoint = jsonData["cPoint"].ToString();

            Debug.Log("opoint: " + oPoint + " cPoint: " + cPoint);

            if (GlobalClass.DiceGameClass.opponentIsJoin)
            {
                GlobalClass.DiceGameClass.ownerPoint = long.Parse(oPoint);
                GlobalClass.DiceGameClass.opponentPoint = long.Parse(cPoint);

                // An owner's own total fills the hall total and LeftDown, and the challenger's
                // usable points go to RightUp.
                if (GlobalClass.DiceGameClass.isRoomOwner)
                {
                    GlobalClass.UserInfo.str_Hall_totalScore = oPoint;
                    SetTotlePoints(oPoint);

                    long ownerUsablePoint = GetOwnerUsedPoint();
                    UpDateUsablePoint(Position.LeftDown, ownerUsablePoint.ToString());

                    long opponentUsablePoint = GetOpponentUsedPoint();
                    UpDateUsablePoint(Position.RightUp, opponentUsablePoint.ToString());
                }
                else
                {
                    // A challenger's seats swap: its own total from cPoint fills LeftDown and the
                    // owner's usable points go to RightUp.
                    GlobalClass.UserInfo.str_Hall_totalScore = cPoint;
                    SetTotlePoints(cPoint);

                    long ownerUsablePoint = GetOwnerUsedPoint();
                    UpDateUsablePoint(Position.RightUp, ownerUsablePoint.ToString());

                    long opponentUsablePoint = GetOpponentUsedPoint();
                    UpDateUsablePoint(Position.LeftDown, opponentUsablePoint.ToString());
                }
            }
        }

        private void SetModiftBtnEnable(bool enable)
        {
            // Sets the stake button's enabled state directly.
            uiInfo.ModifyRoomBtn.Content.GetComponent<UIButton>().isEnabled = enable;
        }
        private void SetReadyBtnEnable(bool enable)
        {
            // Sets the ready button's enabled state directly.
            uiInfo.ReadyBtn.GetComponent<UIButton>().isEnabled = enable;
        }
        #endregion

        #region  起手叫骰
        public void SetFirstDiceStatue(bool active)
        {
            // Sets firstHandTag to active.
            if (active)
            {
                GlobalClass.DiceGameClass.firstHandTag = true;
            }
            else
            {
                GlobalClass.DiceGameClass.firstHandTag = false;
            }
        }

        public void ShowFirstDiceTips(string tips)
        {
            // tips uses the bid encoding: "35" shows count label "3" and sprite DiceNum_5, then
            // turns off the first-hand button's own label. Non-numeric tips throw in int.Parse.
            int tempTip = int.Parse(tips);
            int dicePoint = tempTip % 10;
            int dicePointCount = tempTip / 10;

            Transform diceTrans = uiInfo.CallDicePiont.transform;
            diceTrans.FindChild("Label").GetComponent<UILabel>().text = dicePointCount.ToString();
            diceTrans.FindChild("Sprite").GetComponent<UISprite>().spriteName = "DiceNum_" + dicePoint.ToString();

            uiInfo.CallDicePiont.SetActive(true);
            uiInfo.CallDiceBtn.transform.GetChild(0).GetComponent<UILabel>().enabled = false;
        }

        private string GetFirstHandPoint()
        {
            // Rebuilds the bid from the display: label "3" and sprite DiceNum_5 give "35", the
            // text that SakeDiceAnimationCallBack sends as the first call.
            Transform diceTrans = uiInfo.CallDicePiont.transform;
            string count = diceTrans.FindChild("Label").GetComponent<UILabel>().text;
            string spriteName = diceTrans.FindChild("Sprite").GetComponent<UISprite>().spriteName;
            // Takes everything after the last '_' of the sprite name as the point.
            string point = spriteName.Substring(spriteName.LastIndexOf('_') + 1);
            return (count + point);
        }

        private void FirstCallDiceBtnHandler()
        {
            // 显示起手叫骰叫点菜单
            if (!GlobalClass.DiceGameClass.isRunning)
            {
                GlobalClass.DiceGameClass.firstHandTag = true;
                isFirstSetCallDiceBtn = true;
                Window.GetUIPanel<Panel_CallDice>(string.Empty).FirstCallDiceShow();
            }
        }

        private void CloseFirstCallDiceBtnHandler()
        {
            // 设置起手叫骰的状态
            GlobalClass.DiceGameClass.firstHandTag = false;
            uiInfo.CallDicePiont.SetActive(false);
            uiInfo.CallDiceBtn.transform.GetChild(0).GetComponent<UILabel>().enabled = true;
        }
        #endregion

        #region  救济金处理
        private void CubeDoleBtnHandler()
        {
            //  如果没有加入公会，则提示加入公会
            Debug.Log("CubeDoleBtnHandler");

            // int.Parse throws if str_ClubMsgRet is not a number; a value of zero or less means no
            // club and only a tip is shown.
            if (int.Parse(GlobalClass.ClubClass.str_ClubMsgRet) <= 0)
            {
                // 提示请加入公会
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                pb.SetTipsPanel(null, "请先加入公会", 2, 0);
            }
            else
            {
                // The dole panel gets a fresh layer depth and receives the current total label
                // text.
                ClubDolePanel.clubDolePanel.GetComponent<UIPanel>().depth = UIMgr.GetInstance().UpDateCurrentLayerNum();
                ClubDolePanel.clubDolePanel.ShowClubDolePanel(uiInfo.InputAllPoints.transform.GetChild(0).GetComponent<UILabel>().text);
            }
        }
        #endregion

        #region ALLIN
        /// <summary>
        /// The all-in stake is the smaller of both players' totals minus GuaranteePoint, cast to
        /// int: totals 9000 and 6000 with GuaranteePoint 1000 give 5000. It is sent as newP only if
        /// CheckTransPointEnabled accepts it, and the server's reply goes to
        /// ModifyRoomScoreSendMsg.
        /// </summary>
        private void SetRoomPointALLIN()
        {
            // 设置对局点数为两家点数的中较小的
            int tempResult = (int)System.Math.Min(GlobalClass.DiceGameClass.ownerPoint - GlobalClass.DiceGameClass.GuaranteePoint,
                GlobalClass.DiceGameClass.opponentPoint - GlobalClass.DiceGameClass.GuaranteePoint);

            if (CheckTransPointEnabled(tempResult))
            {
                JsonEvent.getInstance().SendJsonMsg("rid", "id", "newP", GlobalClass.DiceGameClass.RoomNum, GlobalClass.UserInfo.str_UserID, tempResult.ToString(),
                           (int)MessageSocket.MSG.SERVER_T_CLIENT_MODIFY_POINT_SEND_CMD);
            }
        }
        private bool CheckTransPointEnabled(int result)
        {
            // Checks in order and stops at the first failure with a tip: the stake must reach
            // GuaranteePoint, must not exceed either player's usable points, and the owner's
            // usable points must reach GuaranteePoint, as must the challenger's once one has
            // joined.
            long ownerSUsedPoint = GetOwnerUsedPoint();
            long opponentSUsedPoint = GetOpponentUsedPoint();

                // 对局点数不能小于50000
            if (result < GlobalClass.DiceGameClass.GuaranteePoint)
            {
                // 提示点数一定要大于50000
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                pb.SetTipsPanel(null, "设置点数不能小于50000，请检查！", 2, 0);
                return false;
            }

            // 对局点数不能大于自己的可用点数和对家的可用点数
            if (result > System.Math.Min(ownerSUsedPoint, opponentSUsedPoint))
            {
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                pb.SetTipsPanel(null, "设置点数不能大于房主或挑战者可用点数，请检查！", 2, 0);
                return false;
            }

            //可用点数小于50000
            if (ownerSUsedPoint < GlobalClass.DiceGameClass.GuaranteePoint)
            {
                // 提示：房主可用点数不足，不能修改点数
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                pb.SetTipsPanel(null, "房主可用点数不足，请检查！", 2, 0);
                return false;
            }
            else if (GlobalClass.DiceGameClass.opponentIsJoin && opponentSUsedPoint < GlobalClass.DiceGameClass.GuaranteePoint)
            {
                // 提示：挑战者可用点数不足，不能修改点数
                Panel_DialogBox pb = Window.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
                pb.SetTipsPanel(null, "挑战者可用点数不足，请检查！", 2, 0);
                return false;
            }

            return true;
        }
        #endregion
        #region 公共方法

        /// <summary>
        /// Total minus GuaranteePoint, never below zero: 1500 with GuaranteePoint 1000 gives 500,
        /// and 800 gives 0.
        /// </summary>
        public static long GetOwnerUsedPoint()
        {
            long ownerUsablePoint = GlobalClass.DiceGameClass.ownerPoint - GlobalClass.DiceGameClass.GuaranteePoint;
            if (ownerUsablePoint > 0)
            {
                return ownerUsablePoint;
            }
            
            return 0;
        }

        public static long GetOpponentUsedPoint()
        {
            // Same rule for the opponent's total.
            long opponentSUsedPoint = GlobalClass.DiceGameClass.opponentPoint - GlobalClass.DiceGameClass.GuaranteePoint;
            if (opponentSUsedPoint > 0)
            {
                return opponentSUsedPoint;
            }
            return 0;
        }
        #endregion
    }
}
