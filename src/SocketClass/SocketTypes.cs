// The socket types that SocketClass.cs uses: one decoded frame, the connection state, the callbacks.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SocketClass
{
	/// <summary>
	/// A struct, so a copy gets its own MainID and AssistantID but shares the one Data array.
	/// </summary>
	public struct MessageStruct
	{
		public int MainID;
		public int AssistantID;
		public byte[] Data;
	}

	/// <summary>
	/// Also a struct: copies share the socket, both lists and the thread, but setting ipAdd or port
	/// on a copy leaves the original unchanged.
	/// </summary>
	public struct SocketStruct
	{
		public IPAddress ipAdd;
		public int port;
		public Socket mySocket;
		public List<byte[]> lst_bySendMsg;
		public List<byte[]> lst_byReceiveMsg;
		public Thread sendMsgTrd;
	}

	public enum ConnectErrorType
	{
		/// <summary>
		/// Only None has a set value; the rest count up from it, so ConnectSuccess is 1 and
		/// ReceiveMsgError1 is 7.
		/// </summary>
		None = 0, ConnectSuccess, ConnectError, CloseSocket, SendMsgError0, SendMsgError1, ReceiveMsgError0, ReceiveMsgError1
	}

	public static class socketDelegate
	{
		public delegate void dCallBackConnect(ConnectErrorType cet);
		public delegate void dCallBackSend();
		public delegate void dCallBackReceive(byte[] byteMessage);
		public delegate void dCallBackColse(ConnectErrorType cet);
	}
}
