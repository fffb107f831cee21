/*
 * Bank window that takes its UI path from the skin config when created and opens the deposit panel
 * with Show or the draw-money panel with ShowOnly.
 */
using Client.UIScript;
using UnityEngine;

public class Win_Bank : UIBaseWindow
{
    public override void OnCreate(string winName)
    {
        base.OnCreate(winName);
        WinUIPath = SkinConfig.getInstance().GetBankSkinPath();
    }

    public void ShowDepositPanel()
    {
        var depositPanel = this.GetUIPanel<Panel_BankDeposit>();
        depositPanel.Show();
    }
    public void ShowDrawMoneyPanel()
    {
        var drawMoneyPanel = this.GetUIPanel<Panel_BankDrawMoney>();
        drawMoneyPanel.ShowOnly();
    }
}
