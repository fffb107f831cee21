// Stand-in for the game server and its web service: the command that runs it on loopback until stdin closes.
// GameServer.exe [--port N] [--http-port N] [--account NAME:PASSWORD[:NICKNAME]]... [--SETTING VALUE]...
//   SETTING: any public setting field of Server, e.g. --is-release true --update-type 3 --sign-in-vip-only false
using System;
using System.Reflection;

namespace GameServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = 0, httpPort = 0;
			var fields = new System.Collections.Generic.List<Tuple<FieldInfo, string>>();
			var accounts = new System.Collections.Generic.List<string[]>();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				string name = args[i].TrimStart('-').Replace("-", ""), v = args[i + 1];
				if (name.Equals("port", StringComparison.OrdinalIgnoreCase)) { port = int.Parse(v); continue; }
				if (name.Equals("httpport", StringComparison.OrdinalIgnoreCase)) { httpPort = int.Parse(v); continue; }
				if (name.Equals("account", StringComparison.OrdinalIgnoreCase)) { accounts.Add(v.Split(':')); continue; }
				var f = typeof(Server).GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (f == null || !(f.FieldType.IsPrimitive || f.FieldType == typeof(string))) { Console.Error.WriteLine("unknown setting: " + args[i]); return 2; }
				fields.Add(Tuple.Create(f, v));
			}
			var s = new Server(port, httpPort);
			foreach (var f in fields) f.Item1.SetValue(s, Convert.ChangeType(f.Item2, f.Item1.FieldType));
			foreach (var a in accounts) s.NewAccount(a[0], Server.Md5(a.Length > 1 ? a[1] : ""), a.Length > 2 ? a[2] : a[0]);
			s.Start();
			Console.WriteLine("GameServer listening on tcp 127.0.0.1:" + s.TcpPort + " and http://127.0.0.1:" + s.HttpPort + "/");
			while (Console.In.ReadLine() != null) { }
			s.Stop();
			return 0;
		}
	}
}
