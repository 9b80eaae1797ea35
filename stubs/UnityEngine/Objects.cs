// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => id;
		internal virtual Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = false; return o; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyObject(Object obj) => Destroy(obj, 0f);
		public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
		public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
		public static Object[] FindObjectsOfType(Type type) =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => type.IsInstanceOfType(g) ? new Object[] { g } : (IEnumerable<Object>)g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c))).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keep;
		internal Transform tf;
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws when a tag is not defined, and
		/// FindGameObjectsWithTag also throws for such a tag, where this stub gives an empty array.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			tf = new Transform(); tf.go = this; components.Add(tf);
			Engine.objects.Add(this);
			foreach (var t in types) AddComponent(t);
		}
		internal GameObject(string name, bool bare) { this.name = name; }

		public Transform transform => tf;
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => !destroyed && self && (tf == null || tf.parent == null || tf.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value)
		{
			if (self == value || destroyed) return;
			Engine.ChangeActivation(this, () => self = value);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this; components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
			if (activeInHierarchy) Engine.Activate(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) => AddComponent(Engine.FindType(className));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && Engine.TypeNamed(c.GetType(), type));
		public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
		public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			void Walk(GameObject g) { if (!includeInactive && !g.activeInHierarchy) return; list.AddRange(g.GetComponents(type)); foreach (var c in g.tf.children.ToArray()) Walk(c.gameObject); }
			Walk(this); return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public bool CompareTag(string t) => tag == t;
		public void SendMessage(string methodName) => Engine.Message(this, methodName, null, false, SendMessageOptions.RequireReceiver, 0);
		public void SendMessage(string methodName, object value) => Engine.Message(this, methodName, value, true, SendMessageOptions.RequireReceiver, 0);
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.Message(this, methodName, null, false, options, 0);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.Message(this, methodName, value, true, options, 0);
		public void BroadcastMessage(string methodName) => Engine.Message(this, methodName, null, false, SendMessageOptions.RequireReceiver, 1);
		public void BroadcastMessage(string methodName, object value) => Engine.Message(this, methodName, value, true, SendMessageOptions.RequireReceiver, 1);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => Engine.Message(this, methodName, null, false, options, 1);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => Engine.Message(this, methodName, value, true, options, 1);

		public static GameObject Find(string name)
		{
			var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			foreach (var g in Engine.objects.ToArray())
			{
				if (g.destroyed || g.name != parts[^1] || !g.activeInHierarchy) continue;
				var t = g.tf; bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if (ok && name.StartsWith("/") && t.parent != null) ok = false;
				if (ok) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.tf;
		internal virtual void Copied() { }
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get => go?.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go != null && go.tag == t;

		public Component GetComponent(Type type) => go?.GetComponent(type);
		public T GetComponent<T>() => go == null ? default : go.GetComponent<T>();
		public Component GetComponent(string type) => go?.GetComponent(type);
		public Component[] GetComponents(Type type) => go?.GetComponents(type);
		public T[] GetComponents<T>() => go?.GetComponents<T>();
		public Component GetComponentInChildren(Type type) => go?.GetComponentInChildren(type);
		public T GetComponentInChildren<T>() => go == null ? default : go.GetComponentInChildren<T>();
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go?.GetComponentsInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go?.GetComponentsInChildren<T>(includeInactive);

		public AudioSource audio => go?.audio;
		public Collider collider => go?.collider;
		public Animation animation => go?.animation;
		public Renderer renderer => go?.renderer;
		public Camera camera => go?.camera;
		public ParticleSystem particleSystem => go?.particleSystem;
		public Rigidbody rigidbody => go?.rigidbody;

		public void SendMessage(string methodName) => go?.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go?.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => go?.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go?.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => go?.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => go?.BroadcastMessage(methodName, value);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => go?.BroadcastMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true, awoken, started;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				bool live = go != null && go.activeInHierarchy && awoken;
				isEnabled = value;
				if (live) Engine.CallLife(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; } = true;
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			return r == null ? null : Engine.StartRoutine(this, r, methodName);
		}
		public void StopCoroutine(string methodName) => Engine.StopRoutines(c => c.owner == this && c.method == methodName);
		public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(c => c.owner == this && c.root == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopRoutines(c => c == routine);
		public void StopAllCoroutines() => Engine.StopRoutines(c => c.owner == this);

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.timeD + time, repeat = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.timeD + time, repeat = repeatRate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(p => p.owner == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner; internal string method; internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait; internal double until; internal int frame; internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone => done;
		/// <summary>
		/// Only 0 or 1 is reported here. Unity reports progress in between, and it holds at 0.9
		/// while allowSceneActivation is false.
		/// </summary>
		public float progress => done ? 1f : 0f;
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	/// <summary>
	/// The types are ignored, so AddComponent adds nothing more here. Unity adds each required
	/// component that is missing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
}
