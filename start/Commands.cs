// The start (the host stand-in): the typed commands, one a line, run on the main thread between frames.
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Commands
{
	public const string Help = "commands: show [NAME], click NAME|PATH[#N], set NAME|PATH[#N] VALUE, hold NAME|PATH SECONDS, key KEYCODE, wait SECONDS, scene, quit";
	/// <summary>Set by `quit`: the program ends.</summary>
	public static bool QuitTyped;
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double last;

	/// <summary>One frame of the player loop in real time, about 30 a second.</summary>
	public static void Tick()
	{
		double now = clock.Elapsed.TotalSeconds, rest = last + 1 / 30.0 - now;
		if (rest > 0) { Thread.Sleep((int)(rest * 1000)); now = clock.Elapsed.TotalSeconds; }
		EngineHost.Frame((float)Math.Min(now - last, 0.1));
		last = now;
	}

	/// <summary>Runs one command line and returns the text to print ("" for none).</summary>
	public static string Run(string line)
	{
		string[] w = (line ?? "").Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string rest = string.Join(" ", w, 1, w.Length - 1);
		GameObject go;
		switch (w[0])
		{
			case "show":
				var sb = new StringBuilder();
				if (rest == "") { foreach (GameObject g in EngineHost.Roots()) if (g.activeSelf) Show(g.transform, 0, sb); }
				else if ((go = Find(rest)) != null) Show(go.transform, 0, sb);
				else return "not found: " + rest;
				return sb.ToString().TrimEnd();
			case "click":
				if ((go = Find(rest)) == null) return "not found: " + rest;
				NGUIHost.Click(go);
				return "";
			case "set":
				// The longest leading words that name an object are the name; the rest is the value.
				for (int k = w.Length - 1; k >= 2; k--)
					if ((go = Find(string.Join(" ", w, 1, k - 1))) != null)
						return NGUIHost.SetValue(go, string.Join(" ", w, k, w.Length - k)) ? "" : "nothing to set on " + go.name;
				return "not found: " + rest;
			case "hold":
				// A press held for the seconds given (the last word), then released.
				double held;
				if (w.Length < 3 || !double.TryParse(w[w.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out held)) return "hold NAME|PATH SECONDS";
				if ((go = Find(string.Join(" ", w, 1, w.Length - 2))) == null) return "not found: " + rest;
				NGUIHost.Press(go, true); Run("wait " + w[w.Length - 1]); NGUIHost.Press(go, false);
				return "";
			case "key":
				KeyCode key;
				if (!Enum.TryParse(rest, true, out key)) return "unknown key: " + rest;
				EngineHost.PressKey(key);
				return "";
			case "wait":
				double s;
				if (!double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) return "wait SECONDS";
				for (double end = clock.Elapsed.TotalSeconds + s; clock.Elapsed.TotalSeconds < end && !EngineHost.QuitRequested;) Tick();
				return "";
			case "scene": return Application.loadedLevelName;
			case "quit": QuitTyped = true; return "";
			default: return Help;
		}
	}

	static void Show(Transform t, int depth, StringBuilder sb)
	{
		string d = NGUIHost.Describe(t.gameObject);
		sb.Append(' ', depth * 2).Append(t.name).Append(d == "" ? "" : "  " + d).Append('\n');
		for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), depth + 1, sb);
	}

	/// <summary>The first active object, depth first, named NAME or ending in the path a/b/c (a clone answers to its prefab's name); KEY#N the Nth such.</summary>
	public static GameObject Find(string key)
	{
		int h = key.LastIndexOf('#'), n;
		if (h <= 0 || !int.TryParse(key.Substring(h + 1), out n)) n = 1; else key = key.Substring(0, h);
		string[] parts = key.Trim('/').Split('/');
		foreach (GameObject r in EngineHost.Roots())
		{
			GameObject g = Search(r.transform, parts, ref n);
			if (g != null) return g;
		}
		return null;
	}

	static GameObject Search(Transform t, string[] parts, ref int n)
	{
		if (!t.gameObject.activeSelf) return null;
		Transform p = t;
		int i = parts.Length - 1;
		for (; i >= 0 && p != null && (p.name == parts[i] || p.name == parts[i] + "(Clone)"); i--) p = p.parent;
		if (i < 0 && --n == 0) return t.gameObject;
		for (int k = 0; k < t.childCount; k++)
		{
			GameObject g = Search(t.GetChild(k), parts, ref n);
			if (g != null) return g;
		}
		return null;
	}
}
