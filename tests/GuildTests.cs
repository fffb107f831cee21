/*
 * Drives the guild screens through the Game harness against g.Server's guild state. Each test
 * checks the labels and tips shown, then the server's accounts and guilds. Helpers log alice into
 * the hall, open the guild window and create a guild. A second player logs in as a Peer, whose raw
 * requests change guild state from outside the UI. Each tip is closed after it is read, so the
 * next wait starts from a closed tip.
 */
using System;
using System.Linq;
using Xunit;

// The guild (issue "Guild"): ClubPanel and its panels in the hall, the fund (ClubDolePanel) in the hall and in a game,
// against the server stand-in's guild state; the other member is a Peer.
[Collection("Engine")]
public class GuildTests
{
	/// <summary>
	/// Logs a new account with 20000 points into the hall by default; the point arithmetic in these
	/// tests starts from this balance.
	/// </summary>
	static Game Hall(string name = "alice", long points = 20000)
	{
		var g = new Game();
		g.Account(name, points: points);
		g.LoginToHall(name);
		return g;
	}
	static void Tip(Game g, string text)
	{
		// Waits for the tip label to show exactly this text and reports what was shown if it never
		// does. It then closes the tip so a later wait starts from a closed tip.
		Game.Assert(g.Until(() => g.Text("Lb_ClubTips") == text), "tip " + text + " (shown: " + g.Text("Lb_ClubTips") + ")");
		g.Do("click Btn_CloseClubTips");
	}
	/// <summary>
	/// Either panel counts as open.
	/// </summary>
	static void Open(Game g) { g.Do("click Btn_Club"); Game.Assert(g.Until(() => g.Active("ClubInfoPanel") || g.Active("ClubChoicePanel")), "guild opens"); }
	static int Create(Game g, string name)
	{
		Open(g);
		g.Do("click Btn_CreatClub");
		g.Do("set Input_ClubName " + name);
		g.Do("click Btn_CreatMyClub");
		Tip(g, "恭喜您！创建公会成功！");
		Game.Assert(g.Until(() => g.Text("Lb_MyClubName") == name), "guild shown");
		// Reads the guild id from alice's server account whatever name the game logged in with, so
		// callers rely on the default name.
		return g.Server.Accounts["alice"].GuildId;
	}
	/// <summary>A second player, logged in, who sends these requests (MainID, JSON) and reads each reply.</summary>
	static Peer Member(Game g, string name, params object[] requests)
	{
		g.Account(name);
		var p = new Peer(g.Server);
		p.Login(name);
		// Requests come as pairs of MainID and JSON. Each reply is read before the next send, so
		// the server handles them in order. An odd count throws on the missing JSON.
		for (int i = 0; i < requests.Length; i += 2) { p.Send((int)requests[i], (string)requests[i + 1]); p.Read((int)requests[i]); }
		return p;
	}
	/// <summary>
	/// Both helpers put the numbers into the JSON as quoted strings.
	/// </summary>
	static string Id(int guild) { return "{\"guildID\":\"" + guild + "\"}"; }
	static string Rule(int guild, int type) { return "{\"guildID\":\"" + guild + "\",\"verifyType\":\"" + type + "\"}"; }

	[Fact]
	public void NoGuildSeesTheCreateOfferAndCreates()
	{
		using (var g = Hall())
		{
			Open(g);
			g.Do("click Btn_CreatClub");
			// An empty name is refused first. Creation costs 2000, so the default 20000 drops to
			// 18000, with alice as the one member out of 10.
			Assert.Equal("2000点数", g.Text("Lb_CreatClubCost"));
			g.Do("click Btn_CreatMyClub");
			Tip(g, "公会名称不能为空");
			g.Do("set Input_ClubName 龙腾");
			g.Do("click Btn_CreatMyClub");
			Tip(g, "恭喜您！创建公会成功！");
			Assert.True(g.Until(() => g.Text("Lb_MyClubName") == "龙腾"));
			Assert.Equal("1/10", g.Text("Lb_MyClubMemberCount"));
			Assert.Equal(18000, g.Server.Accounts["alice"].Points);
		}
	}

