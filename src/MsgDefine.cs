// Message ids used as case labels and listener keys.
public enum MsgTypeFromClient { ContributionDole = 1011, ReceiveDole = 1012, ModifyPassWord = 2002 }

namespace DataCtrl
{
	public static class MessageMainID
	{
		/// <summary>
		/// 113 is shared with guildTotalReq and SERVER_T_CLIENT_UPDATE_COIN_POINT_RESPONSE_CMD.
		/// EventMgr keys listeners by MainID text, so every listener on "113" gets all of these.
		/// </summary>
		public const int MSG_MONEY_QUERYPOINT = 113;
		public const int MSG_BANK_ENTERBANK = 2001;
		public const int MSG_BANK_SENDPOINTS = 2003;
		public const int MSG_BANK_QUTPOINTS = 2004;
	}
}

public static class NetWorkDefine
{
	// The guild requests (MsgID.CLUB); guildTotalReq is the total-points query sent as 113.
	public enum wsGuildReq
	{
		/// <summary>
		/// From 1001 the values count up by one, for example guildCreateReq 1002 and
		/// guildApplyResultReq 1015. Inserting a name shifts every later value.
		/// </summary>
		guildTotalReq = 113, guildMemberInfoReq = 1001, guildCreateReq, guildSearchReq, guildJoinReq, guildUpdateReq, guildUpgradeReq,
		guildTaskListReq, guildQuitReq, guildApplicantionReq, guildVerifyTypeReq, guildDonateReq, guildDrawReq, guildPositionReq,
		guildKickReq, guildApplyResultReq
	}
}

public static class MessageSocket
{
	// The dice game's messages (MsgID.DiceGame's values).
	public enum MSG
	{
		/// <summary>
		/// Every value is explicit, so the order is free; requests sit at 402-409 and responses at
		/// 450-454.
		/// </summary>
		SERVER_T_CLIENT_UPDATE_COIN_POINT_RESPONSE_CMD = 113,
		SERVER_T_CLIENT_GOTO_LOGIN_SEND_CMD = 402,
		SERVER_T_CLIENT_MODIFY_POINT_SEND_CMD = 404,
		SERVER_T_CLIENT_READY_RESPONSE_CMD = 406,
		SERVER_T_CLIENT_CALLDICE_SEND_CMD = 407,
		SERVER_T_CLIENT_OPENDICE_SEND_CMD = 408,
		SERVER_T_CLIENT_DEPOSIT_SEND_CMD = 409,
		SERVER_T_CLIENT_MODIFY_POINT_RESPONSE_CMD = 450,
		SERVER_T_CLIENT_CALLDICE_RESPONSE_CMD = 452,
		SERVER_T_CLIENT_GOTO_LOGIN_RESPONSE_CMD = 453,
		SERVER_T_CLIENT_DEPOSIT_RESPONSE_CMD = 454,
	}
}
