// Stand-in for the Unity engine: Debug, Input, Screen, SystemInfo, PlayerPrefs, WWW, audio, render and physics
// components as plain values, attributes and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string level, object m) { var log = EngineHost.Log; if (log != null) log(level + (m == null ? "Null" : m.ToString())); }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		internal static void LogException(Exception e) { Write("Exception: ", e); }
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, KeypadEnter = 271 }

	public static class Input
	{
		internal static HashSet<KeyCode> typed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		// A key given to EngineHost.PressKey is a tap: down and up during the next frame.
		internal static void NextFrame() { lock (typed) { down = new HashSet<KeyCode>(typed); typed.Clear(); } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return down.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.ScreenWidth; } }
		public static int height { get { return EngineHost.ScreenHeight; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return EngineHost.DeviceId; } }
	}

	// Keys live in memory and, when EngineHost.PlayerPrefsPath is set, in that file (written on every change).
	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, object> keys = new Dictionary<string, object>();
		internal static string loadedFrom = "\0";
		static Dictionary<string, object> Keys()
		{
			if (loadedFrom == EngineHost.PlayerPrefsPath) return keys;
			loadedFrom = EngineHost.PlayerPrefsPath; keys = new Dictionary<string, object>();
			if (loadedFrom != null && File.Exists(loadedFrom))
				foreach (string line in File.ReadAllLines(loadedFrom))
				{
					string[] p = line.Split(' ');
					if (p.Length != 3) continue;
					string k = Dec(p[1]), v = Dec(p[2]);
					keys[k] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
				}
			return keys;
		}
		static string Enc(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
		static string Dec(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }
		static void Set(string key, object value) { lock (gate) { Keys()[key] = value; Save(); } }
		static T Get<T>(string key, T def) { lock (gate) { object v; return Keys().TryGetValue(key, out v) && v is T ? (T)v : def; } }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { lock (gate) return Keys().ContainsKey(key); }
		public static void DeleteKey(string key) { lock (gate) { Keys().Remove(key); Save(); } }
		public static void DeleteAll() { lock (gate) { Keys().Clear(); Save(); } }
		public static void Save()
		{
			lock (gate)
			{
				var d = Keys();
				if (loadedFrom == null) return;
				File.WriteAllLines(loadedFrom, d.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + " " + Enc(p.Key) + " " +
					Enc(p.Value is float ? ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString())).ToArray());
			}
		}
	}

	// Real HTTP with System.Net, on a worker thread; a coroutine that yields it resumes once isDone.
	// Only this machine is reached: a request to any other host fails as an unreachable one would.
	public class WWW
	{
		volatile bool done;
		byte[] body = new byte[0];
		readonly string url;
		public string error { get; private set; }
		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			ThreadPool.QueueUserWorkItem(_ => Run(postData));
		}
		void Run(byte[] postData)
		{
			try
			{
				if (!new Uri(url).IsLoopback) throw new WebException("Cannot resolve destination host (the stand-in reaches this machine only)");
				var req = (HttpWebRequest)WebRequest.Create(url);
				req.Proxy = null;
				if (postData != null)
				{
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
				}
				using (var resp = (HttpWebResponse)req.GetResponse()) Read(resp);
			}
			catch (WebException e)
			{
				var resp = e.Response as HttpWebResponse;
				if (resp != null) { Read(resp); error = (int)resp.StatusCode + " " + resp.StatusDescription; }
				else error = e.Message;
			}
			catch (Exception e) { error = e.Message; }
			done = true;
		}
		void Read(HttpWebResponse resp) { using (var ms = new MemoryStream()) { resp.GetResponseStream().CopyTo(ms); body = ms.ToArray(); } }
		public bool isDone { get { return done; } }
		public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }
	}

	public class WWWForm
	{
		readonly StringBuilder sb = new StringBuilder();
		public void AddField(string fieldName, string value)
		{
			if (sb.Length > 0) sb.Append('&');
			sb.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
		internal byte[] data { get { return Encoding.UTF8.GetBytes(sb.ToString()); } }
	}

	// No sound device: sources only record the name of the clip they were asked to play.
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		internal static readonly List<string> played = new List<string>();
		public AudioClip clip;
		/// <summary>
		/// Nothing reads this: a source with a clip does not start playing on Awake here, as
		/// Unity's would.
		/// </summary>
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { if (enabled && clip != null) { lock (played) played.Add(clip.name); isPlaying = true; } }
		/// <summary>
		/// volumeScale is ignored; in Unity it scales the loudness of the one-shot.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { if (enabled && c != null) lock (played) played.Add(c.name); }
		public void Stop() { isPlaying = false; }
	}
	public class AudioListener : Behaviour { }

	public class Texture : Object { }
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Color color = Color.white;
		public int renderQueue = 2000;
		/// <summary>
		/// Stored apart from the color field, so SetColor("_Color", c) leaves color unchanged,
		/// whereas Unity's color reads and writes _Color.
		/// </summary>
		public void SetColor(string name, Color c) { props[name] = c; }
		public void SetTextureOffset(string name, Vector2 v) { props[name + "_offset"] = v; }
		public void SetTextureScale(string name, Vector2 v) { props[name + "_scale"] = v; }
	}
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material sharedMaterial { get { return mat ?? (mat = new Material()); } }
		/// <summary>
		/// The same object as sharedMaterial; Unity's material instead gives this renderer its own
		/// copy on first access.
		/// </summary>
		public Material material { get { return sharedMaterial; } }
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
		public float orthographicSize = 5f, fieldOfView = 60f;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float w = Screen.width * rect.width, h = Screen.height * rect.height;
			float halfH = orthographic ? orthographicSize : Math.Max(l.z, 1e-6f) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), halfW = halfH * w / h;
			return new Vector3(rect.x * Screen.width + (l.x / halfW + 1) * w / 2, rect.y * Screen.height + (l.y / halfH + 1) * h / 2, l.z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public void Sleep() { velocity = Vector3.zero; }
		/// <summary>
		/// Does nothing, and velocity is never applied to the transform, because no physics runs
		/// here, unlike with Unity's Rigidbody.
		/// </summary>
		public void WakeUp() { }
	}
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class Collision { public Collider collider; }
	public class ParticleEmitter : Component { public bool emit = true; }

	public class AnimationCurve
	{
		internal float[] points;
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) { return new AnimationCurve { points = new[] { timeStart, valueStart, timeEnd, valueEnd } }; }
	}
	public class AnimationClip : Object
	{
		internal readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { curves[relativePath + "|" + type.Name + "|" + propertyName] = curve; }
	}
	// Records which clip plays; nothing is sampled.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		internal string playing;
		public void AddClip(AnimationClip c, string name) { clips[name] = c; }
		public bool Play() { playing = ""; return true; }
		public bool Play(string name) { playing = name; return true; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public static class GUI
	{
		/// <summary>
		/// Draws nothing; Unity draws the label during OnGUI, which this stub's loop never calls.
		/// </summary>
		public static void Label(Rect position, string text) { }
	}

	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	// The Android bridge: every call goes to EngineHost.AndroidHandler(class or object name, method or field, args).
	public class AndroidJavaObject
	{
		readonly string javaName;
		public AndroidJavaObject(string className) { javaName = className; }
		T Send<T>(string method, object[] args)
		{
			var h = EngineHost.AndroidHandler;
			object r = h != null ? h(javaName, method, args) : null;
			if (typeof(T) == typeof(AndroidJavaObject) && !(r is T)) return (T)(object)new AndroidJavaObject(r != null ? r.ToString() : method);
			if (r == null || r is T) return (T)r;
			return (T)Convert.ChangeType(r, typeof(T));
		}
		public void Call(string method, params object[] args) { Send<object>(method, args); }
		public T GetStatic<T>(string field) { return Send<T>(field, new object[0]); }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

// A script names this namespace in a using directive only.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}
