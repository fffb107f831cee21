// Stand-in for the game's server (TCP, the frame of src/SocketClass/SocketClass.cs) and its web service (HTTP), loopback only.
// Area files add handlers: a method `void RegisterNAME()` in `partial class Server` is found and run by the constructor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
	/// <summary>One request the server received: a socket frame (Path null) or a web call (MainID 0).</summary>
	public class Received
	{
		public int MainID; public string Payload; public string Path;
		public override string ToString() { return Path ?? MainID + " " + Payload; }
	}

	public partial class Server
	{
		public int TcpPort { get; private set; }
		public int HttpPort { get; private set; }
		/// <summary>One lock for all state: every handler runs inside it.</summary>
		public readonly object Sync = new object();
		public Random Rng = new Random();
		/// <summary>The clock the state follows (sign-in days, VIP days); tests may move it.</summary>
		public Func<DateTime> Now = () => DateTime.Now;
		public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		public readonly List<Session> Sessions = new List<Session>();
		public event Action<Session> Connected, Disconnected;
		public Action<string> Log = s => Console.WriteLine("[server] " + s);

		readonly Dictionary<int, Action<Session, string>> handlers = new Dictionary<int, Action<Session, string>>(), overrides = new Dictionary<int, Action<Session, string>>();
		readonly Dictionary<string, Func<Dictionary<string, string>, string>> web = new Dictionary<string, Func<Dictionary<string, string>, string>>(StringComparer.OrdinalIgnoreCase);
		readonly List<Received> received = new List<Received>();
		TcpListener tcp; HttpListener http; volatile bool running;
		int nextId = 100001;

		public Server(int tcpPort = 0, int httpPort = 0)
		{
			TcpPort = tcpPort; HttpPort = httpPort;
			foreach (var m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
				if (m.Name.StartsWith("Register") && m.GetParameters().Length == 0 && m.ReturnType == typeof(void)) m.Invoke(this, null);
		}

		/// <summary>Handle frames of this MainID; each MainID has one handler (a second On throws).</summary>
		public void On(int mainId, Action<Session, string> handler) { if (handlers.ContainsKey(mainId)) throw new InvalidOperationException("MainID " + mainId + " has a handler"); handlers[mainId] = handler; }
		/// <summary>Take over a MainID that another area answers (an area's own handler in place of the one it has).</summary>
		public void Override(int mainId, Action<Session, string> handler) { overrides[mainId] = handler; }
		/// <summary>Handle frames of this MainID from a logged-in session only; others are logged and dropped.</summary>
		public void OnUser(int mainId, Action<Session, Account, string> handler) { On(mainId, User(mainId, handler)); }
		public Action<Session, string> User(int mainId, Action<Session, Account, string> handler)
		{
			return (s, p) => { if (s.Account != null) handler(s, s.Account, p); else Log("not logged in: " + mainId); };
		}
		/// <summary>Answer web calls whose path ends in this name (any case); the handler gets query and form fields and returns the reply text.</summary>
		public void OnWeb(string name, Func<Dictionary<string, string>, string> handler) { web[name] = handler; }

		/// <summary>A copy of the requests received so far, in order.</summary>
		public List<Received> Requests { get { lock (received) return received.ToList(); } }
		public void ClearRequests() { lock (received) received.Clear(); }

		public Account NewAccount(string name, string passwordHash, string nickname)
		{
			var a = new Account { Id = nextId++, Name = name, PasswordHash = passwordHash, Nickname = nickname, Created = Now() };
			a.VipUntil = Now().Date.AddDays(NewAccountVipDays);
			a.Points = NewAccountPoints;
			Accounts[name] = a;
			return a;
		}
		public Account FindById(int id) { return Accounts.Values.FirstOrDefault(a => a.Id == id); }

		/// <summary>Send to every logged-in session (or those the filter picks).</summary>
		public void Broadcast(int mainId, string payload, Func<Session, bool> where = null)
		{
			lock (Sync) foreach (var s in Sessions.ToList()) if (s.Account != null && (where == null || where(s))) s.Send(mainId, payload);
		}

		public void Start()
		{
			tcp = new TcpListener(IPAddress.Loopback, TcpPort);
			tcp.Start();
			TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
			if (HttpPort == 0) { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); HttpPort = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); }
			http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
			http.Start();
			running = true;
			new Thread(AcceptLoop) { IsBackground = true, Name = "server-tcp" }.Start();
			new Thread(WebLoop) { IsBackground = true, Name = "server-http" }.Start();
		}

		public void Stop()
		{
			running = false;
			try { tcp.Stop(); } catch { }
			try { http.Close(); } catch { }
			lock (Sync) foreach (var s in Sessions.ToList()) s.Close();
		}

		void AcceptLoop()
		{
			while (running)
			{
				Socket c;
				try { c = tcp.AcceptSocket(); } catch { return; }
				c.NoDelay = true; c.SendTimeout = 5000;
				var s = new Session(this, c);
				new Thread(() => ReadLoop(s)) { IsBackground = true, Name = "server-session" }.Start();
			}
		}

		void ReadLoop(Session s)
		{
			lock (Sync) { Sessions.Add(s); Log("connect #" + s.Id); Connected?.Invoke(s); }
			var head = new byte[12];
			try
			{
				while (running && ReadFull(s.Socket, head, 12))
				{
					int len = BitConverter.ToInt32(head, 0), mainId = BitConverter.ToInt32(head, 4);
					if (len < 12) break;
					var body = new byte[len - 12];
					if (!ReadFull(s.Socket, body, body.Length)) break;
					string payload = Encoding.UTF8.GetString(body);
					lock (received) received.Add(new Received { MainID = mainId, Payload = payload });
					lock (Sync)
					{
						Log("#" + s.Id + " <- " + mainId + " " + payload);
						Action<Session, string> h;
						if (!overrides.TryGetValue(mainId, out h) && !handlers.TryGetValue(mainId, out h)) { Log("no handler for " + mainId); continue; }
						try { h(s, payload); } catch (Exception e) { Log("handler " + mainId + " failed: " + e.Message); }
					}
				}
			}
			catch (Exception) { }
			lock (Sync) { s.Close(); Sessions.Remove(s); Log("disconnect #" + s.Id); Disconnected?.Invoke(s); if (s.Account != null && s.Account.Session == s) s.Account.Session = null; }
		}

		static bool ReadFull(Socket c, byte[] b, int n)
		{
			for (int got = 0; got < n;) { int r = c.Receive(b, got, n - got, SocketFlags.None); if (r <= 0) return false; got += r; }
			return true;
		}

		void WebLoop()
		{
			while (running)
			{
				HttpListenerContext ctx;
				try { ctx = http.GetContext(); } catch { return; }
				try { Answer(ctx); } catch (Exception e) { Log("web failed: " + e.Message); try { ctx.Response.Abort(); } catch { } }
			}
		}

		void Answer(HttpListenerContext ctx)
		{
			var q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			var qs = ctx.Request.QueryString;
			foreach (string k in qs.AllKeys) if (k != null) q[k] = qs[k];
			string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
			if (body.TrimStart().StartsWith("{"))
			{
				var j = JsonMapper.ToObject(body);
				foreach (var k in j.Keys) q[k] = j[k] == null ? "" : j[k].ToString();
			}
			else if (body.Length > 0)
				foreach (var pair in body.Split('&'))
				{
					int i = pair.IndexOf('=');
					if (i > 0) q[Uri.UnescapeDataString(pair.Substring(0, i).Replace('+', ' '))] = Uri.UnescapeDataString(pair.Substring(i + 1).Replace('+', ' '));
				}
			string path = ctx.Request.Url.AbsolutePath, name = path.TrimEnd('/').Split('/').Last();
			lock (received) received.Add(new Received { Path = path + "?" + string.Join("&", q.Select(p => p.Key + "=" + p.Value)) });
			string reply; int status = 200;
			lock (Sync)
			{
				Log("web <- " + path + " " + string.Join(" ", q.Select(p => p.Key + "=" + p.Value)));
				Func<Dictionary<string, string>, string> h;
				if (web.TryGetValue(name, out h)) reply = h(q); else { status = 404; reply = "no such call: " + name; }
			}
			var bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		/// <summary>The string value of a key of a JSON request (JsonEvent's payload), or null.</summary>
		public static string Arg(string payload, string key)
		{
			try { var j = JsonMapper.ToObject(payload); return j.Keys.Contains(key) && j[key] != null ? j[key].ToString() : null; }
			catch { return null; }
		}
		/// <summary>The scripts' ToMD5.Encrypt: lowercase hex MD5 of the text.</summary>
		public static string Md5(string s)
		{
			using (var md5 = System.Security.Cryptography.MD5.Create())
				return string.Concat(md5.ComputeHash(Encoding.Default.GetBytes(s ?? "")).Select(b => b.ToString("x2")));
		}
	}

	public class Session
	{
		static int ids;
		public readonly int Id = Interlocked.Increment(ref ids);
		public readonly Server Server;
		public readonly Socket Socket;
		/// <summary>The account logged in on this connection, or null.</summary>
		public Account Account;
		readonly object sendLock = new object();
		DateTime lastSend;
		public bool IsOpen { get; private set; }
		public Session(Server server, Socket socket) { Server = server; Socket = socket; IsOpen = true; }

		/// <summary>One frame: 12-byte little-endian header (total length, MainID, AssistantID 0) and the UTF-8 payload.</summary>
		public void Send(int mainId, string payload)
		{
			var body = Encoding.UTF8.GetBytes(payload ?? "");
			var frame = new byte[12 + body.Length];
			BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
			BitConverter.GetBytes(mainId).CopyTo(frame, 4);
			body.CopyTo(frame, 12);
			Server.Log("#" + Id + " -> " + mainId + " " + payload);
			lock (sendLock)
			{
				// The client reads into a 2048-byte buffer and fails on a header cut below 4 bytes, so frames are paced apart.
				var wait = 3 - (DateTime.UtcNow - lastSend).TotalMilliseconds;
				if (wait > 0) Thread.Sleep((int)Math.Ceiling(wait));
				try { Socket.Send(frame); } catch (Exception) { Close(); }
				lastSend = DateTime.UtcNow;
			}
		}
		/// <summary>A '%' reply as the hall reads it: MainID, user id, then the fields (none may be empty).</summary>
		public void Reply(int mainId, params object[] fields)
		{
			Send(mainId, mainId + "%" + (Account == null ? 0 : Account.Id) + "%" + string.Join("%", fields));
		}
		public void Close() { if (!IsOpen) return; IsOpen = false; try { Socket.Shutdown(SocketShutdown.Both); } catch { } try { Socket.Close(); } catch { } }
	}

	public partial class Account
	{
		public int Id;
		public string Name, PasswordHash, Nickname, MachineSign;
		public DateTime Created;
		public bool Guest, Disabled, Newbie = true;
		public long Points, BankPoints, Exp;
		public string BankPassword = "";
		/// <summary>Prop id -> count (1 loudspeaker, 2 luck card).</summary>
		public readonly Dictionary<int, int> Props = new Dictionary<int, int>();
		public DateTime VipUntil;
		public int GuildId;
		/// <summary>The connection this account is logged in on, or null.</summary>
		public Session Session;
		public bool Online { get { return Session != null; } }
		public int Prop(int id) { int n; return Props.TryGetValue(id, out n) ? n : 0; }
		public void AddProp(int id, int n) { Props[id] = Prop(id) + n; }
	}
}
