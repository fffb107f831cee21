// Stand-in for the Unity engine: the player loop, messages, coroutines, invokes, scenes, Time, Application, Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>();
		public static Func<string, string, object[], object> AndroidHandler;
		public static string PlayerPrefsPath;
		public static string DeviceId = "";
		public static int ScreenWidth = 1280, ScreenHeight = 720;
		public static string ResourcesDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
		public static Action<string> Log = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; }
		public static void RegisterPrefab(string name, params Type[] scripts) { prefabs[name] = scripts; Resources.cache.Clear(); }
		public static void PressKey(KeyCode key) { lock (Input.typed) Input.typed.Add(key); }
		public static List<GameObject> Roots() { return Engine.objects.Where(g => !g.destroyed && g.tf.parentTf == null).ToList(); }
		public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }

		// Destroys everything and clears scene, prefab, time, key and quit state; registrations stay unless asked.
		public static void Reset(bool registrations = false)
		{
			foreach (GameObject g in Roots()) Engine.DestroyNow(g);
			Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.routines.Clear(); Engine.invokes.Clear(); Engine.destroys.Clear();
			Engine.pendingAwake.Clear(); Engine.defer = 0; Engine.pendingScene = null; Engine.pendingOp = null; Engine.quitPending = false;
			Resources.cache.Clear(); lock (Input.typed) Input.typed.Clear(); Input.down.Clear();
			Time.time = Time.deltaTime = 0; Time.frameCount = 0;
			Application.loadedLevelName = ""; QuitRequested = false; PlayerPrefs.loadedFrom = "\0";
			if (registrations) { scenes.Clear(); prefabs.Clear(); }
		}
	}

	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string name; public float due, repeat; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static int defer;
		internal static string pendingScene;
		internal static AsyncOperation pendingOp;
		internal static bool quitPending;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Each frame runs Start, Update, coroutines, invokes, LateUpdate and delayed destroys
		/// only; unlike Unity, no FixedUpdate, physics step, OnGUI or rendering happens here.
		/// </summary>
		internal static void Frame(float dt)
		{
			Time.frameCount++; Time.deltaTime = dt; Time.time += dt;
			Input.NextFrame();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					var r = Call(mb, "Start") as IEnumerator;
					if (r != null) StartRoutine(mb, r, "Start");
				}
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
			StepRoutines();
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner == null) { invokes.Remove(i); continue; }
				if (Time.time < i.due || !invokes.Contains(i)) continue;
				if (i.repeat < 0) invokes.Remove(i); else i.due += Math.Max(i.repeat, 1e-4f);
				Call(i.owner, i.name);
			}
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
			for (var due = destroys.Where(d => d.Value <= Time.time).ToList(); due.Count > 0; due = destroys.Where(d => d.Value <= Time.time).ToList())
				foreach (var d in due) { destroys.Remove(d); DestroyNow(d.Key); }
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(g => g.destroyed);
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
			if (quitPending)
			{
				quitPending = false;
				foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && mb.awoken) Call(mb, "OnApplicationQuit");
			}
		}

		static void LoadScene(string name)
		{
			// Again while teardown (OnDisable/OnDestroy looking things up) leaves new roots behind.
			for (int i = 0; i < 5; i++)
				foreach (GameObject g in objects.Where(g => !g.destroyed && g.tf.parentTf == null && !g.kept).ToArray()) DestroyNow(g);
			Application.loadedLevelName = name;
			Action build;
			if (EngineHost.scenes.TryGetValue(name, out build))
			{
				defer++;
				try { build(); } catch (Exception e) { Debug.LogException(e); }
				finally { EndDefer(); }
			}
			else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
			if (pendingOp != null) { pendingOp.isDone = true; pendingOp.progress = 1f; pendingOp = null; }
		}

		// Messages are called by name, private ones too, as the engine does.
		internal static MethodInfo Method(Type t, string name, int args)
		{
			string key = t.FullName + ":" + name + ":" + args;
			MethodInfo m;
			lock (methods)
			{
				if (methods.TryGetValue(key, out m)) return m;
				for (Type b = t; b != null && m == null; b = b.BaseType)
					m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
				methods[key] = m;
			}
			return m;
		}
		internal static object Call(MonoBehaviour mb, string name) { return Invoke(mb, Method(mb.GetType(), name, 0), null); }
		internal static object Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name, 1);
			return m != null ? Invoke(mb, m, new[] { arg }) : Invoke(mb, Method(mb.GetType(), name, 0), null);
		}
		static object Invoke(object target, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		internal static bool Send(GameObject g, string name, object value)
		{
			if (g == null || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (MonoBehaviour mb in g.comps.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m1 = Method(mb.GetType(), name, 1), m0 = Method(mb.GetType(), name, 0);
				if (m1 != null && (value != null || m0 == null)) { any = true; Invoke(mb, m1, new[] { value }); }
				else if (m0 != null) { any = true; Invoke(mb, m0, null); }
			}
			return any;
		}

		internal static bool Matches(Transform t, string[] parts, bool rooted)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parentTf)
				if (t == null || t.go.name != parts[i]) return false;
			return !rooted || t == null;
		}

		// Awake and OnEnable; while a scene is built or a prefab cloned they wait until the whole tree stands.
		internal static void Added(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || c.go.asset) return;
			behaviours.Add(mb);
			if (c.go.activeInHierarchy) { if (defer > 0) pendingAwake.Add(mb); else Wake(mb); }
		}
		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabledFlag && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
		}
		internal static void EndDefer()
		{
			if (--defer > 0) return;
			while (pendingAwake.Count > 0)
			{
				var list = pendingAwake.ToArray(); pendingAwake.Clear();
				foreach (MonoBehaviour mb in list) if (!mb.destroyed && mb.go.activeInHierarchy) Wake(mb);
			}
		}
		internal static void ActiveChanged(GameObject g, bool on)
		{
			foreach (MonoBehaviour mb in g.comps.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.destroyed) continue;
				if (on)
				{
					if (!mb.awoken) { if (defer > 0) pendingAwake.Add(mb); else Wake(mb); }
					else if (mb.enabledFlag) Call(mb, "OnEnable");
				}
				else
				{
					if (mb.awoken && mb.enabledFlag) Call(mb, "OnDisable");
					StopRoutines(mb, c => true);
				}
			}
			foreach (Transform k in g.tf.kids.ToArray()) if (k.go.activeSelfFlag) ActiveChanged(k.go, on);
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			var g = o as GameObject;
			if (g != null)
			{
				if (g.activeInHierarchy && !g.asset) ActiveChanged(g, false);
				var tree = new List<GameObject>(); Subtree(g, tree);
				foreach (GameObject x in tree)
					foreach (MonoBehaviour mb in x.comps.OfType<MonoBehaviour>().ToArray()) if (mb.awoken) Call(mb, "OnDestroy");
				if (g.tf.parentTf != null) g.tf.parentTf.kids.Remove(g.tf);
				foreach (GameObject x in tree)
				{
					x.destroyed = true;
					foreach (Component c in x.comps) { c.destroyed = true; invokes.RemoveAll(i => ReferenceEquals(i.owner, c)); }
					routines.RemoveAll(r => ReferenceEquals(r.owner.go, x));
				}
				return;
			}
			if (o is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			var comp = o as Component;
			if (comp != null)
			{
				var mb = o as MonoBehaviour;
				if (mb != null && mb.awoken)
				{
					if (mb.enabledFlag && mb.go.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				comp.go.comps.Remove(comp);
				invokes.RemoveAll(i => ReferenceEquals(i.owner, comp)); routines.RemoveAll(r => ReferenceEquals(r.owner, comp));
			}
			o.destroyed = true;
		}
		static void Subtree(GameObject g, List<GameObject> r) { r.Add(g); foreach (Transform k in g.tf.kids) Subtree(k.go, r); }

		// Instantiate: clones the tree and the components' fields (references into the tree point into the copy).
		internal static Object Clone(Object o, Vector3? pos, Quaternion? rot)
		{
			if (o == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = o as GameObject ?? (o is Component ? ((Component)o).go : null);
			if (src == null) { Object c = o.Copy(); c.name = o.name + "(Clone)"; return c; }
			var map = new Dictionary<Object, Object>();
			defer++;
			try
			{
				GameObject copy = CopyTree(src, map);
				copy.name = src.name + "(Clone)";
				if (pos.HasValue) { copy.tf.position = pos.Value; copy.tf.rotation = rot.Value; }
				foreach (var p in map) if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			}
			finally { EndDefer(); }
			return map[o];
		}
		static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name, false) { activeSelfFlag = s.activeSelfFlag, tag = s.tag, layer = s.layer, placeholder = s.placeholder };
			map[s] = g; map[s.tf] = g.tf;
			g.tf.localPosition = s.tf.localPosition; g.tf.localRotation = s.tf.localRotation; g.tf.localScale = s.tf.localScale;
			foreach (Component c in s.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.comps.Add(n); map[c] = n;
				if (c is Behaviour) ((Behaviour)n).enabledFlag = ((Behaviour)c).enabledFlag;
				Added(n);
			}
			foreach (Transform k in s.tf.kids)
			{
				GameObject kc = CopyTree(k.go, map);
				kc.tf.parentTf = g.tf; g.tf.kids.Add(kc.tf);
			}
			return g;
		}
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(src);
					if (v is Object) { Object m; if (map.TryGetValue((Object)v, out m)) v = m; }
					else if (v is Array) { var a = (Array)((Array)v).Clone(); for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i); v = a; }
					else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						var l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v) l.Add(Remap(e, map));
						v = l;
					}
					else if (v != null && !(v is string) && !f.FieldType.IsValueType && !v.GetType().IsSerializable) continue;
					f.SetValue(dst, v);
				}
		}
		static object Remap(object v, Dictionary<Object, Object> map) { Object m; return v is Object && map.TryGetValue((Object)v, out m) ? m : v; }

		// Coroutines: yield null, WaitForSeconds, nested enumerators and Coroutine objects, WWW, AsyncOperation.
		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (mb.go == null || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, name = name };
			c.stack.Push(e);
			routines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopRoutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in routines.ToArray()) if (ReferenceEquals(c.owner, mb) && which(c)) { c.done = true; routines.Remove(c); }
		}
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); more = false; c.stack.Clear(); }
				if (!more)
				{
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; routines.Remove(c); }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y; c.frame = Time.frameCount;
				if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
		static void StepRoutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || c.owner == null || c.frame >= Time.frameCount) continue;
				object y = c.wait;
				bool ready;
				if (y is WaitForSeconds) ready = Time.time >= c.until;
				else if (y is Coroutine) ready = ((Coroutine)y).done;
				else if (y is WWW) ready = ((WWW)y).isDone;
				else if (y is AsyncOperation) ready = ((AsyncOperation)y).isDone;
				else ready = true;
				if (ready) Step(c);
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string name;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}
	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static int frameCount;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always reports Android, whatever machine runs this stub; Unity reports the platform the
		/// player is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Stored but read by nothing here: frames come only when the host calls EngineHost.Frame
		/// with its own delta time, whereas Unity paces its frames to this rate.
		/// </summary>
		public static int targetFrameRate { get; set; }
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		/// <summary>
		/// The scene loads in one step at the end of the current frame, and then the operation
		/// reports done with progress 1; in Unity an asynchronous load can span several frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { Engine.pendingScene = name; return Engine.pendingOp = new AsyncOperation(); }
		/// <summary>
		/// Only flags the quit: OnApplicationQuit runs at the end of the current frame and nothing
		/// here ends the process, unlike a Unity player, which exits.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); EngineHost.QuitRequested = true; Engine.quitPending = true; }
		public static void CancelQuit() { EngineHost.QuitRequested = false; }
		/// <summary>
		/// Only logs the URL; Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		/// <summary>
		/// Only logs the call; no page script runs as it would from the Unity web player.
		/// </summary>
		public static void ExternalCall(string functionName, params object[] args) { Debug.Log("Application.ExternalCall " + functionName + "(" + string.Join(", ", args) + ")"); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		// A file under the Resources folder is a TextAsset; otherwise a blank placeholder stands for the missing content:
		// a clip when asked for one or for a path in a sound folder, else a prefab holding the scripts registered for its name.
		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		static Object Load(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1), dir = Path.GetDirectoryName(Path.Combine(EngineHost.ResourcesDir, path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault(f => !f.EndsWith(".meta")) : null;
			// Any file found here comes back as a TextAsset, whatever its extension or the type
			// asked for; Unity imports files by kind, so an image there would be a Texture, not
			// text.
			if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = name };
			// Unlike Unity, which returns null for a path with no asset, this never returns null:
			// a missing asset becomes a cached blank clip or a placeholder prefab.
			Object o;
			if (cache.TryGetValue(path + type, out o)) return o;
			if (type == typeof(AudioClip) || type == null && (path.IndexOf("Music", StringComparison.OrdinalIgnoreCase) >= 0 || path.IndexOf("Sound", StringComparison.OrdinalIgnoreCase) >= 0))
				o = new AudioClip { name = name };
			else
			{
				var g = new GameObject(name, true) { placeholder = true };
				Type[] scripts;
				if (EngineHost.prefabs.TryGetValue(name, out scripts)) foreach (Type t in scripts) g.AddComponent(t);
				o = g;
			}
			return cache[path + type] = o;
		}
		/// <summary>
		/// Reports done at once and unloads nothing, while Unity's operation completes over later
		/// frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return new StreamReader(new MemoryStream(data), true).ReadToEnd(); } }
		public override string ToString() { return text; }
	}
}

// The namespace of the scripts' `using UnityEngine.SceneManagement`; none of them calls its types, and a namespace
// exists in an assembly only through a type.
namespace UnityEngine.SceneManagement
{
	static class Namespace { }
}
