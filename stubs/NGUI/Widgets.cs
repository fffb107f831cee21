// Replacement for NGUI: the widgets (UIWidget, UILabel, UISprite, UITexture) and UIPanel, holding the state the scripts set and read.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	protected int mWidth = 100, mHeight = 100;
	public virtual int width { get { return mWidth; } set { mWidth = value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UILabel : UIWidget
{
	public int fontSize = 20;
	public FontStyle fontStyle;
	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }

	// The printed size of the text (the label resizes to fit it): wide glyphs take the font size, others half; colour codes print nothing.
	public override int width
	{
		get
		{
			if (mText.Length == 0) return mWidth;
			float max = 0f;
			foreach (string line in System.Text.RegularExpressions.Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-)\]", "").Split('\n'))
			{
				float w = 0f;
				foreach (char c in line) w += c >= 0x2E80 ? fontSize : fontSize * 0.5f;
				if (w > max) max = w;
			}
			return Mathf.CeilToInt(max);
		}
		set { mWidth = value; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	float mFill = 1f;
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
	public float pixelSize { get { return 1f; } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>The enabled panels, kept sorted by depth as NGUI does.</summary>
	public static List<UIPanel> list = new List<UIPanel>();
	int mDepth;
	public int depth { get { return mDepth; } set { if (mDepth != value) { mDepth = value; Sort(); } } }
	static void Sort () { list.Sort((a, b) => a.mDepth.CompareTo(b.mDepth)); }
	void OnEnable () { if (!list.Contains(this)) { list.Add(this); Sort(); } }
	void OnDisable () { list.Remove(this); }
}
