// Replacement for NGUI: EventDelegate, the event listener and the controls (button, toggle, input, slider, popup list, grid, text list, sound), NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback ();
	Callback mCallback;
	public bool oneShot;
	public EventDelegate (Callback call) { mCallback = call; }
	public void Execute () { if (mCallback != null) mCallback(); }

	/// <summary>Runs each delegate of the list; one-shot ones are removed first.</summary>
	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { list.RemoveAt(i); continue; }
			if (del.oneShot) list.RemoveAt(i); else ++i;
			del.Execute();
		}
	}
	public static EventDelegate Add (List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		foreach (EventDelegate d in list) if (d.mCallback == callback) return d;
		EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}
	public static void Set (List<EventDelegate> list, Callback callback) { list.Clear(); list.Add(new EventDelegate(callback)); }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	void OnClick () { if (onClick != null) onClick(gameObject); }
	void OnPress (bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string disabledSprite, pressedSprite;
	string mNormalSprite;

	// The sprite of the button's state goes to its UISprite, as NGUI's button does.
	Collider Col { get { Collider[] c = GetComponents<Collider>(); return c.Length > 0 ? c[0] : null; } }
	UISprite Target { get { return GetComponent<UISprite>(); } }
	void Show (string sprite) { UISprite s = Target; if (s != null && !string.IsNullOrEmpty(sprite)) s.spriteName = sprite; }

	public string normalSprite
	{
		get { if (mNormalSprite == null) { UISprite s = Target; mNormalSprite = s != null ? s.spriteName : null; } return mNormalSprite; }
		set { mNormalSprite = value; if (isEnabled) Show(value); }
	}

	/// <summary>Enabled while the script and its collider are on; switching off turns the collider off (or the script when there is none) and shows the disabled sprite.</summary>
	public bool isEnabled
	{
		get { if (!enabled) return false; Collider col = Col; return col == null || col.enabled; }
		set
		{
			if (isEnabled == value) return;
			string normal = normalSprite;
			Collider col = Col;
			if (col != null) col.enabled = value; else enabled = value;
			Show(value ? normal : disabledSprite);
		}
	}
	void OnPress (bool pressed) { if (isEnabled) Show(pressed ? pressedSprite : normalSprite); }
	void OnClick () { if (current == null && isEnabled) { current = this; EventDelegate.Execute(onClick); current = null; } }
}

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;
	public int group;
	public bool startsActive, optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true, mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted) startsActive = value; else if (group == 0 || value || optionCanBeNone) Set(value); }
	}
	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }
	void Start () { mIsActive = !startsActive; mStarted = true; Set(startsActive); }
	void OnClick () { if (enabled) value = !value; }

	/// <summary>Switching on turns the other toggles of its group off; a change raises onChange with current set.</summary>
	public void Set (bool state)
	{
		if (!mStarted) { mIsActive = state; startsActive = state; return; }
		if (mIsActive == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.Set(false);
		mIsActive = state;
		if (current == null) { current = this; EventDelegate.Execute(onChange); current = null; }
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	UILabel mLabel;
	string mValue = "";

	/// <summary>The label that shows the text: the first label below the input.</summary>
	public UILabel label
	{
		get { if (mLabel == null) mLabel = GetComponentInChildren<UILabel>() ?? (transform.childCount > 0 ? transform.GetChild(0).GetComponent<UILabel>() : null); return mLabel; }
		set { mLabel = value; }
	}
	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			UILabel lab = label;
			if (lab != null) lab.text = value;
			if (current == null) { current = this; EventDelegate.Execute(onChange); current = null; }
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			if (current == null) { current = this; EventDelegate.Execute(onChange); current = null; }
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;
	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			if (current == null) { current = this; EventDelegate.Execute(onChange); current = null; }
		}
	}
}

/// <summary>A grid asked to reposition is enabled again; no script reads the cells.</summary>
public class UIGrid : MonoBehaviour
{
	public bool repositionNow { set { if (value) enabled = true; } }
}

/// <summary>Keeps the last paragraphs added and shows them in its label.</summary>
public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;
	List<string> mParagraphs = new List<string>();
	public void Add (string text)
	{
		mParagraphs.Add(text);
		while (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
		UILabel lab = textLabel ?? GetComponent<UILabel>();
		if (lab != null) lab.text = string.Join("\n", mParagraphs.ToArray());
	}
	public void Clear () { mParagraphs.Clear(); UILabel lab = textLabel ?? GetComponent<UILabel>(); if (lab != null) lab.text = ""; }
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
	void OnClick () { Play(); }
	public void Play () { NGUITools.PlaySound(audioClip, volume); }
}

public static class NGUITools
{
	static AudioSource mSource;

	/// <summary>Plays the clip once through an audio source on the listener's object, as NGUI does.</summary>
	public static AudioSource PlaySound (AudioClip clip, float volume = 1f)
	{
		if (clip == null || volume <= 0.01f) return null;
		if (mSource == null)
		{
			AudioListener listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
			if (listener == null && Camera.main != null) listener = Camera.main.gameObject.AddComponent<AudioListener>();
			if (listener == null) return null;
			mSource = listener.GetComponent<AudioSource>() ?? listener.gameObject.AddComponent<AudioSource>();
		}
		mSource.PlayOneShot(clip, volume);
		return mSource;
	}

	/// <summary>A random integer from min to max, both included.</summary>
	public static int RandomRange (int min, int max) { return min == max ? min : Random.Range(min, max + 1); }
}
