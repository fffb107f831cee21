/*
 * Holds third-party SDK credentials and entry points for login, platform UI and payment. getStart
 * picks one of five credential sets by index into static fields that the whole process shares. A
 * payment string handed to GetMoneyByTpOrderNo is split into amounts and passed to PluginsSDK.Pay,
 * and the private payment callback refreshes money and VIP data through JsonEvent.
 */
using UnityEngine;
using System;

public class MyAnySDK : MonoBehaviour {

	// AnySDK参数
	public static string appKey = string.Empty;
	/// <summary>
	/// Start empty and are filled by getStart; they keep their last values if a later call fails.
	/// </summary>
	public static string appSecret = string.Empty;
	public static string privateKey = string.Empty;
	
	//服务器
	public const string oauthLoginServer = "http://203.0.113.10:8014/Third/Login/AnySDK/000000-001-122";
					
	/*
	 * 初始化AnySDK,获取插件对象
	 */
	public void getStart(int iAwakeKey)
	{
		// Only the values 0 to 4 select a set; each case overwrites all three fields together, so
		// the key, secret and private key always come from the same set.
		switch(iAwakeKey)
		{
		case 0:
			appKey = "APP_KEY_PLACEHOLDER_0";
			appSecret = "APP_SECRET_PLACEHOLDER_0";
			privateKey = "PRIVATE_KEY_PLACEHOLDER_0";
			break;
		case 1:
			appKey = "APP_KEY_PLACEHOLDER_1";
			appSecret = "APP_SECRET_PLACEHOLDER_1";
			privateKey = "PRIVATE_KEY_PLACEHOLDER_1";
			break;
		case 2:
			appKey = "APP_KEY_PLACEHOLDER_2";
			appSecret = "APP_SECRET_PLACEHOLDER_2";
			privateKey = "PRIVATE_KEY_PLACEHOLDER_2";
			break;
		case 3:
			appKey = "APP_KEY_PLACEHOLDER_3";
			appSecret = "APP_SECRET_PLACEHOLDER_3";
			privateKey = "PRIVATE_KEY_PLACEHOLDER_3";
			break;
		case 4:
			appKey = "APP_KEY_PLACEHOLDER_4";
			appSecret = "APP_SECRET_PLACEHOLDER_4";
			privateKey = "PRIVATE_KEY_PLACEHOLDER_4";
			break;
		// Any other index logs an error and returns before the success log, leaving the fields as
		// they were.
		default:
			Debug.LogError("Anysdk初始化失败 key为null");
			return;
		}
		Debug.Log("### MyAnySDK___Awake");
	}

    #region UserSystem(SDK 对 用户数据 的方法)

	/**
	 * 1：实现该方法已监听用户系统通知
	 */
	private void UserExternalCall(string AnySDKmsg)
	{
		// Removing line breaks keeps the logged message on a single log line.
		AnySDKmsg = AnySDKmsg.Replace("\n", string.Empty);
		AnySDKmsg = AnySDKmsg.Replace("\r", string.Empty);
        Debug.Log("### 用户监听UserExternalCall(" + AnySDKmsg + ")");
	}
	
	/*
	 * 用户系统登录
	 */
	public static void AnySDK_login()
	{
	    
	}
	
	/*
	 * 用户系统登出
	 */
	public static bool AnySDK_logout()
	{
        return false;
	}
	
	
	/*
	 * 进入公告信息
	 */
	public static bool AnySDK_getAnnouncementInfo()
	{
	     
	    return false;
	}
	
	/*
	 * 账号切换
	 */
	public static bool AnySDK_accountSwitch()
	{
	     
	    return false;
	}
	
	/*
	 * 用户系统退出
	 */
	public static bool AnySDK_exit()
	{
        Debug.Log("### 用户系统退出");
        return false;
	}
	
	/*
	 * 进入平台中心
	 */
	public static void AnySDK_enterPlatform()
	{
        Debug.Log("### 调用用户系统进入平台中心功能");
	}
	
	/*
	 * 显示悬浮工具栏
	 */
	public static void AnySDK_showToolBar()
	{
        Debug.Log("### 显示悬浮工具栏");
	}
	
	/*
	 * 隐藏悬浮工具栏
	 */
	public static void AnySDK_hideToolBar()
	{
        Debug.Log("### 隐藏悬浮工具栏");
	}
    #endregion

    public void GetMoneyByTpOrderNo(string Value)
	{
		// Splitting on '#' and dropping empty pieces means "id#6#600" and "id##6#600" both yield
		// pieces 1 and 2 as 6 and 600. Fewer than three pieces throws IndexOutOfRangeException,
		// and non-numeric text makes double.Parse throw FormatException under the current culture.
		string[] Str_Values = Value.Split(new char[]{'#'},StringSplitOptions.RemoveEmptyEntries);
		PluginsSDK.Pay(double.Parse(Str_Values[1]), double.Parse(Str_Values[2]));
	}

    /**
	 * 1：实现该方法已监听支付插件通知
	 */
	private void IAPExternalCall(string msg)
	{
        Debug.Log("### 支付监听IAPExternalCall(" + msg + ")");

		// Requests a money update first, then a VIP check, after each payment notice.
		JsonEvent.SendJsonMsg(MsgID.USER.UPDATE_MONEY);
		JsonEvent.SendJsonMsg(MsgID.USER.CHECK_USER_VIP);//获得(支付系统)INI配置信息
	}

	/*
	 * 产品购买 
	 */
	public static void payForProduct(string Product_Id,string Product_Name,
	                                 string Product_Price,string substring)
	{
        Debug.Log("### 支付AnySDK———Product_Price：" + Product_Price + "——Product_Id：" + Product_Id + "———Product_Name:" + Product_Name);
	}
}
