/*
 * Quit confirmation dialog: Awake caches its three buttons and hides it, OpenQuitPanel raises it
 * to the current top layer, and the buttons either close it or quit the application.
 */
using UnityEngine;

public class QuitPanel : MonoBehaviour
{
    public static UIElement_Phone.QuitElement QuitUI = new UIElement_Phone.QuitElement();

    private void Awake()
    {
        QuitUI.Go_QuitPanel = this.gameObject;
        QuitUI.Go_QuitPanel.SetActive(false);

        QuitUI.Btn_Back = QuitUI.Go_QuitPanel.transform.Find("Btn_Back").gameObject;
        QuitUI.Btn_CloseQuit = QuitUI.Go_QuitPanel.transform.Find("Btn_CloseQuit").gameObject;
        QuitUI.Btn_Quit = QuitUI.Go_QuitPanel.transform.Find("Btn_Quit").gameObject;

        UIEventListener.Get(QuitUI.Btn_Back).onClick = OnBtn_BackClick;
        UIEventListener.Get(QuitUI.Btn_CloseQuit).onClick = OnBtn_CloseQuitClick;
        UIEventListener.Get(QuitUI.Btn_Quit).onClick = OnBtn_QuitClick;
    }

    public static void OpenQuitPanel()
    {
        // The layer number is refreshed before the depth reads it.
        UIMgr.GetInstance().UpDateCurrentLayerNum();
        QuitUI.Go_QuitPanel.GetComponent<UIPanel>().depth = UIMgr.GetInstance().CurrentLayerNum;
        QuitUI.Go_QuitPanel.SetActive(true);
    }

    void OnBtn_BackClick(GameObject go)
    {
        OnBtn_CloseQuitClick(this.gameObject);
    }

    public static void OnBtn_CloseQuitClick(GameObject go)
    {
        QuitUI.Go_QuitPanel.SetActive(false);
        // Clearing isquitAtOnce undoes the flag set by OnBtn_QuitClick.
        GlobalClass.GameClass.isquitAtOnce = false;
    }

    public static void OnBtn_QuitClick(GameObject go)
    {
        Debug.Log("退出大厅");
        GlobalClass.GameClass.isquitAtOnce = true;
        Application.Quit();
        // BankCode is cleared after the call to Application.Quit; in the Unity editor Quit is
        // ignored.
        GlobalClass.Bank.BankCode = null;
    }

}