	[Fact]
	public void SearchAndJoinFollowTheEntryRule()
	{
		using (var g = Hall())
		using (var bob = Member(g, "bob", 1002, "{\"guildName\":\"Wolf\"}"))
		{
			// bob's request carrying a guild name leaves him with a GuildId on the server, and the
			// search uses that id.
			int id = g.Server.Accounts["bob"].GuildId;
			Open(g);
			g.Do("click Btn_SearchClub");
			g.Do("set Input_ClubID " + id);
			g.Do("click Btn_Search");
			Assert.True(g.Until(() => g.Text("Lb_ClubName") == "Wolf"));
			g.Do("click Btn_JoinClub");
			Tip(g, "已发送申请,等待会长审核");
			// Under the guild's initial rule, a join only sends an application. After verifyType 0
			// the join is refused. After 2 it happens at once, and the GuildId check confirms it.
			bob.Send(1010, Rule(id, 0)); bob.Read(1010);
			g.Do("click Btn_JoinClub");
			Tip(g, "对不起,该公会目前已禁止申请加入");
			bob.Send(1010, Rule(id, 2)); bob.Read(1010);
			g.Do("click Btn_JoinClub");
			Tip(g, "恭喜你,加入公会成功");
			Assert.True(g.Until(() => g.Text("Lb_MyClubName") == "Wolf"));
			Assert.Equal(id, g.Server.Accounts["alice"].GuildId);
		}
	}

	[Fact]
	public void LeaderSeesMembersAndSetsTheEntryRule()
	{
		using (var g = Hall())
		{
			int id = Create(g, "龙腾");
			// With VerifyType 2, carol's request makes her a member at once, hence 2/10. Closing
			// and reopening the guild window refreshes the member list.
			g.Server.Guilds[id].VerifyType = 2;
			Member(g, "carol", 1004, Id(id)).Dispose();
			g.Do("click Btn_CloseClubInfo");
			Open(g);
			Assert.True(g.Until(() => g.Text("Lb_MyClubMemberCount") == "2/10"));
			Assert.Equal("会长", g.Text("ClubMemberInfo/Lb_Position#1"));
			Assert.Equal("nick_carol", g.Text("ClubMemberInfo/Lb_NickName#2"));
			Assert.Equal("会员", g.Text("ClubMemberInfo/Lb_Position#2"));
			g.Do("click Btn_Jurisdiction");
			// The popup shows the entry for 2. Choosing the other label stores 0 on the server and
			// closes the panel.
			Assert.Equal("直接通过", g.Find("UIP_JurisdictionControl").GetComponent<UIPopupList>().value);
			g.Do("set UIP_JurisdictionControl 禁止申请");
			g.Do("click Btn_Setting");
			Tip(g, "入会申请条件修改成功");
			Assert.False(g.Active("JurisdictionPanel"));
			Assert.Equal(0, g.Server.Guilds[id].VerifyType);
		}
	}

	[Fact]
	public void LeaderApprovesAndRejectsApplications()
	{
		using (var g = Hall())
		{
			int id = Create(g, "龙腾");
			Member(g, "bob", 1004, Id(id)).Dispose();
			Member(g, "carol", 1004, Id(id)).Dispose();
			g.Do("click Btn_CloseClubInfo");
			Open(g);
			// No VerifyType is set, so both requests stay as applications: the badge shows 2 and
			// neither player is a member yet.
			Assert.True(g.Until(() => g.Text("Go_ApplyNum/Label") == "2"));
			g.Do("click Btn_ApplicantionInfo");
			Assert.True(g.Until(() => g.Text("ClubJoinInfo/Lb_NickName#2") == "nick_carol"));
			// The approval lands on row 1 and the refusal on row 2. The server accounts then show
			// bob in the guild and carol with GuildId 0.
			g.Do("click Btn_Yes");
			Tip(g, "处理成功");
			Assert.True(g.Until(() => g.Text("ClubJoinInfo/Lb_Tips#1") == "已通过"));
			g.Do("click Btn_No");
			Tip(g, "处理成功");
			Assert.True(g.Until(() => g.Text("ClubJoinInfo/Lb_Tips#2") == "已拒绝"));
			Assert.Equal(id, g.Server.Accounts["bob"].GuildId);
			Assert.Equal(0, g.Server.Accounts["carol"].GuildId);
			g.Do("click Btn_CloseClubJoin");
			Assert.True(g.Active("MyClubPanel") && g.Active("Go_ClubListInfo"));
		}
	}

	// The leader of a new guild that bob joined opens bob's member panel.
	static void LeaderOpensMemberBob(Game g)
	{
		// VerifyType 2 makes bob's request an immediate join, so the leader's list has a member
		// row with a Btn_Modify to open.
		int id = Create(g, "龙腾");
		g.Server.Guilds[id].VerifyType = 2;
		Member(g, "bob", 1004, Id(id)).Dispose();
		g.Do("click Btn_CloseClubInfo");
		Open(g);
		Assert.True(g.Until(() => g.Active("Btn_Modify")));
		g.Do("click Btn_Modify");
	}

