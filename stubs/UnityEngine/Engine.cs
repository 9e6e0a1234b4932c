// Stand-in for the Unity engine's player loop: scenes, the frame loop with a fixed step, the component life
// cycle (with the application's focus at a script's start and its quit), Invoke timers, coroutines, Destroy,
// Instantiate and 2D collisions. The host drives it (host hooks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a deterministic frame loop for scripts in place of Unity's player. Each Step advances
	/// game time by a fixed step, starts new scripts, sends Update, runs Invoke timers and
	/// coroutines, sends LateUpdate and steps 2D physics. It then performs due Destroy calls and
	/// any level load requested through Application.LoadLevel. Changes made while a scene or a
	/// clone is being built are queued in pending and applied together by EndDefer, so Awake and
	/// OnEnable run only once the whole tree exists.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long, so Time.deltaTime never varies, unlike Unity's
		/// measured frame time.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		const double Eps = 1e-6;

		public static string CurrentScene { get; private set; }
		// Exceptions thrown by scripts' messages, Invoke targets and coroutines (printed and skipped, as Unity does).
		public static readonly List<Exception> Errors = new List<Exception>();
		public static IReadOnlyList<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToList(); } }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int frame, deferDepth, assetDepth;
		internal static double time;
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Component> scripts = new List<Component>();
		static readonly List<GameObject> pending = new List<GameObject>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		class Timer { public Component target; public string method; public double due, repeat; public Action action; public bool dead; }

		// ---- scenes ----
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Loads a scene at once: its objects go (DontDestroyOnLoad ones stay), then its builder runs.
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("unknown scene: " + name);
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.p == null && !g.keep) DestroyNow(g);
			CurrentScene = name;
			deferDepth++;
			try { build(); }
			finally { EndDefer(); }
		}

		// Destroys every object (kept ones too) and clears time, input, timers and loaded assets.
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear(); scripts.Clear(); pending.Clear(); timers.Clear(); coroutines.Clear(); destroys.Clear();
			Physics2D.touching.Clear();
			pendingLevel = null; CurrentScene = null; frame = 0; time = 0; deferDepth = 0; assetDepth = 0;
			Input.Reset(); Random.InitState(Random.DefaultSeed); Resources.ClearCache(); PlayerPrefs.Forget();
			AudioController.Reset(); Errors.Clear();
		}

		// The program quits: the scripts on active objects hear OnApplicationQuit.
		public static void Quit()
		{
			foreach (Component c in scripts.ToArray())
				if (!c.destroyed && c.go.activeInHierarchy) Call(c, "OnApplicationQuit");
		}

		// ---- frame loop ----
		public static void Run(float seconds)
		{
			// Run(1) gives 30 frames; the small margin stops a quotient that float error puts a
			// hair above a whole number from adding an extra frame.
			int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < n; i++) Step();
		}

		public static void Step()
		{
			// What the host's commands destroyed between frames goes first, as at the end of the frame before.
			DestroyDue();
			frame++;
			time = frame * (double)FrameTime;
			foreach (Component c in scripts.ToArray())
				if (!c.destroyed && c.onEnabled && !c.started)
				{
					c.started = true;
					// The program has focus from its start: a script hears it as it starts.
					if (!Call(c, "OnApplicationFocus", new object[] { true })) Call(c, "OnApplicationFocus");
					Call(c, "Start");
				}
			Message("Update");
			RunTimers();
			RunCoroutines();
			Message("LateUpdate");
			// Falling and collisions come once a frame after LateUpdate, whereas Unity steps
			// physics in its fixed update before Update.
			Physics2D.Collisions();
			DestroyDue();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				if (scenes.ContainsKey(level)) LoadScene(level);
				else Debug.LogError("Level '" + level + "' couldn't be loaded (no such scene)");
			}
			Input.EndFrame();
			scripts.RemoveAll(c => c.destroyed);
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (d.Value <= time + Eps) { destroys.Remove(d); DestroyNow(d.Key); }
		}

		static void Message(string name)
		{
			foreach (Component c in scripts.ToArray())
				if (!c.destroyed && c.started && c.onEnabled) Call(c, name);
		}

		// ---- messages by name (private ones too, searched up the base classes) ----
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && mi.GetParameters().Length == argc) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		// Calls the message if the component's class has it; a script's exception is reported and skipped.
		internal static bool Call(Component c, string name, object[] args = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine("error: " + e);
		}

		// ---- life cycle ----
		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			List<GameObject> list = new List<GameObject>();
			AddTree(g, list);
			return list;
		}
		static void AddTree(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform c in g.transform.children) AddTree(c.go, list);
		}

		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.components.Add(c);
			if (g.asset) return;
			if (c is MonoBehaviour) scripts.Add(c);
			Changed(c);
		}

		// Something changed that may start or stop components (activation, enabling, parenting, adding).
		internal static void Changed(GameObject g)
		{
			if (g.asset || g.destroyed) return;
			if (deferDepth > 0) pending.Add(g);
			else foreach (GameObject o in Tree(g)) Sync(o);
		}
		internal static void Changed(Component c)
		{
			if (c.go.asset) return;
			if (deferDepth > 0) pending.Add(c.go);
			else Sync(c);
		}

		static void EndDefer()
		{
			if (--deferDepth > 0) return;
			while (pending.Count > 0)
			{
				GameObject[] list = pending.Distinct().ToArray();
				pending.Clear();
				foreach (GameObject g in list) Changed(g);
			}
		}

		static void Sync(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) Sync(c);
		}

		// Awake on first activation, OnEnable/OnDisable when the component's "on" state changes.
		static void Sync(Component c)
		{
			if (c.destroyed || c.go.destroyed) return;
			if (c.go.activeInHierarchy && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
			bool on = !c.destroyed && c.go.activeInHierarchy && c.IsOn;
			if (on && !c.onEnabled) { c.onEnabled = true; Call(c, "OnEnable"); }
			else if (!on && c.onEnabled)
			{
				c.onEnabled = false;
				Call(c, "OnDisable");
				if (!c.go.activeInHierarchy && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, co => true);
			}
		}

		// ---- Destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroys.Add(new KeyValuePair<Object, double>(obj, time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			Component comp = obj as Component;
			// Destroying a Transform destroys its whole GameObject here, while Unity refuses and
			// logs an error asking for the GameObject to be destroyed instead.
			if (comp is Transform) obj = comp.go;
			else if (comp != null)
			{
				if (comp.onEnabled) { comp.onEnabled = false; Call(comp, "OnDisable"); }
				if (comp.awoken) Call(comp, "OnDestroy");
				comp.destroyed = true;
				comp.go.components.Remove(comp);
				return;
			}
			GameObject g = (GameObject)obj;
			List<GameObject> tree = Tree(g).ToList();
			foreach (GameObject o in tree)
				foreach (Component c in o.components.ToArray())
					if (c.onEnabled) { c.onEnabled = false; Call(c, "OnDisable"); }
			foreach (GameObject o in tree)
				foreach (Component c in o.components.ToArray())
					if (c.awoken) Call(c, "OnDestroy");
			if (g.transform.p != null) g.transform.p.children.Remove(g.transform);
			g.transform.p = null;
			foreach (GameObject o in tree)
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
		}

		// ---- Instantiate: copies the tree and the components' fields; references inside the tree point at the copies ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) throw new ArgumentException("Instantiate: the original is null or not a GameObject/Component");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			deferDepth++;
			try
			{
				GameObject root = CloneTree(src, null, map);
				root.m_name = src.name + "(Clone)";
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
				foreach (KeyValuePair<object, object> kv in map.ToArray())
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			}
			finally { EndDefer(); }
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.name);
			g.active = s.active;
			map[s] = g;
			map[s.transform] = g.transform;
			Transform st = s.transform, t = g.transform;
			t.localPosition = st.localPosition; t.localScale = st.localScale; t.rotation = st.rotation;
			if (parent != null) { t.p = parent; parent.children.Add(t); }
			foreach (Component c in s.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = n;
				Attach(g, n);
			}
			foreach (Transform child in st.children.ToArray()) if (!child.destroyed) CloneTree(child.go, t, map);
			return g;
		}

		static void CopyFields(Component s, Component d, Dictionary<object, object> map)
		{
			// Copies every instance field, private, non-serialized and dictionary fields too,
			// whereas Unity's Instantiate copies only serialized fields and leaves the others at
			// their defaults.
			for (Type t = s.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(d, Map(f.GetValue(s), map));
			if (s is Behaviour) ((Behaviour)d).m_enabled = ((Behaviour)s).m_enabled;
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (v is Array)
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(Map(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) l.Add(Map(o, map));
				return l;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)v) dict[Map(e.Key, map)] = Map(e.Value, map);
				return dict;
			}
			return v;
		}

		// ---- asset mode: objects made by prefab builders stay out of the scene ----
		internal static T AsAsset<T>(Func<T> build)
		{
			assetDepth++;
			try { return build(); }
			finally { assetDepth--; }
		}

		// ---- Invoke timers ----
		internal static void Invoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			if (FindMethod(target.GetType(), method, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			timers.Add(new Timer { target = target, method = method, due = time + Math.Max(0f, delay), repeat = repeat, action = () => Call(target, method) });
		}

		// Calls action after delay seconds while target lives (used for animation events).
		internal static void Schedule(Component target, float delay, Action action)
		{
			timers.Add(new Timer { target = target, due = time + delay, repeat = -1, action = action });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			foreach (Timer t in timers)
				if (t.target == target && t.method != null && (method == null || t.method == method)) t.dead = true;
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return timers.Any(t => !t.dead && t.target == target && t.method != null && (method == null || t.method == method));
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.OrderBy(x => x.due).ToArray())
			{
				for (int n = 0; !t.dead && t.due <= time + Eps && n < 1000; n++)
				{
					if (t.target == null) { t.dead = true; break; }
					if (t.repeat < 0) t.dead = true;
					else t.due += t.repeat > 0 ? t.repeat : FrameTime;
					t.action();
				}
			}
			timers.RemoveAll(t => t.dead);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines) if (co.owner == owner && which(co)) co.done = true;
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		static void Advance(Coroutine co)
		{
			while (true)
			{
				if (co.stack.Count == 0)
				{
					co.done = true;
					foreach (Coroutine w in coroutines.ToArray()) if (w.waitFor == co && !w.done) Advance(w);
					return;
				}
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				co.waitFor = y as Coroutine;
				co.resumeFrame = frame + 1;
				co.resumeAt = y is WaitForSeconds ? time + ((WaitForSeconds)y).seconds : 0;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner == null) { co.done = true; continue; }
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (frame < co.resumeFrame || time + Eps < co.resumeAt) continue;
				Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
		}
	}
}
