// The server settings and frame header types (SocketClass.cs, ComClass.cs, AndroidEvent.cs).
using System.Runtime.InteropServices;

public class ServerClass
{
	public static ServerClass serverClass = new ServerClass();
	/// <summary>Encrypt the socket payload with AES; off.</summary>
	public bool getPwd;
	/// <summary>The web service's "host:port"; the start sets it from its settings.</summary>
	public static string str_WebName;
}

/// <summary>The 12-byte frame header: total length (header included), MainID, AssistantID.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct ServerPackHead
{
	public int TotalLen;
	public int MainID;
	public int AssistantID;
}

public struct AnalyseDataStruct
{
	public int MainID;
	public int AssistantID;
	public byte[] Data;
}