	[Fact]
	public void LeaderSetsAMembersPosition()
	{
		using (var g = Hall())
		{
			LeaderOpensMemberBob(g);
			// Position 3 starts with none of its 3 slots filled. After the change, both bob's row
			// and his server record carry position 3.
			Assert.Equal("0/3", g.Text("PostionSettingInfo/Lb_Num#3"));
			g.Do("click Tg_PositionSetting#3");
			g.Do("click Btn_PostionSetting");
			Tip(g, "成功设置职位");
			Assert.True(g.Until(() => g.Text("ClubMemberInfo/Lb_Position#2") == "精英"));
			Assert.Equal(3, g.Server.Accounts["bob"].GuildPosition);
		}
	}

	[Fact]
	public void LeaderKicksAMember()
	{
		using (var g = Hall())
		{
			LeaderOpensMemberBob(g);
			g.Do("click Btn_MemberSignOut");
			Tip(g, "成功踢出成员");
			// Kicking bob brings the count back to 1/10 and clears his GuildId.
			Assert.True(g.Until(() => g.Text("Lb_MyClubMemberCount") == "1/10"));
			Assert.Equal(0, g.Server.Accounts["bob"].GuildId);
		}
	}

	[Fact]
	public void LeaderUpgradesAfterConfirming()
	{
		using (var g = Hall())
		{
			Create(g, "龙腾");
			g.Do("click Btn_Upgrade");
			Assert.True(g.Until(() => g.Text("Lb_NextLevel") == "2"));
			// The confirm step reuses the contribution dialog's label and button. Upgrading costs
			// 5000, so the 18000 left after creation becomes 13000.
			Assert.Equal("5000", g.Text("Lb_UpgradeCost"));
			g.Do("click Btn_UpgradeClub");
			Assert.Equal("确定升级吗？", g.Text("Lb_Receive_Contribution"));
			g.Do("click Btn_Receive_Contribution");
			Tip(g, "升级公会成功");
			Assert.True(g.Until(() => g.Text("Lb_MyClubLevel") == "2" && g.Text("Lb_NextLevel") == "3"));
			Assert.True(g.Until(() => g.Text("Label_UserScore") == "13000"));
		}
	}

	[Fact]
	public void MemberDonatesAndClaimsInTheHall()
	{
		using (var g = Hall())
		{
			Create(g, "龙腾");
			g.Do("click Btn_ClubDole");
			// A fresh pool shows 0 of 50000 with 10 claims left. Donating 2000 takes points from
			// 18000 to 16000 and fills the pool to 2000. One claim takes 1000 back, giving 17000
			// points and 9 claims. Claiming all empties the pool and leaves 8 claims, with 2000
			// received in total.
			Assert.True(g.Until(() => g.Text("Lb_ClubDole") == "0/50000"));
			Assert.Equal("10", g.Text("Lb_ReceiveDoleTimes"));
			g.Do("click Btn_Contribution");
			g.Do("click Btn_Receive_Contribution");
			Tip(g, "捐赠成功");
			Assert.True(g.Until(() => g.Text("Lb_ClubDole") == "2000" && g.Text("Lb_MyPoint") == "16000"));
			Assert.Equal("2000", g.Text("ClubMemberInfo/Lb_Donated#1"));
			g.Do("click Btn_Receive");
			g.Do("click Btn_Receive_Contribution");
			Tip(g, "领取成功");
			Assert.True(g.Until(() => g.Text("Lb_ClubDole") == "1000" && g.Text("Lb_ReceiveDoleTimes") == "9" && g.Text("Lb_MyPoint") == "17000"));
			g.Do("click Btn_ReceiveAll");
			g.Do("click Btn_Receive_Contribution");
			Tip(g, "领取成功");
			Assert.True(g.Until(() => g.Text("Lb_ClubDole") == "0" && g.Text("Lb_ReceiveDoleTimes") == "8" && g.Text("ClubMemberInfo/Lb_Received#1") == "2000"));
		}
	}

	[Fact]
	public void MemberClaimsFromAGameScene()
	{
		using (var g = Hall())
		{
			int id = Create(g, "龙腾");
			g.Server.Guilds[id].Pool = 3000;
			g.Do("click Btn_CloseClubInfo");
			// The list reference is kept so the wait below can tell when the arena scene has
			// replaced it.
			var list = GlobalClass.StoneClass.str_listData;
			g.Do("click Btn_Stone");
			Assert.True(g.Until(() => g.Scene == "5_Stone"));
			Assert.True(g.Until(() => GlobalClass.StoneClass.str_listData != list)); // the arena's start is done (the list it asks for has come)
			g.Do("click Btn_ClubDole");
			Assert.True(g.Until(() => g.Active("ClubDolePanel")));
			// Donating is disabled in the game scene. Claiming all of the 3000 set directly on the
			// pool takes 18000 to 21000.
			Assert.False(g.Find("Btn_Contribution").GetComponent<UIButton>().isEnabled);
			g.Do("click Btn_ReceiveAll");
			g.Do("click Btn_Receive_Contribution");
			Tip(g, "领取成功");
			Assert.True(g.Until(() => g.Text("Lb_ClubDole") == "0" && g.Text("Lb_ReceiveDoleTimes") == "7" && g.Text("Lb_MyPoint") == "21000"));
		}
	}

