/*
 * Base for a panel loaded into a window: the constructor creates the view, takes a draw depth from
 * UIMgr's shared layer counter, then calls Start. Depth writes reach the global UIPanel component
 * on the view only while View is set, and RemovePanel detaches the panel from its window.
 */
using UnityEngine;
namespace Client.UIScript
{
    public abstract class UIPanel : IView
    {
        private UIBaseWindow _window;
        public UIPanel(UIBaseWindow window, string path = "")
        {
            _window = window;
            if (string.IsNullOrEmpty(path))
            {
                // With no path the window's WinUIPath is the prefix, so "UI/Dice/" and
                // Panel_DialogBox give "UI/Dice/Panel_DialogBox"; UIPath is set only in this
                // branch.
                UIPath = window.WinUIPath;
                View = window.WinParent.CreateLocalChildLoad(UIPath + this.GetType().Name);
            }
            else
            {
                View = window.WinParent.CreateLocalChildLoad(path + this.GetType().Name);
            }

            SetPanelDepth();
            Start();
        }

        public UIBaseWindow Window
        {
            get { return _window; }
        }

        private int depth;
        public int Depth
        {
            get { return depth; }
            set
            {
                if (View != null)
                {
                    depth = value;
                    global::UIPanel uiPanel = View.GetComponent<global::UIPanel>();
                    if (uiPanel != null)
                        uiPanel.depth = depth;
                }
            }

        }

        protected void SetPanelDepth()
        {
            // A new panel has depth 0, below the counter (100 after a reset), so the counter steps
            // by depthDegree to 110 and the panel takes 110; a panel already at or above the
            // counter raises the counter to its own depth.
            if (Depth < UIMgr.GetInstance().CurrentLayerNum)
            {
                UIMgr.GetInstance().UpDateCurrentLayerNum();
                Depth = UIMgr.GetInstance().CurrentLayerNum;
            }
            else
            {
                UIMgr.GetInstance().CurrentLayerNum = Depth;
            }
        }

        public virtual void RemovePanel()
        {
            if (Window != null)
                Window.RemovePanel(this);
            _window = null;
        }

        protected virtual void SetChildPanelDepth(GameObject childPanelObject, int num)
        {
            global::UIPanel panel = childPanelObject.GetComponent<global::UIPanel>();
            if(panel != null)
            {
                panel.depth = Depth + num;
                UIMgr.GetInstance().CurrentLayerNum = Depth + num;
            }
        }
    }
}
