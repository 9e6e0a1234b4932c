// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: parts of a GameObject; scripts get their
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) from the frame loop in Engine.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Engine owns go and the awoken, started and onEnabled flags: it sets go in Attach and drives
	/// the rest. Invoke and StartCoroutine only hand work to Engine's timers and coroutines, whose
	/// later steps run each frame after Update.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, onEnabled;	// life cycle state kept by Engine

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		internal virtual bool IsOn { get { return true; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (go != null) Engine.Changed(this);
			}
		}
		internal override bool IsOn { get { return m_enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		// Calls the named method (private too) after time seconds of game time.
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

	}
}
