using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using SocketClass;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EventTests
{
	public EventTests()
	{
		EngineHost.Reset();
		Game.ResetSingletons();
	}

	// One frame as the game server reads it: MainID and UTF-8 body.
	static string Read(NetworkStream s)
	{
		byte[] head = ReadN(s, 12);
		return BitConverter.ToInt32(head, 4) + " " + Encoding.UTF8.GetString(ReadN(s, BitConverter.ToInt32(head, 0) - 12));
	}

	static byte[] ReadN(NetworkStream s, int n)
	{
		byte[] b = new byte[n];
		for (int got = 0; got < n; ) got += s.Read(b, got, n - got);
		return b;
	}

	[Fact]
	public void JsonEventSendsEachFormAsJsonObjectOfStrings()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		bool closed = false;
		SocketWork.PySocket = new SocketClass.SocketClass("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false);
		SocketWork.PySocket.StartSocket(c => { }, () => { }, b => { }, c => closed = true);
		using (TcpClient peer = listener.AcceptTcpClient())
		{
			for (int i = 0; i < 500 && !SocketWork.PySocket.IsConnect(); i++) Thread.Sleep(10);
			NetworkStream s = peer.GetStream();
			s.ReadTimeout = 5000;
			JsonEvent.SendJsonMsg(175);
			Assert.Equal("175 ", Read(s));
			JsonEvent.getInstance().SendJsonMsg("userid", "7", 2001);
			Assert.Equal("2001 {\"userid\":\"7\"}", Read(s));
			JsonEvent.getInstance().SendJsonMsg("guildID", "point", "3", "500", 1011);
			Assert.Equal("1011 {\"guildID\":\"3\",\"point\":\"500\"}", Read(s));
			JsonEvent.getInstance().SendJsonMsg("rid", "id", "bid", "12", "7", "35", 407);
			Assert.Equal("407 {\"rid\":\"12\",\"id\":\"7\",\"bid\":\"35\"}", Read(s));
			JsonEvent.getInstance().SendJsonMsg(new[] { "account", "password", "ptid", "token" }, new[] { "ann", "x1", "-1", "" }, 90);
			Assert.Equal("90 {\"account\":\"ann\",\"password\":\"x1\",\"ptid\":\"-1\",\"token\":\"\"}", Read(s));
		}
		// The peer's close ends the socket's threads.
		for (int i = 0; i < 500 && !closed; i++) { SocketWork.PySocket.Update(); Thread.Sleep(10); }
		SocketWork.PySocket.CloseSocket();
		SocketWork.PySocket = null;
		listener.Stop();
		Assert.True(closed);
	}

	class Listener : IEventListener
	{
		public List<string> got = new List<string>();
		public bool HandleEvent(string eventName, object d1 = null, object d2 = null, object d3 = null)
		{
			got.Add(eventName + ":" + ((MessageStruct)d1).MainID + ":" + Encoding.UTF8.GetString(((MessageStruct)d1).Data));
			return false;
		}
	}

	static void Deliver(int mainID, string body)
	{
		Response.OnExtensionResponse(new MessageStruct { MainID = mainID, Data = Encoding.UTF8.GetBytes(body) });
	}

	[Fact]
	public void EventMgrHandsAMessageToTheListenersOfItsMainIDOnly()
	{
		Listener bank = new Listener(), dole = new Listener();
		Singleton<EventMgr>.Instance.AddListener(bank, "2001");
		Singleton<EventMgr>.Instance.AddListener(dole, "1011");
		Deliver(2001, "{\"code\":\"0\"}");
		Assert.Equal(new[] { "2001:2001:{\"code\":\"0\"}" }, bank.got);
		Assert.Empty(dole.got);
		Singleton<EventMgr>.Instance.RemoveListener(bank, "2001");
		Deliver(2001, "{}");
		Deliver(1011, "{}");
		Assert.Single(bank.got);
		Assert.Equal(new[] { "1011:1011:{}" }, dole.got);
		Singleton<EventMgr>.Instance.RemoveListener(dole, "1011");
	}

	class Counter
	{
		public int a, b;
		public void Ping() { a++; }
		public void Pong(object arg) { b++; }
	}

	[Fact]
	public void TimerFiresAfterItsTime()
	{
		Counter c = new Counter();
		Singleton<TimerMgr>.Instance.AddTimer(1f, c.Ping);
		Singleton<TimerMgr>.Instance.AddTimer(0.5f, c.Pong);
		EngineHost.Frame(0.4f);
		Assert.Equal(0, c.a + c.b);
		EngineHost.Frame(0.4f);
		Assert.Equal(new[] { 0, 1 }, new[] { c.a, c.b });
		EngineHost.Frame(0.4f);
		Assert.Equal(1, c.a);
		EngineHost.Frame(2f);
		Assert.Equal(new[] { 1, 1 }, new[] { c.a, c.b });
	}

	[Fact]
	public void RepeatingTimerFiresItsCountThenStops()
	{
		Counter c = new Counter();
		Singleton<TimerMgr>.Instance.AddTimer(1f, c.Ping, 3, 1);
		for (int i = 0; i < 4; i++) EngineHost.Frame(0.7f);
		Assert.Equal(2, c.a);
		for (int i = 0; i < 5; i++) EngineHost.Frame(1f);
		Assert.Equal(3, c.a);
	}

	[Fact]
	public void CancelAllDropsTheTimersOfThatMethod()
	{
		Counter c = new Counter(), d = new Counter();
		Singleton<TimerMgr>.Instance.AddTimer(1f, c.Ping);
		Singleton<TimerMgr>.Instance.AddTimer(1f, d.Ping);
		Singleton<TimerMgr>.Instance.AddTimer(1f, c.Pong);
		Singleton<TimerMgr>.Instance.CancelAll("Ping");
		EngineHost.Frame(0.5f);
		EngineHost.Frame(0.6f);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { c.a, d.a, c.b });
	}
}
