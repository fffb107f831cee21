// Small shared pieces of the dice game and the bank panels: prefab folders, seat positions, prompt
// duration, button state, and the platform sign-in type.
public class SkinConfig
{
	static SkinConfig instance;
	public static SkinConfig getInstance() { return instance ?? (instance = new SkinConfig()); }
	public string GetDiceGameSkinPath() { return "Prefabs/DiceGame/"; }
	public string GetBankSkinPath() { return "Prefabs/Bank/"; }
}

// The two seats of the dice table: this player (left, bottom) and the opponent (right, top).
public enum Position { LeftDown, RightUp }

public static class NGUIUtility
{
	// Sets whether the button can be pressed (NGUI then shows its normal or disabled look); the last
	// argument is not read.
	public static void SwapButtonState(UIButton button, bool isEnabled, bool immediate) { button.isEnabled = isEnabled; }
}

namespace Framework.Util.LitMsg
{
	// Prompt kinds, each the seconds the dialog stays up.
	public static class PromptType { public const int Star = 2; }
}

namespace system
{
	public static class MyLogin
	{
		public enum PlatformSDKType { None }
	}
}
