/*
 * Resets login-scene state and sends the server login. Start clears flags and static lists left
 * from earlier scenes. It also loads the remembered account from PlayerPrefs into LoginPanel's
 * inputs, applies the saved music and sound switches, and reconnects the socket if it is down.
 * LoginGame is the shared login entry: LoginPanel and AnonymousTipsPanel both call it with an
 * account and an already encrypted password, and it sends one JSON message. The external user-info
 * path fetches an id and name over HTTP before calling Login360AccountName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameUtility;
using LitJson;



public class LoginEvent : MonoBehaviour
{
    public LoginEvent()
    {

    }
    /// <summary>
    /// This code writes to LoginPanel.LoginUI inputs, so LoginPanel.Awake must have filled them
    /// first; for objects present at scene load, Unity runs every Awake before any Start.
    /// </summary>
    void Start()
    {
        GlobalClass.ClubClass.isFirstSendClubMsg = true;
        AccountInfo_PlayerPrefs();
        GlobalClass.Ranklist.str_LikeOrUnLike_Group = null;
        GlobalClass.Ranklist.str_MyLikeOrUnLikeID = null;
        GlobalClass.GameClass.isSendVIPLoginMessage = true;
        GlobalClass.HallClass.isOpenSignInPanel = true;
		GlobalClass.ServerInfo.isOpen360Web_Addiction = false;
		GlobalClass.GlobalPanel.isCreatAnonymousPanel=false;

        //如果打开了 panellist里的所有面板 手动关闭
        if (GlobalPanel.PanelList.Count != 0)
        {
            // Listed panels are only deactivated and PanelList keeps its entries, whereas
            // BuyButtonList items below are destroyed and the list is then cleared.
            foreach (GameObject _item in GlobalPanel.PanelList)
            {
                _item.SetActive(false);
            }
        }
        //如果 buttonlist中有按钮 手动清理
        if (PropsPanel.BuyButtonList.Count != 0)
        {
            foreach (GameObject _item in PropsPanel.BuyButtonList)
            {
                Destroy(_item);
            }
            PropsPanel.BuyButtonList.Clear();
        }
        //如果button_buyprops.Clear有数据 手动清理
        if (PropsPanel.List_BtnBuyProps.Count != 0)
        {
            PropsPanel.List_BtnBuyProps.Clear();
        }
        //如果label_tips.Clear有数据 手动清理
        if (PropsPanel.List_Label_Tips.Count != 0)
        {
            PropsPanel.List_Label_Tips.Clear();
        }

        // AccountInfo_PlayerPrefs has already run, so the inputs get the same UserInfo values that
        // it just loaded or blanked.
        if (GlobalClass.LoginClass.isclearEdit)
        {
            LoginPanel.LoginUI.Input_Account.value = GlobalClass.UserInfo.str_UserAccount;
            LoginPanel.LoginUI.Input_Password.value = GlobalClass.UserInfo.str_UserPassword;
        }

        if (MusicSwitch.GetPlayMusic())
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.BG);
        }
        else
        {
            MusicSwitch.musicSwitch(MusicSwitch.playMusicName.None);
        }
        MusicSwitch.soundSwitch(MusicSwitch.GetPlaySound());

        //是否连网
        if (!SocketWork.PySocket.IsConnect())
        {
            TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID3003, 6, 0, null);
            Debug.Log("11111111111111111111111");
            SocketWork.socketWork.SocketConnect();
        }
    }

    // 账号记住
    private void AccountInfo_PlayerPrefs()
    {
        // The stored account alone decides the branch. A non-empty account restores the account
        // and password into both the inputs and UserInfo and ticks the toggle. An empty one,
        // including a key that was never written, clears all of them.
        if (PlayerPrefs.GetString("account") != string.Empty)
        {
            GlobalClass.LoginClass.isrememberAccount = true;
            LoginPanel.LoginUI.Toggle_Account.value = true;
            LoginPanel.LoginUI.Input_Account.value = PlayerPrefs.GetString("account");
            LoginPanel.LoginUI.Input_Password.value = PlayerPrefs.GetString("password");
            GlobalClass.UserInfo.str_UserPassword = PlayerPrefs.GetString("password");
            GlobalClass.UserInfo.str_UserAccount = PlayerPrefs.GetString("account");
        }
        else
        {
            GlobalClass.LoginClass.isrememberAccount = false;
            LoginPanel.LoginUI.Toggle_Account.value = false;
            LoginPanel.LoginUI.Input_Account.value = string.Empty;
            LoginPanel.LoginUI.Input_Password.value = string.Empty;
            GlobalClass.UserInfo.str_UserAccount = string.Empty;
            GlobalClass.UserInfo.str_UserPassword = string.Empty;
        }
    }
    /// <summary>
    /// Keys and values are paired by position, so a new field must go at the same index in both
    /// arrays. Callers here pass the password through ToMD5.Encrypt first.
    /// </summary>
    public static void LoginGame(string str_UserAccount, string str_UserPassword, string token, string str_ptID = null)
    {
		debug.Log ("LoginGame登录===deviceID__"+ SystemInfo.deviceUniqueIdentifier);
        JsonEvent.getInstance().SendJsonMsg(
            new string[]{
                    "account",
                    "password",
                    "mac",
                    "ptid",
				"deviceID",
                    "token"
					  },
            new string[]{
				str_UserAccount,
				str_UserPassword,
				ComClass.GetMac(),
				"-1",
				SystemInfo.deviceUniqueIdentifier,
				token
					  },
            MsgID.USER.LOGIN);
        // The tip is shown and the account is recorded as the last one tried right after sending,
        // before any reply.
        TipsPanel.tipsPanel.SetTipsPanel(TipsPanel.TipsEnum.ID1005, 5, 0, null);
        GlobalClass.UserInfo.str_lastUserAccount = str_UserAccount;
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    public void ChangeAccount(string _account)
    {
        debug.Log("### Login切换账号方法");
    }

    /// <summary>
    /// 360登录
    /// </summary>
    /// <param name="_data"></param>
    public void Login360(string _data)
    {
        Debug.Log("###360登录" + _data);
        // Started by method name, and get360Data restarts itself the same way when a request
        // fails.
        StartCoroutine("get360Data", _data);
    }

    private IEnumerator get360Data(string _data)
    {
        // The token is appended to the query string as is, without URL escaping.
        string _url = "https://openapi.360.cn/user/me.json?access_token=" + _data + "&fields=id,name,avatar,sex,area";
        WWW getData = new WWW(_url);
                
        yield return getData;
        // Success and retry are separate checks. With no error, the JSON id and name are stored in
        // UserInfo before Login360AccountName runs. With an error, a new get360Data starts at once
        // with the same token, and this repeats until a request succeeds.
        if (getData.error == null && getData.text != null)
        {
            JsonData jd2 = JsonMapper.ToObject(getData.text);
            GlobalClass.UserInfo.str_360AccountID = jd2["id"].ToString();
            GlobalClass.UserInfo.str_360AccountName = jd2["name"].ToString();
            Login360AccountName(GlobalClass.UserInfo.str_360AccountName);
        }
        if (getData.error != null)
        {
            StartCoroutine("get360Data", _data);
        }
    }

    /// <summary>
    /// 360登录游戏
    /// </summary>
    /// <param name="_360AccountName"></param>
    private void Login360AccountName(string _360AccountName)
    {
    }

    /// <summary>
    /// 第三方平台例如:快用、神鹿
    /// </summary>
    /// <param name="_AccountName">账号名</param>
    public void Login3rdGame(string _AccountName)
    {

    }
    /// <summary>
    /// 第三方平台例如:UC、手游的账户和密码登录
    /// </summary>
    /// <param name="_AccountName">账号名</param>
    /// <param name="_paw">密码</param>
    public void Login3rdGame(string _AccountName, string _paw)
    {

    }

}
