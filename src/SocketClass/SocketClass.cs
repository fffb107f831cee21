/*
 * Provides a TCP client that connects asynchronously, packs outgoing messages behind a
 * length-prefixed header and rebuilds incoming byte streams into whole messages. Socket work runs
 * on pool-thread callbacks and a keep-alive thread, which only record results in shared fields:
 * ConnectType, ColseType and the receive list. Update, called from the game loop, then hands those
 * results to the caller's delegates on the calling thread. Use it in this order: construct with an
 * address, call StartSocket with the four callbacks, call Update every frame, and send with
 * SendOneceMsg. SocketCalculate supplies the byte helpers and the header packing and unpacking.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace SocketClass
{
    public class Socketdebug
    {
        /// <summary>
        /// Set by the SocketClass constructor. When false, both Log and LogError print nothing.
        /// </summary>
        protected bool debugLog = true;
        protected void Log(object str) { if (debugLog) Debug.Log("SocketDebug == " + str); }
        protected void LogError(object str) { if (debugLog) Debug.LogError("SocketDebug == " + str); }
    }

}
namespace SocketClass
{
	/// <summary>
	/// 此脚本是利用System.Net.Socket中自带方法工具完成Socket链接准备 相关计算无额外依赖 需要导入System.Net System.Net.Sockets System.Runtime.InteropServices 3个命名空间~!
	/// The package containing this script is the equivalent of embedding this script inside a class. 
	/// </summary>
	public class SocketClass:SocketClassHelp
	{
		private bool isConnect;
		/// <summary>
		/// Initializes a new instance of the <see cref="SocketClass.SocketClass"/> class.
		/// </summary>
		/// <param name='ip'>
		/// Ip.
		/// </param>
		/// <param name='port'>
		/// Port.
		/// </param>
		/// <param name='debug1'>
		/// If set to <c>true</c> debug1.
		/// </param>
		public SocketClass(string ip,int port,bool debug1)
		{
			debugLog = debug1;
			// IPAddress.Parse accepts only a literal address, not a host name. A bad string is
			// logged and the exception is rethrown, so no instance is created.
			try {
				socketStruct.ipAdd = IPAddress.Parse(ip);
			} catch (Exception) {
				LogError("Ip无法使用 请检查__"+ip);
				throw;
			}
			socketStruct.port = port;
		}
		/// <summary>
		/// Starts the socket.
		/// </summary>
		/// <param name='_callBackConnect'>
		/// 链接回调.
		/// </param>
		/// <param name='_callBackSend'>
		/// 发送成功回调.
		/// </param>
		/// <param name='_callBackReceive'>
		/// 消息接收回调.
		/// </param>
		/// <param name='_callBackColse'>
		/// 断开回调.
		/// </param>
		public void StartSocket(
			socketDelegate.dCallBackConnect _callBackConnect,
			socketDelegate.dCallBackSend _callBackSend,
			socketDelegate.dCallBackReceive _callBackReceive,
			socketDelegate.dCallBackColse _callBackColse
			){
			//链接完成 检查有没有 Send Receive回调
			dCallBackConnect = _callBackConnect;
			dCallBackSend = _callBackSend;
			dCallBackReceive = _callBackReceive;
			dCallBackColse = _callBackColse;
			
			// The lists are created fresh on each start. SendOneceMsg locks the send list, so it
			// must exist before any send. The receive list is filled by the receive callback and
			// drained by Update.
			socketStruct.lst_bySendMsg = new List<byte[]>();
			socketStruct.lst_byReceiveMsg = new List<byte[]>();
			
			// Creates an IPv4 TCP socket. BeginConnect returns at once, and callBackConnect runs
			// later on a pool thread with the socket as its state.
			socketStruct.mySocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
			socketStruct.mySocket.BeginConnect(socketStruct.ipAdd, socketStruct.port, callBackConnect, socketStruct.mySocket);
		}
		///
		/// <summary>
		/// 每帧刷新回调,确认是否有回调指令,此方法可以转移带后台线程中处理更细腻,但是在编辑器加载时会容易卡住
		/// 目前放在Update帧更新中 相当于主线程消耗轻微 提倡放在后台线程
		/// </summary>
		public void Update()
		{
			// Each check delivers at most one pending event per call: one connect result, one
			// received message and one close reason. With three queued messages, three frames pass
			// before all three reach dCallBackReceive.
			if(dCallBackConnect != null)
				GetOneConnect();
			if(dCallBackReceive != null)
				GetOnecMsg();
			if(dCallBackColse != null)
				GetOnecColse();
		}
		/// <summary>
		/// 手动发送消息
		/// </summary>
		/// <param name='messageStruct'>
		/// Message struct.
		/// </param>
		public void SendOneceMsg(MessageStruct messageStruct)
		{
			// The send list serves only as the lock object shared by both overloads. The packed
			// bytes are not queued; they go straight to BeginSend.
			lock (socketStruct.lst_bySendMsg) {
				SendMsgFunction(PackageMyMessage(messageStruct.MainID,messageStruct.AssistantID,messageStruct.Data));
			}
		}
		/// <summary>
		/// AssistantID defaults to 0 and the body to none. With a null body, only the header is
		/// sent.
		/// </summary>
		public void SendOneceMsg(int mainID, byte[] _b = null,int AssistantID = 0)
		{
			lock (socketStruct.lst_bySendMsg) {
				SendMsgFunction(PackageMyMessage(mainID,AssistantID,_b));
			}
		}
		/// 
		/// <summary>
		/// 断开链接通道
		/// </summary>
		/// <param name='timeout'>
		/// Timeout.
		/// </param>
		public void CloseSocket(int timeout = 0)
		{
			// The close reason is recorded only if the connection is still marked live, so Update
			// reports CloseSocket at most once. The call also stops the keep-alive thread before
			// the socket is closed.
			CallBackColse (ConnectErrorType.CloseSocket);
			if(timeout > 0)
			{
				// With a positive timeout, Close waits up to that many seconds for queued data to
				// be sent.
				socketStruct.mySocket.Close(timeout);
			}
			else
			{
				socketStruct.mySocket.Close();
			}
		}
		public override bool IsConnect(){
			return base.IsConnect();
		}
	}
}
namespace SocketClass{
	/// <summary>
	/// Holds the connection state shared between the pool-thread callbacks and Update, and
	/// implements connecting, sending, receiving and close reporting.
	/// </summary>
	public class SocketClassHelp : SocketCalculate
	{
		
		/// <summary>
		/// 2048 表示缓存区大小
		/// </summary>
		private const int receiveMsgLength = 2048;
		/// <summary>
		/// 链接所用结构参数
		/// </summary>
		public SocketStruct socketStruct;
		/// <summary>
		/// 链接回调
		/// </summary>
		public socketDelegate.dCallBackConnect dCallBackConnect;
		/// <summary>
		/// 发送成功回调
		/// </summary>
		public socketDelegate.dCallBackSend dCallBackSend;
		/// <summary>
		/// 消息接收回调
		/// </summary>
		public socketDelegate.dCallBackReceive dCallBackReceive;
		/// <summary>
		/// 断开链接回调
		/// </summary>
		public socketDelegate.dCallBackColse dCallBackColse;
		/// <summary>
		/// 链接标记(then update will call backFunction)
		/// </summary>
		private ConnectErrorType ConnectType;
		/// <summary>
		/// 成功接收到一条完整消息数据内容
		/// </summary>
		private byte[] AllMsg;
		/// <summary>
		/// Scratch length used by GetOnecMsg. MsgAdd uses its own parameter of the same name
		/// instead.
		/// </summary>
		private int length;
		/// <summary>
		/// 接收字节数组
		/// </summary>
		private byte[] sBuffer = new byte[receiveMsgLength];
		/// <summary>
		/// 粘包留下的消息
		/// </summary>
		private byte[] bStickPackage;
		/// <summary>
		/// 临时消息长度储存器
		/// </summary>
		private byte[] bMsgLength = new byte[4];
		/// <summary>
		/// 预期消息长度
		/// </summary>
		private int msgLength;
		/// <summary>
		/// 预期消息长度 临时变量
		/// </summary>
		private int pendingMsgLength;
		/// <summary>
		/// 临时内存Start
		/// </summary>
		private byte[] bTemporary = new byte[4];
		/// <summary>
		/// 当前链接状态
		/// </summary>
		protected bool NowSocketStatus;
		/// <summary>
		/// 链接断开标记(then update will call backFunction)
		/// </summary>
		private ConnectErrorType ColseType;
		public SocketClassHelp()
		{
		}
		/// <summary>
		/// 异步回调函数
		/// </summary>
		/// <param name='ar'>
		/// Ar.
		/// </param>
		protected void callBackConnect(IAsyncResult ar)
		{
			try{
				// IsConnect reads Socket.Connected before EndConnect is called. If it is false,
				// the attempt is treated as refused: ConnectError is queued for Update and the
				// socket is closed.
				Log("收到链接回调 " + IsConnect ());
				if(!IsConnect())
				{
					LogError("服务端拒绝链接申请");
					ConnectType = ConnectErrorType.ConnectError;
					socketStruct.mySocket.Close();
				}
				else
				{
					Log("链接成功");
					// Receiving starts first. NowSocketStatus then becomes true, so any later
					// error is reported once through CallBackColse. The keep-alive thread starts
					// last.
					ReceiveMsgFunction();
					ConnectType = ConnectErrorType.ConnectSuccess;
					NowSocketStatus = true;
					socketStruct.mySocket.EndConnect(ar);
					socketStruct.sendMsgTrd = new Thread(new ThreadStart(SendMsgFunctionNull));
					socketStruct.sendMsgTrd.Start();
				}
			}catch(Exception e){LogError("callBackConnect == " + e.Message);}
			
		}
		/// <summary>
		/// 异步回调被Update调用一次
		/// </summary>
		protected void GetOneConnect()
		{
			// ConnectType is set on the pool thread and reset to None here after the delegate
			// runs, so each result is delivered once.
			if(ConnectType != ConnectErrorType.None){
				//此处是父类线程执行 可以随意处理游戏过程操作 不会出现冲突情况
				dCallBackConnect(ConnectType);
				ConnectType = ConnectErrorType.None;
			}
		}
		/// <summary>
		/// 链接期间每2秒发送一条空消息内容
		/// </summary>
		protected void SendMsgFunctionNull()
		{
			// A zero-length buffer, so every two seconds an empty BeginSend is issued. Its
			// completion goes through SendMsgFunctionCallBack, so dCallBackSend also fires for
			// these empty sends.
			byte[] msg = new byte[0];
			while(IsConnect()){
				try{
					socketStruct.mySocket.BeginSend(msg,0,0,SocketFlags.None,SendMsgFunctionCallBack,socketStruct.mySocket);
				}
				catch(Exception err)
				{
					LogError("SendMsgFunctionNull == " + err);
					CallBackColse(ConnectErrorType.SendMsgError0,err);
					return ;
				}
				Thread.Sleep (2*1000);
			}
			// Reached when Connected turns false. The close reason is queued only if the
			// connection was still marked live.
			CallBackColse(ConnectErrorType.SendMsgError0,null);
		}
		/// <summary>
		///发送一条消息 
		/// </summary>
		/// <param name='sendB'>
		/// Send b.
		/// </param>
		protected void SendMsgFunction(byte[] sendB)
		{
			try{
				// Any exception from starting the send, such as from an already closed socket, is
				// reported as SendMsgError0.
				socketStruct.mySocket.BeginSend(sendB,0,sendB.Length,SocketFlags.None,SendMsgFunctionCallBack,socketStruct.mySocket);
			}catch(Exception error){
				LogError("SendMsgFunction == " + error);
				CallBackColse(ConnectErrorType.SendMsgError0,error);
			}
		}
		/// <summary>
		/// 消息发送回调
		/// </summary>
		/// <param name='ar'>
		/// Ar.
		/// </param>
		private void SendMsgFunctionCallBack(IAsyncResult ar)
		{
			try{
				SocketError errorCode;
				// The overload with an out error code reports socket errors through errorCode
				// instead of throwing. A non-success code becomes SendMsgError1, with the code as
				// the logged object.
				socketStruct.mySocket.EndSend(ar, out errorCode);
				if(errorCode != SocketError.Success){CallBackColse(ConnectErrorType.SendMsgError1,errorCode);}
				else if(dCallBackSend != null){dCallBackSend();}
			}
			catch(Exception error){
				CallBackColse(ConnectErrorType.SendMsgError1,error);
			}
		}
		/// <summary>
		/// 开始接收消息
		/// </summary>
		private void ReceiveMsgFunction()
		{
			// The shared buffer is zeroed before each receive. The callback reads it back through
			// the field, not through the state argument.
			ClearAllArray(sBuffer);
			if(IsConnect())
				socketStruct.mySocket.BeginReceive(sBuffer,0,sBuffer.Length,SocketFlags.None,ReceiveMsgCallFunction,sBuffer);
			else
				CallBackColse(ConnectErrorType.ReceiveMsgError0);
		}
		/// <summary>
		/// 服务端返回异步回调
		/// </summary>
		/// <param name='ar'>
		/// Ar.
		/// </param>
		private void ReceiveMsgCallFunction(IAsyncResult ar)
		{
			try{
				// EndReceive returns the number of bytes read. Zero means the peer closed, which
				// ReceiveMsgFunctionCallBack handles.
				ReceiveMsgFunctionCallBack(sBuffer,socketStruct.mySocket.EndReceive(ar));
			}catch(Exception e){CallBackColse(ConnectErrorType.ReceiveMsgError1,e);}
		}
		/// <summary>
		/// 接收消息回调
		/// </summary>
		private void ReceiveMsgFunctionCallBack(byte[] _sBuffer,int _length){
			try{
				// A zero or negative count ends receiving, because no new BeginReceive is issued.
				if(_length <= 0){CallBackColse(ConnectErrorType.ReceiveMsgError0);return;}
				else if(MsgAdd(_sBuffer,_length,ref AllMsg)){		//发现完整数据 此时把完整发送给Update更新函数,记录 并且彻底初始化后再次开始获取消息
					lock(socketStruct.lst_byReceiveMsg){
						// AllMsg is handed to the list and cleared under the lock, so the next
						// MsgAdd call starts a new message.
						socketStruct.lst_byReceiveMsg.Add(AllMsg);
						AllMsg = null;
					}
				}
				// Leftover bytes are parsed by recursion before reading from the socket again. For
				// example, 30 bytes holding a 20-byte message queue the first 20, then recurse on
				// the remaining 10.
				if(bStickPackage == null){ReceiveMsgFunction();}else{ReceiveMsgFunctionCallBack(bStickPackage,bStickPackage.Length);}			//如果有粘包 继续声明读取
			}catch(Exception e){
				CallBackColse(ConnectErrorType.ReceiveMsgError1,e);						}	//接收消息 解析消息错误 断开链接
		}
		/// <summary>
		/// 消息解析
		/// </summary>
		/// <param name='getMsg'>
		/// Get message.
		/// </param>
		/// <param name='length'>
		/// Length.
		/// </param>
		/// <param name='outMsg'>
		/// Output message.
		/// </param>
		/// <remarks>
		/// 本函数用于消息是否是整包,按照固定包头格式开始解析 通过则返回整个消息体 如果未通过则记录本次数据并返回空 作为下一次函数调用起点开始对待
		/// </remarks>
		private bool MsgAdd(byte[] getMsg,int length,ref byte[] outMsg){
			//消息非第一次接收时进入
			if(outMsg != null){
				//初始化一个空间并复制旧消息数据
				byte[] b = new byte[outMsg.Length + length];
				// The stored partial bytes come first and the new chunk follows, so b holds the
				// message so far in arrival order.
				Copy(outMsg,0,b,0,outMsg.Length);
				Copy(getMsg,0,b,outMsg.Length,length);
				// Fewer than 4 stored bytes means the length prefix was never read, so the joined
				// bytes are parsed again as a fresh first chunk. For example, 2 stored bytes plus
				// 10 new ones become 12 bytes read from the start.
				if(outMsg.Length < 4){outMsg = null; return MsgAdd(b,b.Length,ref outMsg);}
				// pendingMsgLength carries the expected total from the chunk that held the prefix.
				msgLength = pendingMsgLength;
				length = b.Length;
				// With more bytes than expected, the first msgLength bytes form the message and
				// the rest go to bStickPackage. For example, an expected 20 and 26 bytes in b give
				// a 20-byte message and 6 leftover bytes.
				if(length > msgLength)
				{
					outMsg = new byte[msgLength];
					Copy(b,outMsg,msgLength);
					bStickPackage = new byte[length - msgLength];
					Copy(b,msgLength,bStickPackage,0,bStickPackage.Length);
					return true;
				}else
				{
					// With no more bytes than expected, everything is kept in outMsg. The result
					// is true only on an exact match; a short message waits for the next chunk,
					// with the expectation carried over.
					outMsg = new byte[length];
					Copy(b,outMsg,length);
					bStickPackage = null;
					if(length == msgLength)    	{return true;}
					else if(length < msgLength) {pendingMsgLength = msgLength; return false;}
				}
			}
			else
			{//第一次接收消息内容分配头一个byte属于消息长度标签 从此处开始读取
				// Fewer than 4 bytes cannot hold the length prefix. They are stored as a partial
				// message, and the next chunk is joined to them.
				if(length < 4){outMsg = new byte[length]; Copy(getMsg,outMsg,length); bStickPackage = null; return false;}
				Copy(getMsg,0,bMsgLength,0,4);
				// The first 4 bytes, read by BitConverter in machine byte order, give the total
				// length including those 4 bytes, the same way PackageMyMessage writes it.
				msgLength = byteToInt(bMsgLength);
				// A stated length below 4 is rejected. ReceiveMsgFunctionCallBack catches the
				// exception and reports ReceiveMsgError1, which stops receiving.
				if(msgLength < bMsgLength.Length)
				{
					throw new Exception("消息长度无效 " + msgLength);
				}
				// For example, 50 bytes with a prefix of 20 give a 20-byte message and a 30-byte
				// leftover.
				if(length > msgLength)
				{
					outMsg = new byte[msgLength];
					Copy(getMsg,outMsg,msgLength);
					bStickPackage = new byte[length - msgLength];
					Copy(getMsg,msgLength,bStickPackage,0,bStickPackage.Length);
					return true;
				}else
				{
					outMsg = new byte[length];
					Copy(getMsg,outMsg,length);
					bStickPackage = null;
					if(length == msgLength)    {return true;}
					else if(length < msgLength){pendingMsgLength = msgLength; return false;}
				}
			}
			return false;
		}
		/// <summary>
		/// 消息是否需要解包,因为解密方法需要较长的计算周期 故放在Update时间内处理 提倡后台处理,或者多线程处理避免游戏进程卡顿
		/// </summary>
		protected void GetOnecMsg()
		{
			// The count is checked before locking. The first entry is then read and removed under
			// the lock.
			if(socketStruct.lst_byReceiveMsg != null && socketStruct.lst_byReceiveMsg.Count>0)
			{
				lock(socketStruct.lst_byReceiveMsg)
				{
					try{
						// Entries shorter than 12 bytes are removed without calling the delegate.
						// Every entry is removed even when the delegate throws, because the
						// exception is only logged.
						if(socketStruct.lst_byReceiveMsg[0].Length>= 12){
							//完整消息至少大于12字节 而且第一字节标记整体消息长度
							length = socketStruct.lst_byReceiveMsg[0].Length;
							// The delegate receives a copy, so the list entry is never shared with
							// the caller.
							bTemporary = new byte[length];
							Copy(socketStruct.lst_byReceiveMsg[0],0,bTemporary,0,length);
							dCallBackReceive(bTemporary);
						}
					}catch(Exception E){LogError(E);}
					socketStruct.lst_byReceiveMsg.RemoveAt(0);
				}
			}
		}
		/// <summary>
		/// 断开链接函数
		/// </summary>
		/// <param name='cet'>
		/// Cet. 
		/// ReceiveMsgError0
		/// ReceiveMsgError1
		/// SendMsgError0
		/// SendMsgError1
		///  这些是几种可能断开的情况
		/// </param>
		/// <param name='errorObj'>
		/// Error object.
		/// </param>
		protected void CallBackColse(ConnectErrorType cet,object errorObj = null)
		{
			LogError("判断到断开链接 " + cet + "_" + NowSocketStatus);
			// NowSocketStatus gates the report. The first caller sets it false and records the
			// reason; later calls, from any thread, only log. As a result, Update reports at most
			// one close per successful connect.
			if(NowSocketStatus) 
			{
				NowSocketStatus = false;
				if(errorObj != null)
				LogError(errorObj);
				ColseType = cet;
			}
			// Every call, including repeated ones, aborts the keep-alive thread if it was started.
			if(socketStruct.sendMsgTrd != null)
			socketStruct.sendMsgTrd.Abort();
		}
		/// <summary>
		/// 断开回调执行函数
		/// </summary>
		protected void GetOnecColse()
		{
			// As in GetOneConnect, the reason is cleared after the delegate runs, so each close is
			// delivered once.
			if(ColseType != ConnectErrorType.None){
				//此处是父类线程执行 可以随意处理游戏过程操作 不会出现冲突情况
				dCallBackColse(ColseType);
				ColseType = ConnectErrorType.None;
			}
		}
		/// <summary>
		/// Determines whether this instance is connect.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is connect; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool IsConnect()
		{
			// Returns false before StartSocket creates the socket. After that, Socket.Connected
			// reflects the state as of the last send or receive.
			if(socketStruct.mySocket == null)
				return false;
			return socketStruct.mySocket.Connected;
		}
	}
}
namespace SocketClass
{
	public class SocketCalculate :Socketdebug
	{
		/// <summary>
	    /// 此类集合了可以通用函数数据解析
	    /// </summary>
		#region//消息内容计算
	    /// <summary>
        /// 返回UTF8编码的byte数组
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
		public static byte[] String2Byte(string str){
			// A null string yields null instead of an exception.
			if(str == null)return null;
			return System.Text.Encoding.UTF8.GetBytes(str);
		}
		public static string Byte2String(byte[] b){
			return System.Text.Encoding.UTF8.GetString(b);
		}
		/// <summary>
		/// Copies from index 0 of both arrays, without the guards of the five-argument overload.
		/// </summary>
		public static void Copy(Array sourceArray,Array destinationArray,int length){
			Array.Copy(sourceArray,destinationArray,length);
		}

        public static void Copy(Array sourceArray, int sourceIndex, Array destinationArray, int destinationIndex, int length)
        {
            // Silently copies nothing when either array is empty or the destination is too short
            // for the requested range.
            if (sourceArray.Length == 0 || destinationArray.Length == 0 || destinationArray.Length < destinationIndex + length) return;
                Array.Copy(sourceArray, sourceIndex, destinationArray, destinationIndex, length);
        }

        public static void ClearAllArray(Array array)
        {
            Array.Clear(array, 0, array.Length);
        }

        /// <summary>
        /// Four zero bytes reserve the length slot at the front. The real total is written into
        /// them after the body is appended.
        /// </summary>
        static readonly byte[] b4null = new byte[4];
		static byte[] messageData;
		static byte[] allDataLengthByte;
		public static byte[] PackageMyMessage(int mainid, int assistantid, byte[] data)
		{
			// The header is built as the length slot, then MainID, then 25355 in the position
			// UnzipMyMessage reads as AssistantID.
			messageData = ComClass.ConnectBytes(b4null,ComClass.intToByte(mainid));
			messageData = ComClass.ConnectBytes(messageData,ComClass.intToByte(25355));
			
			// The body is encrypted only while ServerClass.serverClass.getPwd is set.
			// UnzipMyMessage decrypts under the same flag.
			if(ServerClass.serverClass.getPwd	&&	data	!=	null)
			{
				Debug.Log("加密数据 "+mainid);
				data	=	AES.Encrypt(data,	"AES_KEY_16_CHARS");
			}
			if(data != null)
				messageData = ConnectBytes(messageData,data);
			// The length field counts the whole packet, header included. If the header parts total
			// 12 bytes and the body is 20, the prefix is 32.
			allDataLengthByte = intToByte(messageData.Length);
			// Overwrites the four reserved bytes in place with the total, in machine byte order.
			for(int a =0;a<4;a++){messageData[a] = allDataLengthByte[a];}
			return messageData;
		}
		static MessageStruct messageStruct = new MessageStruct();
		public static MessageStruct UnzipMyMessage(byte[] byteMessage)
		{//这是一个消息解析过程 通过这个过程获取完整消息内容
			byte[] intByte = new byte[4];
			ComClass.MemCpy(intByte,byteMessage,0,4,"C");//allLength
			int bMessageLength = ComClass.byteToInt(intByte);
			ComClass.MemCpy(intByte,byteMessage,0,4,4);//MAinID
			messageStruct.MainID = ComClass.byteToInt(intByte);
			ComClass.MemCpy(intByte,byteMessage,0,8,4);//AssistantID
			messageStruct.AssistantID = ComClass.byteToInt(intByte);
			// The header size is the marshalled size of ServerPackHead. Data is everything after
			// the header, up to the stated length.
			int headLengthInt = Marshal.SizeOf(typeof(ServerPackHead));
			// Rejects a stated length shorter than the header or longer than the bytes received.
			// Thrown during dCallBackReceive, the exception is logged by GetOnecMsg and the entry
			// is still removed.
			if(bMessageLength < headLengthInt || bMessageLength > byteMessage.Length)
			{
				throw new ArgumentException("消息长度无效 " + bMessageLength);
			}
			// For example, with a 12-byte header and a stated length of 32, Data receives the 20
			// bytes starting at offset 12.
			messageStruct.Data = new byte[bMessageLength-headLengthInt];
			ComClass.MemCpy(messageStruct.Data,byteMessage,0,headLengthInt,bMessageLength- headLengthInt);//Data
			if(ServerClass.serverClass.getPwd	&&	messageStruct.Data	!=	null)
			{
				messageStruct.Data	=	AES.Decrypt(messageStruct.Data, "AES_KEY_16_CHARS");
			}
			return messageStruct;
		}

		
		/// <summary>
		/// Uses the platform's byte order. byteToInt reads the first four bytes the same way.
		/// </summary>
		public static byte[] intToByte(int i)
		{
			return BitConverter.GetBytes(i);
		}
		public static int byteToInt(byte[] b)
		{
			return BitConverter.ToInt32 (b,0);
		}
		/// <summary>
		/// A null dataB yields a plain copy of dataA. Either way the result is a new array.
		/// </summary>
		public static byte[] ConnectBytes(byte[] dataA, byte[] dataB)
		{
			byte[] newByte = null;
			if(dataB == null)
			{
				newByte = new byte[dataA.Length];
				dataA.CopyTo(newByte,0);
			}
			else
			{
				newByte = new byte[dataA.Length + dataB.Length];
				dataA.CopyTo(newByte,0);
				dataB.CopyTo(newByte,dataA.Length);
			}
			return newByte;
		}
		/// <summary>
		/// Copies the first length bytes of sou into des, starting at index start, with no bounds
		/// check.
		/// </summary>
		public static void MemCpy(byte[] des ,byte[] sou,int start,int length)
		{
			for(int a = 0; a < length;a++)
			{
				des[start+a] = sou[a];
			}
		}
		public static void MemCpy(byte[] des ,byte[] sou,int start1,int start2,int length)
		{
			// Returns without copying if either range would run past its array, leaving des
			// unchanged.
			if(des.Length - start1 < length||sou.Length - start2 < length)return;
			for(int a = 0; a < length;a++)
			{
				des[start1+a] = sou[start2+a];
			}
		}
		#endregion
	}
}
