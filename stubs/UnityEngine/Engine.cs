// Stand-in for the Unity engine: the frame loop, life cycle, messages, coroutines, Instantiate and the host hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> SceneLoader;
		public static List<string> Logs = new List<string>();
		public static List<Exception> Exceptions = new List<Exception>();
		public static bool Echo;
		public static bool QuitCalled;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		internal static readonly List<Action> frameEnd = new List<Action>();
		internal class Pending { public MonoBehaviour owner; public string method; public double at; public float repeat; }

		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.tf.par == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); frameEnd.Clear();
			Resources.registered.Clear(); Input.Clear(); Logs.Clear(); Exceptions.Clear(); QuitCalled = false;
			Time.Reset(); Application.loadedLevelName = ""; Application.loadedLevel = 0; Application.openedURL = null; AudioListener.pause = false;
			PlayerPrefs.Reload();
		}

		public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / 0.02f - 1e-4));
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			int n = (int)Math.Ceiling(maxSeconds / 0.02f - 1e-4);
			for (int i = 0; i < n && !done(); i++) Step();
			return done();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			var list = behaviours.ToArray();
			foreach (var b in list)
				if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; CallLife(b, "Start"); }
			// FixedUpdate runs exactly once per frame here, just before Update, so its rate
			// follows the frame step. Unity runs FixedUpdate on its own fixed timestep, which can
			// be zero or several times per rendered frame.
			foreach (var name in new[] { "FixedUpdate", "Update" })
				foreach (var b in list) if (b.started && b.isActiveAndEnabled && !b.destroyed) CallLife(b, name);
			foreach (var p in invokes.ToArray())
			{
				if (p.at > Time.timeD + 1e-6 || !invokes.Contains(p)) continue;
				if (p.repeat > 0) p.at += p.repeat; else invokes.Remove(p);
				if (p.owner.destroyed) { invokes.Remove(p); continue; }
				if (p.owner.gameObject != null && !p.owner.gameObject.activeInHierarchy) continue;
				Call(p.owner, p.method, null, false, out bool found);
				if (!found) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
			}
			foreach (var c in routines.ToArray()) if (!c.done && Ready(c)) Resume(c);
			routines.RemoveAll(c => c.done);
			foreach (var b in list) if (b.started && b.isActiveAndEnabled && !b.destroyed) CallLife(b, "LateUpdate");
			foreach (var a in frameEnd.ToArray()) { frameEnd.Remove(a); a(); }
			foreach (var d in doomed.ToArray()) if (d.at <= Time.timeD + 1e-6) { doomed.Remove(d); DestroyNow(d.obj); }
		}

		// ---- life cycle ----
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
			{
				var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).OrderBy(x => x.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).ToArray();
				m = found.FirstOrDefault();
			}
			return methods[key] = m;
		}

		internal static object Call(Component c, string name, object arg, bool hasArg, out bool found)
		{
			var m = FindMethod(c.GetType(), name, hasArg);
			found = m != null;
			if (m == null) return null;
			object r = null;
			try
			{
				var ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1) args = new[] { hasArg && arg != null ? arg : ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
				r = m.Invoke(c, args);
			}
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (Exception e) { Report(e); }
			if (r is IEnumerator ie && c is MonoBehaviour mb) StartRoutine(mb, ie, null);
			return r;
		}
		internal static void CallLife(Component c, string name) => Call(c, name, null, false, out _);
		internal static void Report(Exception e) { Exceptions.Add(e); Debug.LogException(e); }

		internal static void Activate(Component c)
		{
			if (c is ParticleSystem ps && ps.playOnAwake && !c.destroyed) ps.Play(false);//粒子随物体激活开始播放
			if (!(c is Behaviour b) || c.destroyed) return;
			if (!b.awoken) { b.awoken = true; CallLife(b, "Awake"); }
			if (b.isEnabled && !b.destroyed && b.go.activeInHierarchy) CallLife(b, "OnEnable");
		}

		internal static void ChangeActivation(GameObject root, Action change)
		{
			if (root == null) { change(); return; }
			var tree = root.GetComponentsInChildren<Transform>(true).Select(t => (t.gameObject, was: t.gameObject.activeInHierarchy)).ToList();
			change();
			foreach (var (g, was) in tree)
			{
				if (g.destroyed || g.activeInHierarchy == was) continue;
				foreach (var c in g.components.ToArray())
				{
					if (was) { if (c is Behaviour b && b.isEnabled && b.awoken) CallLife(b, "OnDisable"); }
					else if (g.activeInHierarchy) Activate(c);
				}
				if (was) routines.RemoveAll(r => r.owner.go == g && (r.done = true));
			}
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj is GameObject || obj is Component) doomed.Add((obj, Time.timeD + t));
			else obj.destroyed = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				var tree = g.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
				foreach (var x in tree)
				{
					bool on = x.activeInHierarchy;
					foreach (var c in x.components.ToArray()) if (on && c is Behaviour b && b.isEnabled && b.awoken) CallLife(b, "OnDisable");
				}
				foreach (var x in tree)
				{
					foreach (var c in x.components.ToArray()) Remove(c);
					x.destroyed = true; objects.Remove(x);
				}
				g.tf.par?.children.Remove(g.tf);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.isEnabled && b.awoken && c.go != null && c.go.activeInHierarchy) CallLife(b, "OnDisable");
				Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Remove(Component c)
		{
			if (c is Behaviour b && b.awoken && !(c is Transform)) CallLife(b, "OnDestroy");
			c.destroyed = true; c.go?.components.Remove(c);
			if (c is MonoBehaviour mb) { behaviours.Remove(mb); invokes.RemoveAll(p => p.owner == mb); routines.RemoveAll(r => r.owner == mb && (r.done = true)); }
		}

		internal static void LoadScene(string name, int index)
		{
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.tf.par == null && !g.keep) DestroyNow(g);
			Application.loadedLevelName = name; Application.loadedLevel = index; Time.levelStart = Time.timeD;
			SceneLoader?.Invoke(name);
		}

		// an object registered as a prefab leaves the scene: no updates, not found by Find
		internal static void Detach(GameObject g)
		{
			foreach (var t in g.GetComponentsInChildren<Transform>(true))
			{
				objects.Remove(t.gameObject);
				foreach (var c in t.gameObject.components.OfType<MonoBehaviour>()) { behaviours.Remove(c); invokes.RemoveAll(p => p.owner == c); routines.RemoveAll(r => r.owner == c && (r.done = true)); }
			}
		}

		// ---- messages ----
		internal static void Message(GameObject go, string name, object value, bool hasArg, SendMessageOptions options, int direction)
		{
			var targets = new List<GameObject>();
			if (direction > 0) targets.AddRange(go.GetComponentsInChildren<Transform>(false).Select(t => t.gameObject));
			else if (direction < 0) for (var t = go.tf; t != null; t = t.par) targets.Add(t.gameObject);
			else targets.Add(go);
			bool any = false;
			foreach (var g in targets)
			{
				if (!g.activeInHierarchy) continue;
				foreach (var c in g.components.ToArray())
				{
					if (c.destroyed || !(c is MonoBehaviour)) continue;
					Call(c, name, value, hasArg, out bool f);
					any |= f;
				}
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			var c = new Coroutine { owner = owner, method = method, root = routine };
			c.stack.Push(routine);
			if (owner.go != null && !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true; return c;
			}
			routines.Add(c);
			Resume(c);
			return c;
		}

		internal static void StopRoutines(Predicate<Coroutine> match)
		{
			foreach (var c in routines) if (match(c)) c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.timeD + 1e-6 >= c.until;
				case AsyncOperation a: return a.isDone;
				case WWW w: return w.isDone;
				case Coroutine n: return n.done;
				// Any other yielded value waits one frame and resumes after the next Update. This
				// includes null, WaitForEndOfFrame and WaitForFixedUpdate. In Unity,
				// WaitForEndOfFrame resumes at the end of the same frame, and WaitForFixedUpdate
				// resumes after the next FixedUpdate.
				default: return Time.frameCount > c.frame;
			}
		}

		static void Resume(Coroutine c)
		{
			try
			{
				while (!c.done)
				{
					var top = c.stack.Peek();
					if (!top.MoveNext())
					{
						c.stack.Pop();
						if (c.stack.Count == 0) c.done = true;
						continue;
					}
					var cur = top.Current;
					if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
					c.wait = cur; c.frame = Time.frameCount;
					if (cur is WaitForSeconds ws) c.until = Time.timeD + ws.seconds;
					return;
				}
			}
			catch (Exception e) { c.done = true; Report(e); }
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) return original.ShallowCopy();
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(srcGo, null, map);
			var t = copy.tf;
			t.localPosition = pos ?? srcGo.tf.position; t.localRotation = rot ?? srcGo.tf.rotation;
			copy.name = srcGo.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList()) Repoint(c, map);
			objects.AddRange(map.Values.OfType<GameObject>());
			foreach (var g in copy.GetComponentsInChildren<Transform>(true).Select(x => x.gameObject).ToList())
				if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) Activate(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, self = src.self };
			map[src] = g;
			foreach (var c in src.components)
			{
				if (c.destroyed) continue;
				Component k;
				if (c is Transform st)
				{
					var t = new Transform { localPosition = st.localPosition, localRotation = st.localRotation, localScale = st.localScale };
					t.par = parent; parent?.children.Add(t); g.tf = t; k = t;
				}
				else
				{
					k = (Component)c.ShallowCopy();
					if (k is Behaviour b) { b.awoken = false; b.started = false; }
					k.Copied();
					if (k is MonoBehaviour mb) behaviours.Add(mb);
				}
				k.go = g; g.components.Add(k); map[c] = k;
			}
			foreach (var ch in src.tf.children.ToArray()) if (!ch.destroyed) CopyTree(ch.gameObject, g.tf, map);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		/// <summary>
		/// This walk reaches every declared instance field, including private ones. It gives each
		/// clone fresh List and Dictionary instances with references remapped into the copied tree.
		/// Unity's Instantiate carries over only serialized fields and does not serialize
		/// Dictionary at all, so such fields are not copied there.
		/// </summary>
		static void Repoint(Component c, Dictionary<Object, Object> map)
		{
			if (!fieldCache.TryGetValue(c.GetType(), out var fields))
			{
				var l = new List<FieldInfo>();
				for (var t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
					l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fieldCache[c.GetType()] = fields = l.ToArray();
			}
			foreach (var f in fields)
			{
				var v = f.GetValue(c);
				if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
				else if (v is Array a && a.Rank == 1)
				{
					var na = (Array)a.Clone();
					for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out var n)) na.SetValue(n, i);
					f.SetValue(c, na);
				}
				else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
				{
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
					f.SetValue(c, nl);
				}
				else if (v is IDictionary dict && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
				{
					var nd = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in dict) nd[e.Key] = e.Value is Object eo && map.TryGetValue(eo, out var n) ? n : e.Value;
					f.SetValue(c, nd);
				}
			}
		}

		// ---- types ----
		internal static bool TypeNamed(Type t, string name) { for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true; return false; }
		internal static Type FindType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
				.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
	}
}
