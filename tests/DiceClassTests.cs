using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Client.UIScript;
using DiceGame;
using LitJson;
using UnityEngine;
using Xunit;

// Panel_CallDice's raise rule (Panel_Help's text): the bid the game server receives.
[Collection("Engine")]
public class DiceClassTests
{
	class CallDiceWin : UIBaseWindow { }

	[Fact]
	public void CallDice_RefusesALowerBid_AndSendsHigherOnes()
	{
		EngineHost.Reset();
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		SocketWork.PySocket = new SocketClass.SocketClass("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false);
		SocketWork.PySocket.StartSocket(c => { }, () => { }, b => { }, c => { });
		TcpClient server = listener.AcceptTcpClient();
		for (int i = 0; i < 100 && !SocketWork.PySocket.IsConnect(); i++) Thread.Sleep(20);
		UIBaseWindow win = UIMgr.GetInstance().StartWindow(new Intent(typeof(CallDiceWin)));
		try
		{
			GlobalClass.DiceGameClass.RoomNum = "123456";
			GlobalClass.UserInfo.str_UserID = "7";
			// Last bid on the table: 3 x 4 (the owner's), the challenger's 2 x 1 below it.
			GlobalClass.DiceGameClass.ownerPlayerCallDiceCount = 3;
			GlobalClass.DiceGameClass.ownerPlayerCallDiceNumber = 4;
			GlobalClass.DiceGameClass.opponentPlayerCallDiceCount = 2;
			GlobalClass.DiceGameClass.opponentPlayerCallDiceNumber = 1;

			Panel_CallDice panel = win.GetUIPanel<Panel_CallDice>(string.Empty);
			panel.Show();
			Transform faces = GameUtility.UItool.FindDeepChild(panel.View, "Faces");
			Panel_DialogBox dialog = win.GetUIPanel<Panel_DialogBox>(SkinConfig.getInstance().GetDiceGameSkinPath() + "Common/");
			Assert.False(dialog.View.activeSelf);

			NGUIHost.Click(GameUtility.UItool.FindDeepChild(panel.View, "SubBtn").gameObject); // the count stays 3
			NGUIHost.Click(faces.Find("3").gameObject);   // 3 x 3: same count, lower face
			Assert.True(dialog.View.activeSelf);           // refused with a tip
			NGUIHost.Click(faces.Find("5").gameObject);   // 3 x 5
			NGUIHost.Click(GameUtility.UItool.FindDeepChild(panel.View, "AddBtn").gameObject);
			NGUIHost.Click(faces.Find("1").gameObject);   // 4 x 1: higher count, any face

			NetworkStream s = server.GetStream();
			s.ReadTimeout = 5000;
			Assert.Equal("35", ReadBid(s));
			Assert.Equal("41", ReadBid(s));
		}
		finally
		{
			UIMgr.GetInstance().DestroyWindow(win);
			SocketWork.PySocket.CloseSocket();
			server.Close();
			listener.Stop();
			EngineHost.Reset();
		}
	}

	// One frame: 12-byte header (length, MainID, AssistantID), then the JSON of 407.
	static string ReadBid(NetworkStream s)
	{
		byte[] head = Read(s, 12);
		Assert.Equal(MsgID.DiceGame.CALLDICE_SEND, BitConverter.ToInt32(head, 4));
		JsonData body = JsonMapper.ToObject(Encoding.UTF8.GetString(Read(s, BitConverter.ToInt32(head, 0) - 12)));
		Assert.Equal("123456", body["rid"].ToString());
		Assert.Equal("7", body["id"].ToString());
		return body["bid"].ToString();
	}

	static byte[] Read(NetworkStream s, int n)
	{
		byte[] b = new byte[n];
		for (int got = 0; got < n; )
		{
			int r = s.Read(b, got, n - got);
			if (r <= 0) throw new Exception("connection closed");
			got += r;
		}
		return b;
	}
}
