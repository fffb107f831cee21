// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model in memory: a GameObject keeps a component list that starts
	/// with its Transform, and Transform parent links decide activeInHierarchy. Lifecycle calls,
	/// messages, destroys, clones, coroutines and invokes are handed to the Engine class. Lookups
	/// that find nothing mark the objects they create as placeholders.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int nextId;
		internal bool destroyed;
		int id = ++nextId;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }
		internal Object Copy() { var c = (Object)MemberwiseClone(); c.id = ++nextId; return c; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (o != null) Engine.destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (g != null) g.transform.root.gameObject.kept = true;
		}
		public static Object Instantiate(Object o) { return Engine.Clone(o, null, null); }
		public static Object Instantiate(Object o, Vector3 pos, Quaternion rot) { return Engine.Clone(o, pos, rot); }
		public static T Instantiate<T>(T o) where T : Object { return (T)Engine.Clone(o, null, null); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		internal static Object[] FindObjectsOfType(Type t)
		{
			var r = new List<Object>();
			foreach (GameObject g in Engine.objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
				{
					if (t.IsInstanceOfType(g)) r.Add(g);
					foreach (Component c in g.comps) if (t.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) r.Add(c);
				}
			return r.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool activeSelfFlag = true, placeholder, asset, kept;
		internal Transform tf;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool isAsset)
		{
			this.name = name; asset = isAsset;
			tf = new Transform(); tf.go = this; comps.Add(tf);
			if (!isAsset) Engine.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tf; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (tf.parentTf == null || tf.parentTf.go.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy && !asset) Engine.ActiveChanged(this, !was);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (Component c in comps) if (t.IsInstanceOfType(c)) return c;
			// Unlike Unity, which returns null when no component of the type is attached, a
			// placeholder object here adds a new component of any non-abstract Component type it
			// is asked for, and returns it.
			if (placeholder && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return AddComponent(t);
			return null;
		}
		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { var r = new List<T>(); Collect(this, r); return r.ToArray(); }
		static void Collect<T>(GameObject g, List<T> r)
		{
			if (!g.activeInHierarchy) return;
			r.AddRange(g.comps.OfType<T>());
			foreach (Transform k in g.tf.kids) Collect(k.go, r);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			if (t == typeof(Transform)) return tf;
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this; comps.Add(c);
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (!comps.Any(x => rc.type.IsInstanceOfType(x))) AddComponent(rc.type);
			Engine.Added(c);
			return c;
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions o) { SendMessage(method, null, o); }
		public void SendMessage(string method, object value, SendMessageOptions o)
		{
			if (!Engine.Send(this, method, value) && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Finds an active object by name or "a/b" path; when nothing is found, a blank placeholder stands at that path.
		public static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			var live = Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).OrderBy(g => g.placeholder).ToArray();
			GameObject found = live.FirstOrDefault(g => Engine.Matches(g.tf, parts, rooted));
			if (found != null) return found;
			GameObject first = live.FirstOrDefault(g => g.name == parts[0] && (!rooted || g.tf.parentTf == null));
			// Unity's GameObject.Find returns null when nothing matches, but this stub creates a
			// placeholder root named after the first path part and, for longer paths, placeholder
			// children below it.
			if (first == null) { first = new GameObject(parts[0]); first.placeholder = true; }
			return parts.Length == 1 ? first : first.tf.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		// Unity 4 shortcuts.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.tf : null; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions o) { go.SendMessage(method, o); }
		public void SendMessage(string method, object value, SendMessageOptions o) { go.SendMessage(method, value, o); }
		// Unity 4 shortcuts.
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public Animation animation { get { return go.animation; } }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTf;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Quaternion rotation
		{
			get { return parentTf == null ? localRotation : parentTf.rotation * localRotation; }
			set { localRotation = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
		}
		internal Vector3 lossyScale { get { return parentTf == null ? localScale : Vector3.Scale(parentTf.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return TransformPoint(Vector3.zero); }
			set { localPosition = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
		}
		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTf == null ? v : parentTf.TransformPoint(v);
		}
		Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTf != null) p = parentTf.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(Vector3 e) { localRotation = localRotation * Quaternion.Euler(e); }

		public Transform parent { get { return parentTf; } set { SetParent(value, true); } }
		internal void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentTf) return;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			if (parentTf != null) parentTf.kids.Remove(this);
			parentTf = p;
			if (p != null) p.kids.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (was != go.activeInHierarchy && !go.asset) Engine.ActiveChanged(go, !was);
		}
		public Transform root { get { Transform t = this; while (t.parentTf != null) t = t.parentTf; return t; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int i) { return kids[i]; }
		public IEnumerator GetEnumerator() { return kids.ToList().GetEnumerator(); }

		// Finds a child by name or "a/b" path (inactive ones too); when nothing is found, a blank placeholder stands at that path.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part == "") continue;
				Transform k = part == ".." ? t.parentTf : t.kids.FirstOrDefault(c => c.go.name == part);
				if (k == null)
				{
					// Unity's Transform.Find returns null for a missing child, but here a
					// placeholder child is created and parented instead, so this search never
					// gives null and the hierarchy grows along the path.
					var g = new GameObject(part, t.go.asset) { placeholder = true, layer = t.go.layer };
					k = g.tf; k.SetParent(t, false);
				}
				t = k;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				var mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && !destroyed && go != null && go.activeInHierarchy) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
		internal bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.Method(GetType(), methodName, value != null ? 1 : 0) ?? Engine.Method(GetType(), methodName, 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return r is IEnumerator ? Engine.StartRoutine(this, (IEnumerator)r, methodName) : null;
		}
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, c => c.name == methodName); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, due = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, due = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type t) { type = t; }
	}
}