	[Fact]
	public void PositionTooLowToClaimShowsItsTip()
	{
		using (var g = Hall())
		using (Member(g, "bob", 1002, "{\"guildName\":\"Wolf\"}"))
		{
			int id = g.Server.Accounts["bob"].GuildId;
			g.Server.Guilds[id].VerifyType = 2;
			Open(g);
			g.Do("click Btn_SearchClub");
			g.Do("set Input_ClubID " + id);
			g.Do("click Btn_JoinClub");
			Tip(g, "恭喜你,加入公会成功");
			Assert.True(g.Until(() => g.Active("Btn_ClubDole")));
			g.Do("click Btn_ClubDole");
			// alice joins as an ordinary member and is shown 0 to claim.
			Assert.True(g.Until(() => g.Text("Lb_ReceiveDole") == "0"));
			g.Do("click Btn_Receive");
			Tip(g, "亲，你的职位太低！无法领取救济金哦，快去让会长级的大大们提拔你吧！");
			// The refusal comes without any 1012 request reaching the server.
			Assert.DoesNotContain(g.Server.Requests, r => r.MainID == 1012);
		}
	}

	[Fact]
	public void MemberQuitsTheGuild()
	{
		using (var g = Hall())
		using (var bob = Member(g, "bob", 1002, "{\"guildName\":\"Wolf\"}"))
		{
			int id = g.Server.Accounts["bob"].GuildId;
			g.Server.Guilds[id].VerifyType = 2;
			Open(g);
			g.Do("click Btn_SearchClub");
			g.Do("set Input_ClubID " + id);
			g.Do("click Btn_JoinClub");
			Tip(g, "恭喜你,加入公会成功");
			// Quitting takes a button and a confirm. Afterwards the choice panel is back and
			// alice's GuildId is 0.
			Assert.True(g.Until(() => g.Active("Btn_ClubSignOut")));
			g.Do("click Btn_ClubSignOut");
			g.Do("click Btn_SignOutClub");
			Tip(g, "成功离开公会");
			Assert.True(g.Until(() => g.Active("ClubChoicePanel")));
			Assert.Equal(0, g.Server.Accounts["alice"].GuildId);
		}
	}

	[Fact]
	public void RefusalsShowTheirTips()
	{
		// 2200 points cover creation at 2000 but leave only 200. That is too few for the later
		// upgrade and donation, and the new guild's pool is empty, so its claim is refused too.
		using (var g = Hall(points: 2200))
		using (Member(g, "bob", 1002, "{\"guildName\":\"Wolf\"}"))
		{
			// With a required creation level of 2, the names fail in turn: one is already taken by
			// bob's guild, one is too short, one has a disallowed character, and the last fails
			// only on level.
			g.Server.GuildCreateLevel = 2;
			Open(g);
			g.Do("click Btn_CreatClub");
			foreach (var t in new[] { Tuple.Create("Wolf", "公会名称已存在"), Tuple.Create("龙", "公会名字太短"), Tuple.Create("龙腾!", "创建失败,含有非法字符"), Tuple.Create("龙腾", "等级不够") })
			{
				g.Do("set Input_ClubName " + t.Item1);
				g.Do("click Btn_CreatMyClub");
				Tip(g, t.Item2);
			}
			g.Do("click Btn_CloseCreatClub");
			g.Do("click Btn_SearchClub");
			g.Do("set Input_ClubID 99");
			g.Do("click Btn_Search");
			Tip(g, "找不到此公会");
			// Setting the level back to 1 lets the same name succeed.
			g.Server.GuildCreateLevel = 1;
			g.Do("click Btn_CloseSearchClub");
			g.Do("click Btn_CreatClub");
			g.Do("set Input_ClubName 龙腾");
			g.Do("click Btn_CreatMyClub");
			Tip(g, "恭喜您！创建公会成功！");
			Assert.True(g.Until(() => g.Active("Btn_Upgrade")));
			g.Do("click Btn_Upgrade");
			Assert.True(g.Until(() => g.Active("Btn_UpgradeClub")));
			g.Do("click Btn_UpgradeClub");
			g.Do("click Btn_Receive_Contribution");
			Tip(g, "升级公会点数不足");
			g.Do("click Btn_CloseClubUpgrade");
			g.Do("click Btn_ClubDole");
			g.Do("click Btn_Receive");
			g.Do("click Btn_Receive_Contribution");
			Tip(g, "救济金不够领取");
			g.Do("click Btn_Contribution");
			g.Do("click Btn_Receive_Contribution");
			Tip(g, "点数不足");
		}
	}
}
