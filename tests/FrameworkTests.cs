/*
 * Tests the client's socket framing and UIMgr's window stack on their own. The framing tests push
 * byte chunks straight into the socket's private receive callback and drain whole frames with
 * Update. The connection tests put a real loopback listener on the other end and pump Update until
 * a callback reports. The UI tests each start from a fresh UIMgr singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Client.UIScript;
using SocketClass;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	public FrameworkTests()
	{
		// xUnit builds a new instance for each test, so this reset and the cleared singleton below
		// run before every test. Without the null write, UIMgr.GetInstance would return the
		// previous test's manager, with its windows and layer counter still set.
		EngineHost.Reset();
		typeof(UIMgr).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// --- the socket frame ---
	// Feeds reads to the socket's receive callback, then lets Update hand the whole frames out.
	static List<MessageStruct> Receive(params byte[][] reads)
	{
		// Port 1 is never connected to, so this socket only parses frames. The receive list is
		// replaced so the callback starts with an empty list to append to.
		var s = new SocketClass.SocketClass("127.0.0.1", 1, false);
		s.socketStruct.lst_byReceiveMsg = new List<byte[]>();
		var got = new List<MessageStruct>();
		// Each whole frame reaches this callback and is unpacked here, so got holds the frames in
		// arrival order.
		s.dCallBackReceive = b => got.Add(SocketCalculate.UnzipMyMessage(b));
		// The private callback is declared on SocketClassHelp and invoked on the SocketClass
		// instance, so SocketClass must derive from it. Each read is copied into a fresh 2048-byte
		// buffer and its real length is passed separately. A read over 2048 bytes would throw on
		// CopyTo.
		MethodInfo cb = typeof(SocketClassHelp).GetMethod("ReceiveMsgFunctionCallBack", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (byte[] r in reads)
		{
			byte[] buf = new byte[2048];
			r.CopyTo(buf, 0);
			cb.Invoke(s, new object[] { buf, r.Length });
		}
		// Four Update passes drain the queued frames; the tests here produce at most two.
		for (int i = 0; i < 4; i++) s.Update();
		return got;
	}

	[Fact]
	public void FrameSplitOverTwoReads()
	{
		// The cut after byte 7 leaves an incomplete frame in the first read. The parser must hold
		// it until the rest arrives, not emit it or drop it.
		byte[] f = SocketCalculate.PackageMyMessage(7, 0, Encoding.UTF8.GetBytes("hello world"));
		var got = Receive(f.Take(7).ToArray(), f.Skip(7).ToArray());
		Assert.Single(got);
		Assert.Equal(7, got[0].MainID);
		Assert.Equal("hello world", Encoding.UTF8.GetString(got[0].Data));
	}

	[Fact]
	public void TwoFramesInOneRead()
	{
		byte[] a = SocketCalculate.PackageMyMessage(1, 0, Encoding.UTF8.GetBytes("first"));
		byte[] b = SocketCalculate.PackageMyMessage(2, 0, Encoding.UTF8.GetBytes("second!"));
		// Both frames come in one read, so the parser must emit the first and carry on at the
		// second frame's start.
		var got = Receive(a.Concat(b).ToArray());
		Assert.Equal(new[] { 1, 2 }, got.Select(m => m.MainID));
		Assert.Equal(new[] { "first", "second!" }, got.Select(m => Encoding.UTF8.GetString(m.Data)));
	}

	[Fact]
	public void HeaderSplitAfterAFrame()
	{
		byte[] a = SocketCalculate.PackageMyMessage(1, 0, Encoding.UTF8.GetBytes("first"));
		byte[] b = SocketCalculate.PackageMyMessage(2, 0, Encoding.UTF8.GetBytes("second!"));
		// The first read carries all of a but only two bytes of b. After emitting a, the parser
		// must keep those two bytes and join them with the second read.
		var got = Receive(a.Concat(b.Take(2)).ToArray(), b.Skip(2).ToArray());
		Assert.Equal(new[] { 1, 2 }, got.Select(m => m.MainID));
		Assert.Equal("second!", Encoding.UTF8.GetString(got[1].Data));
	}

	// A socket connected to a raw loopback listener (srv: the listener's end); closes gets its close notifications.
	static SocketClass.SocketClass Connect(List<ConnectErrorType> closes, out Socket srv)
	{
		// Port 0 lets the OS pick a free port. AcceptSocket blocks until StartSocket's connect
		// arrives, and then the listener is stopped because it needs no more connections.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		var s = new SocketClass.SocketClass("127.0.0.1", ((IPEndPoint)l.LocalEndpoint).Port, false);
		bool up = false;
		// The fourth callback receives close reasons; the other callbacks are ignored here. The
		// success flag is set only once Update runs the connect callback.
		s.StartSocket(c => up = c == ConnectErrorType.ConnectSuccess, () => { }, b => { }, closes.Add);
		srv = l.AcceptSocket();
		l.Stop();
		Assert.True(Until(s, () => up));
		return s;
	}
	static bool Until(SocketClass.SocketClass s, Func<bool> cond)
	{
		// Calls Update, then checks, every 10 ms for up to 15 seconds. It returns false on
		// timeout, so the caller's Assert fails instead of hanging.
		for (var end = DateTime.UtcNow.AddSeconds(15); DateTime.UtcNow < end; Thread.Sleep(10)) { s.Update(); if (cond()) return true; }
		return false;
	}

	[Fact]
	public void MessageStructIsSent()
	{
		var s = Connect(new List<ConnectErrorType>(), out Socket srv);
		s.SendOneceMsg(new MessageStruct { MainID = 5, AssistantID = 0, Data = Encoding.UTF8.GetBytes("hi") });
		// The expected frame for the two-byte payload is 14 bytes long, which is 12 more than the
		// payload. Receive may return fewer bytes than asked for, so the loop keeps adding until
		// all 14 are in. The 15-second timeout makes a missing send throw instead of blocking.
		byte[] f = new byte[14];
		srv.ReceiveTimeout = 15000;
		for (int n = 0; n < f.Length;) n += srv.Receive(f, n, f.Length - n, SocketFlags.None);
		Assert.Equal(SocketCalculate.PackageMyMessage(5, 0, Encoding.UTF8.GetBytes("hi")), f);
		s.CloseSocket();
	}

	[Fact]
	public void ServerClosingInAFrameIsAClose()
	{
		var closes = new List<ConnectErrorType>();
		var s = Connect(closes, out Socket srv);
		// Only the first 7 bytes of a frame are sent, so the close arrives mid-frame and must
		// still be reported as a close.
		srv.Send(SocketCalculate.PackageMyMessage(7, 0, Encoding.UTF8.GetBytes("hello world")), 7, SocketFlags.None);
		srv.Close();
		Assert.True(Until(s, () => closes.Count > 0));
		s.CloseSocket();
	}

	[Fact]
	public void ConnectionResetIsAClose()
	{
		var closes = new List<ConnectErrorType>();
		var s = Connect(closes, out Socket srv);
		// Turning lingering on with a zero timeout makes Close reset the connection instead of
		// shutting it down gracefully.
		srv.LingerState = new LingerOption(true, 0);
		srv.Close();
		Assert.True(Until(s, () => closes.Count > 0));
		Assert.Equal(ConnectErrorType.ReceiveMsgError1, closes[0]); // the pending receive reports it
		s.CloseSocket();
	}

	// --- UIMgr window rules ---
	public class WinA : UIBaseWindow { }
	public class WinB : UIBaseWindow { }
	/// <summary>
	/// Two distinct panel types let the depth test see successive depths.
	/// </summary>
	public class PanelA : Client.UIScript.UIPanel { public PanelA(UIBaseWindow w, string p = "") : base(w, p) { } }
	public class PanelB : Client.UIScript.UIPanel { public PanelB(UIBaseWindow w, string p = "") : base(w, p) { } }

	[Fact]
	public void StartWindowReplacesOtherAndReusesSameType()
	{
		// WinB replaces WinA, so A is no longer found and B is the only current window. Starting
		// WinB again returns the same object and leaves a single history entry.
		UIMgr mgr = UIMgr.GetInstance();
		mgr.StartWindow(new Intent(typeof(WinA)));
		UIBaseWindow b = mgr.StartWindow(new Intent(typeof(WinB)));
		Assert.Same(b, mgr.GetCurrentWindow());
		Assert.Null(mgr.ContainsWindow(typeof(WinA)));
		Assert.Equal(new[] { b }, mgr.CurrentWindow_List);
		Assert.Same(b, mgr.StartWindow(new Intent(typeof(WinB))));
		Assert.Single(mgr.HistoryWindow_List);
	}

	[Fact]
	public void AddNewWindowKeepsCurrent()
	{
		UIMgr mgr = UIMgr.GetInstance();
		UIBaseWindow a = mgr.StartWindow(new Intent(typeof(WinA)));
		UIBaseWindow b = mgr.AddNewWindow(new Intent(typeof(WinB)));
		Assert.Same(b, mgr.GetCurrentWindow());
		Assert.Equal(new[] { a, b }, mgr.CurrentWindow_List);
		// AddNewWindow stacks B on top of A without hiding A's root object.
		Assert.True(a.WinParent.activeSelf);
	}

	[Fact]
	public void DepthCounterRestartsAfterClear()
	{
		UIMgr mgr = UIMgr.GetInstance();
		UIBaseWindow w = mgr.StartWindow(new Intent(typeof(WinA)));
		// Depths count up from the layer counter of 100, rising by 10 for each panel fetched:
		// PanelA gets 110 and PanelB gets 120. After the only window is destroyed the counter is
		// back at 100, so the next window's first panel again gets 110.
		Assert.Equal(110, w.GetUIPanel<PanelA>().Depth);
		Assert.Equal(120, w.GetUIPanel<PanelB>().Depth);
		mgr.DestroyWindow(w);
		Assert.Equal(100, mgr.CurrentLayerNum);
		Assert.Equal(110, mgr.StartWindow(new Intent(typeof(WinB))).GetUIPanel<PanelA>().Depth);
	}
}
