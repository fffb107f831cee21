// Replacement for NGUI: what NGUI's UICamera does for a click, a press or typed input, for the start and the tests.
using UnityEngine;

public static class NGUIHost
{
	// Looks a component up without adding one to a placeholder.
	static T Get<T> (GameObject go) where T : Component { T[] c = go.GetComponents<T>(); return c.Length > 0 ? c[0] : null; }

	// NGUI's camera only reaches active objects whose collider is on (a disabled button has its collider off).
	static bool Reachable (GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = Get<Collider>(go);
		UIButton btn = Get<UIButton>(go);
		return (col == null || col.enabled) && (btn == null || btn.isEnabled);
	}

	/// <summary>A click as NGUI's camera sends it: press, release, then OnClick to the object's scripts (UIEventListener.onPress/onClick, UIButton.onClick when enabled, UIToggle...).</summary>
	public static void Click (GameObject go) { if (Reachable(go)) { Press(go, true); Press(go, false); go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver); } }

	public static void Press (GameObject go, bool pressed) { if (Reachable(go)) go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver); }

	public static bool SetValue (GameObject go, string value)
	{
		if (go == null) return false;
		UIInput input = Get<UIInput>(go);
		if (input != null) { input.value = value; return true; }
		UIToggle tog = Get<UIToggle>(go);
		bool b;
		if (tog != null && bool.TryParse(value, out b)) { tog.value = b; return true; }
		UIPopupList pop = Get<UIPopupList>(go);
		if (pop != null) { pop.value = value; return true; }
		UIProgressBar bar = Get<UIProgressBar>(go);
		float f;
		if (bar != null && float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) { bar.value = f; return true; }
		return false;
	}

	public static string Describe (GameObject go)
	{
		if (go == null) return "";
		var s = new System.Collections.Generic.List<string>();
		UILabel lab = Get<UILabel>(go);
		if (lab != null) s.Add("text=\"" + lab.text + "\"");
		UIInput input = Get<UIInput>(go);
		if (input != null) s.Add("input=\"" + input.value + "\"");
		UIToggle tog = Get<UIToggle>(go);
		if (tog != null) s.Add("toggle=" + (tog.value ? "on" : "off"));
		UIPopupList pop = Get<UIPopupList>(go);
		if (pop != null) s.Add("popup=\"" + pop.value + "\"");
		UIProgressBar bar = Get<UIProgressBar>(go);
		if (bar != null) s.Add("slider=" + bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		UIButton btn = Get<UIButton>(go);
		if (btn != null) s.Add("button=" + (btn.isEnabled ? "enabled" : "disabled"));
		return string.Join(" ", s.ToArray());
	}
}
