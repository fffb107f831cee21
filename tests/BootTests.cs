using System.Linq;
using UnityEngine;
using Xunit;

// The boot (issue "Start the game"): 0_Awake up to the login screen, the update prompt, the quit dialog, no server.
[Collection("Engine")]
public class BootTests
{
	[Fact]
	public void BootConnectsAndLoadsLogin()
	{
		using (var g = new Game())
		{
			Assert.Contains(g.Server.Requests, r => r.MainID == 91 && r.Payload.Contains("UniqueSerial"));
			Assert.Contains(g.Server.Requests, r => r.Path != null && r.Path.Contains("GetData_ServerIp"));
			Assert.Equal("1_Login", g.Scene);
		}
	}
}
