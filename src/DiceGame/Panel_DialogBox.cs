/*
 * Drives a reusable dialog: the constructor hands uiInfo to AssignAssetsInChildren and sets one
 * click handler, and SetTipsPanel shows the dialog with title, content, button captions, a button
 * layout and an optional callback with its argument. The callback runs on OK or Yes and in
 * ClosePanel, which a timer calls when one is set; Cancel and Close only hide. Show, Hide and
 * Destroy each call CancelAll with "ClosePanel", the method SetTipsPanel schedules, when a
 * TimerMgr instance exists.
 */
using System.Collections.Generic;
using Client.UIScript;
using UnityEngine;


namespace DiceGame
{
    /// <summary>
    /// 对话框
    /// </summary>
    public class Panel_DialogBox:Client.UIScript.UIPanel
    {
        public class UIInfo
        {
            public UIItem Label_Title;
            public UIItem Label_Content;
            public GameObject Btn_Cancle;
            public GameObject Btn_Yes;
            public GameObject Btn_OK;
        }
        struct Button
        {
            public const string Btn_Cancle = "Btn_Cancle";
            public const string Btn_Yes = "Btn_Yes";
            public const string Btn_OK = "Btn_OK";
            public const string Btn_Close = "Btn_Close";
        }

        UIInfo uiInfo = new UIInfo();
        ArgCallback mArgCallback;
        object mArg;

        private string Lb_Tips;

        public Panel_DialogBox(UIBaseWindow window, string path = "")
            : base(window, path)
        {
            // SetTipsPanel uses the button and label fields of uiInfo directly, so they must be
            // filled here before it is called.
            this.View.AssignAssetsInChildren(uiInfo);
            this.View.SetOnClickListener((btn) =>
                {

                    // Dispatch goes by GameObject name, so child names must equal the Button
                    // constants; clicks on other objects do nothing.
                    switch (btn.name)
                    {
                        case Button.Btn_OK:
                            OnBtn_TipsSureClick();
                            break;
                        case Button.Btn_Cancle:
                            OnBtn_TipsCancelClick();
                            break;
                        case Button.Btn_Yes:
                            OnBtn_YesClick();
                            break;
                        case Button.Btn_Close:
                            Hide();
                            break;
                    }
                    
                });
            // The dialog stays hidden until SetTipsPanel shows it.
            Hide();
        }



        public override void Show()
        {
            base.Show();
            // Re-running the depth step on each show keeps the dialog at or above the shared
            // counter, e.g. at 140 if other panels moved the counter to 130.
            SetPanelDepth();
            if (Singleton<TimerMgr>.HaveInstance())
            {
                Singleton<TimerMgr>.Instance.CancelAll("ClosePanel");
            }
        }

        public override void Hide()
        {
            base.Hide();

            if (Singleton<TimerMgr>.HaveInstance())
            {
                Singleton<TimerMgr>.Instance.CancelAll("ClosePanel");
            }
        }

        public override void Destroy()
        {
            base.Destroy();

            if (Singleton<TimerMgr>.HaveInstance())
            {
                Singleton<TimerMgr>.Instance.CancelAll("ClosePanel");
            }
        }
        void OnBtn_TipsSureClick()
        {

            if (mArgCallback != null)
            {
                mArgCallback(mArg);
            }
            Hide();
        }
        void OnBtn_TipsCancelClick()
        {
            Hide();
        }
        void OnBtn_YesClick()
        {
          
            if (mArgCallback != null)
                mArgCallback(mArg);

            Hide();
        }

        /// <summary>
        /// 设置弹出框
        /// </summary>
        /// <param name="labelTitle"></param>
        /// <param name="labelContent"></param>
        /// <param name="durationTime"></param>
        /// <param name="ButtonState"></param>
        /// <param name="ArgCallback"></param>
        /// <param name="arg"></param>
        /// <param name="cancleBtn"></param>
        /// <param name="okBtn"></param>
        /// <param name="yesBtn"></param>
        public void SetTipsPanel(string labelTitle = null,
                                 string labelContent = null,
                                 int durationTime = 2,
                                 int ButtonState = 0,
                                 ArgCallback ArgCallback = null,
                                 object arg = null,
                                 string cancleBtn = null,
                                 string okBtn = null,
                                 string yesBtn = null)
        {
            // Show runs first, so its CancelAll on ClosePanel happens before a new timer is added
            // below.
            Show();
            // A null or empty caption falls back to the built-in default text.
            uiInfo.Btn_Cancle.transform.FindChild("Label").GetComponent<UILabel>().text = string.IsNullOrEmpty(cancleBtn)?"取消":cancleBtn;
            uiInfo.Btn_OK.transform.FindChild("Label").GetComponent<UILabel>().text = string.IsNullOrEmpty(okBtn) ? "确定" : okBtn;
            uiInfo.Btn_Yes.transform.FindChild("Label").GetComponent<UILabel>().text = string.IsNullOrEmpty(yesBtn) ? "确定" : yesBtn;
            mArgCallback = ArgCallback;
            mArg = arg;
            // 0 and any unknown value hide all three buttons, 1 shows Yes alone, 2 shows OK and
            // Cancel.
            switch (ButtonState)
            {
                case 0:

                    uiInfo.Btn_OK.SetActive(false);
                    uiInfo.Btn_Cancle.SetActive(false);
                    uiInfo.Btn_Yes.SetActive(false);
                    break;
                case 1:

                    uiInfo.Btn_Yes.SetActive(true);
                    uiInfo.Btn_OK.SetActive(false);
                    uiInfo.Btn_Cancle.SetActive(false);
                    break;
                case 2:

                    uiInfo.Btn_OK.SetActive(true);
                    uiInfo.Btn_Cancle.SetActive(true);
                    uiInfo.Btn_Yes.SetActive(false);
                    break;
                default:

                    uiInfo.Btn_OK.SetActive(false);
                    uiInfo.Btn_Cancle.SetActive(false);
                    uiInfo.Btn_Yes.SetActive(false);
                    break;
            }
            // Null keeps the earlier text, since the panel is reused between calls.
            if (labelTitle != null)
            {
                uiInfo.Label_Title.text = labelTitle;
            }
            if (labelContent != null)
            {
                uiInfo.Label_Content.text = labelContent;
            }

            // With the default of 2 the dialog closes itself through ClosePanel, which also runs
            // the callback; pass 0 or less to keep it open until a button is pressed.
            if (durationTime>0)
            {
                Singleton<TimerMgr>.Instance.AddTimer(durationTime, ClosePanel);
            }
        }
        /// <summary>
        /// 关闭弹出框
        /// </summary>
        /// <param name="callBack"></param>
        public void ClosePanel()
        {
            Hide();

            // Hide runs before the callback here, so a callback that calls SetTipsPanel again
            // leaves the new dialog showing.
            if (mArgCallback != null)
                mArgCallback(mArg);
        }
    }
}
