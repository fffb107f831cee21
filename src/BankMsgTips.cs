/*
 * Maps a server reasonType code string to the Chinese message the bank panels show. Codes not
 * listed fall through to the default text.
 */
using UnityEngine;

public class BankMsgTips
{
    public static string GetDescription(string reasonType)
    {
        // Default text for any unlisted code, including null, because a switch on a null string
        // goes to default.
        string str = "未知错误";
        switch (reasonType)
        {
            case "1001":
                str = "链接失败，请稍后重试";
                break;
            case "1002":
                str = "密码错误";
                break;
            case "1003":
                str = "密码不符合规则";
                break;
            // 1004 gives the same text as 1002, and Panel_BankDrawMoney also handles these two
            // codes alike.
            case "1004":
                str = "密码错误";
                break;
            case "1005":
                str = "转入银行点数超过可转上限";
                break;
            case "1006":
                str = "点数不足";
                break;
            case "1007":
                str = "转入点数不符合规则";
                break;
            case "1008":
                str = "转出点数超过上限";
                break;
            case "1009":
                str = "密码错误超上限";
                break;
            case "1010":
                str = "请前往连环夺宝放弃点数";
                break;
            default:
                break;
        }
        return str;
    }
}
