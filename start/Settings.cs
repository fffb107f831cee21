// The start (the host stand-in): its settings, from `--name value` arguments or HALL_NAME environment variables
// (name = a field below, any case); the defaults point every connection at this machine.
using System;
using System.IO;
using LitJson;
using UnityEngine;

public class Settings
{
	public int Port = 9300;                       // the game server stand-in's TCP port (its web service lists it)
	public string Web = "127.0.0.1:9301";         // the web service: ServerClass.str_WebName
	public string UniqueSerial = "local";         // launch JSON: the channel
	public string ServerName = "local";           // launch JSON: a name AndroidEvent maps to no host list
	public string AnySDK;                         // launch JSON: the AnySDK key, when set
	public string Prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".hall-playerprefs");
	public string Device = "device-" + Environment.MachineName;  // SystemInfo.deviceUniqueIdentifier
	public int Width = 1280, Height = 720;        // the screen
	public string GuestUrl;                       // the guest login; default http://WEB/AnonymousLogin

	public Settings(params string[] args)
	{
		for (int i = 0; i < args.Length; i += 2)
			if (!args[i].StartsWith("--") || i + 1 >= args.Length || GetType().GetField(args[i].Substring(2), Flags) == null)
				throw new ArgumentException("unknown setting or no value: " + args[i]);
		foreach (var f in GetType().GetFields())
		{
			string v = Environment.GetEnvironmentVariable("HALL_" + f.Name.ToUpperInvariant());
			for (int i = 0; i + 1 < args.Length; i += 2) if (string.Equals(args[i].Substring(2), f.Name, StringComparison.OrdinalIgnoreCase)) v = args[i + 1];
			if (v != null) f.SetValue(this, Convert.ChangeType(v, f.FieldType));
		}
	}
	const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase;

	/// <summary>Hands the settings to the engine, the scripts' address fields and the launcher.</summary>
	public void Apply()
	{
		EngineHost.PlayerPrefsPath = Prefs;
		EngineHost.DeviceId = Device;
		EngineHost.ScreenWidth = Width; EngineHost.ScreenHeight = Height;
		ServerClass.str_WebName = Web;
		GlobalClass.ServerInfo.str_AnonymousLoginURL = GuestUrl ?? "http://" + Web + "/AnonymousLogin";
		Launcher.Settings = this;
	}

	/// <summary>The launch JSON the launcher hands to AndroidEvent.GetUniqueSerialAndConnect.</summary>
	public string LaunchJson()
	{
		var j = new JsonData();
		j["UniqueSerial"] = UniqueSerial;
		j["ServerName"] = ServerName;
		if (AnySDK != null) j["AnySDK"] = AnySDK;
		return j.ToJson();
	}
}
