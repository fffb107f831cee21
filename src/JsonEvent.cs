using LitJson;

/// <summary>
/// The message sender: a JSON object of the key/value pairs (values as strings), UTF-8, sent as
/// one frame with the given MainID over SocketWork.PySocket; SendJsonMsg(mainID) sends a frame with no body.
/// </summary>
public class JsonEvent
{
	static JsonEvent instance;
	public static JsonEvent getInstance()
	{
		return instance ?? (instance = new JsonEvent());
	}

	public static void SendJsonMsg(int mainID)
	{
		SocketWork.PySocket.SendOneceMsg(mainID);
	}

	public void SendJsonMsg(string k, string v, int id)
	{
		SendJsonMsg(new[] { k }, new[] { v }, id);
	}
	public void SendJsonMsg(string k1, string k2, string v1, string v2, int id)
	{
		SendJsonMsg(new[] { k1, k2 }, new[] { v1, v2 }, id);
	}
	public void SendJsonMsg(string k1, string k2, string k3, string v1, string v2, string v3, int id)
	{
		SendJsonMsg(new[] { k1, k2, k3 }, new[] { v1, v2, v3 }, id);
	}

	public void SendJsonMsg(string[] keys, string[] values, int id)
	{
		JsonData json = new JsonData();
		json.SetJsonType(JsonType.Object);
		for (int i = 0; i < keys.Length; i++)
		{
			json[keys[i]] = values[i];
		}
		SocketWork.PySocket.SendOneceMsg(id, System.Text.Encoding.UTF8.GetBytes(json.ToJson()));
	}
}
