// Stand-in for UnityEngine.GameObject: a named object in the loaded scene with a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A scene object that holds its Transform as its first component and joins Engine.objects,
	/// unless it is built while Engine.assetDepth is above zero. Its component lookups walk the
	/// list in the order components were added and skip destroyed ones, and both SetActive and
	/// construction report the object to Engine.Changed.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;	// activeSelf
		internal bool asset;			// made by a prefab builder: not in the scene, no life cycle
		internal bool keep;				// DontDestroyOnLoad
		readonly Transform mTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			m_name = name;
			asset = Engine.assetDepth > 0;
			mTransform = new Transform();
			components.Add(mTransform);
			mTransform.go = this;
			if (!asset) Engine.objects.Add(this);
			Engine.Changed(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !asset && !destroyed && ActiveChain; } }
		internal bool ActiveChain { get { return active && (mTransform.p == null || mTransform.p.go.ActiveChain); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Changed(this);
		}

		// Finds an active scene object by name (or by a path "a/b").
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.objects)
			{
				if (g.destroyed || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				Transform t = g.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && t.p != null && t.p.name == parts[i]; i--) t = t.p;
				if (i < 0 && (!name.StartsWith("/") || t.p == null)) return g;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (!c.destroyed && c is T) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		// Self first, then children depth first; only active objects unless includeInactive.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			foreach (GameObject g in Engine.Tree(this))
				if (includeInactive || g.ActiveChain) list.AddRange(g.GetComponents<T>());
			return list.ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			return c;
		}

		// Calls the named method on every script of this object (value, if given, is its one argument).
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c is MonoBehaviour)
					found |= Engine.Call(c, methodName, value == null ? null : new object[] { value });
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
