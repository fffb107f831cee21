/*
 * Stores the panel, its name label and its two buttons in the shared static UI, binds both clicks
 * to handlers with empty bodies, and hides the panel at the end of Awake.
 */
using UnityEngine;
using GameUtility;

public class GetNamePanel : MonoBehaviour
{

    public static UIElement_LoginSence.UIGetName UI;
    // Use this for initialization
    void Awake()
    {
        UI.Panel = gameObject;
        UI.Lb_showNmae = UItool.FindDeepChild<UILabel>(UI.Panel, "Btn_Login");
        UI.Btn_Roll = UItool.FindDeepChild(UI.Panel, "Btn_Roll").gameObject;
        UI.Btn_Ok = UItool.FindDeepChild(UI.Panel, "Btn_Ok").gameObject;
        UIEventListener.Get(UI.Btn_Roll).onClick = OnBtn_RollClick;
        UIEventListener.Get(UI.Btn_Ok).onClick = OnBtn_OkClick;

        UI.Panel.SetActive(false);

    }
    public void OnBtn_RollClick(GameObject go)
    {
    }
    public void OnBtn_OkClick(GameObject go)
    {
    }
}
