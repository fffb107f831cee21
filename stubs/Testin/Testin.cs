// Stand-in for Testin's crash-report SDK (TestinAgentHelper): it only logs its start; nothing is reported.
public static class TestinAgentHelperConfig { public static string appChannel; }

public static class TestinAgentHelper
{
	public static void Init() { UnityEngine.Debug.Log("Testin stand-in: Init, channel " + TestinAgentHelperConfig.appChannel); }
}
