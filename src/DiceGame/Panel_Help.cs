/*
 * Shows the dice game's help panel, which writes the rule text into a text item each time it is
 * shown and hides itself when its close button is clicked.
 */
using System.Collections.Generic;

using Client;
using Client.UIScript;

using UnityEngine;
using UnityEngine.SceneManagement;

using LitJson;

namespace DiceGame
{
    public class Panel_Help : Client.UIScript.UIPanel
    {

        //界面有需要更新的组件
        public class UIInfo
        {
            public UIItem Content;
            public GameObject ConentPanel;
        }
        UIInfo uiInfo = new UIInfo();
        //按钮名称
        struct Button
        {
            public const string CloseBtn = "CloseBtn";
        }
        public Panel_Help(UIBaseWindow window, string path = "") : base(window, path)
        {
            // Show and the depth call below read uiInfo's fields, so this binding has to run
            // first.
            View.AssignAssetsInChildren(uiInfo);

            View.SetOnClickListener((GameObject btn) =>
            {

                // Clicks are matched by the clicked object's name, so only an object named exactly
                // like a Button constant does anything; every other click is ignored.
                switch (btn.name)
                {
                    case Button.CloseBtn:
                        CloseBtnHandler();
                        break;
                }
            });
            SetChildPanelDepth(uiInfo.ConentPanel, 10);
        }

        public override void Show()
        {
            base.Show();
            
            // This runs after base.Show on every Show, so any earlier text in Content is replaced
            // with these rules.
            uiInfo.Content.text = "\r\n(1)开始游戏时，各参加者需要摇骰，然后自己看骰盅里面的骰子，不让其他人看到。" +
                                  "\r\n\n(2)由房主先喊出“X个Y”。下一位参加者喊出新的骰子数目和点数，X必须大于或等于上一次叫喊的，但如果X与上一位的相同的话，Y的点数必须大于上一位；如果X大于上一位的，Y的点数无须大于上一位。" +
                                  "\r\n\n(3)每一位玩家叫喊新的骰子数目和点数，直至有玩家开杀上一位叫骰者，清点所有玩家叫喊过的“Y点”的骰子。如果Y点骰子数目等于或大于上一位玩家叫喊过的X，即开杀玩家输，反之则赢，结算游戏点数后，游戏重新开始。" +
                                  "\r\n\n(4)一点不可以代替其他点数。" +
                                  "\r\n\n(5)每局点数只能由房主修改，最少50000，玩家身上保留点数不能低于50000。\r\n";

        }

        void CloseBtnHandler()
        {
            // Closing only hides the panel, so it can be shown again later.
            Hide();
        }
    }
}
