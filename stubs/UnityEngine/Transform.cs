// Stand-in for UnityEngine.Transform: parent and children, and a plain 2D placement
// (world position = parent's world position + localPosition; no rotation or scale composition).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return p == null ? localPosition : p.position + localPosition; }
			set { localPosition = p == null ? value : value - p.position; }
		}

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent { get { return p; } set { SetParent(value, true); } }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, p)) return;
			Vector3 world = position;
			if (p != null) p.children.Remove(this);
			p = parent;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			Engine.Changed(go);
		}

		public Transform root { get { Transform t = this; while (t.p != null) t = t.p; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// Finds a child by name, or a descendant by a path "a/b"; inactive ones too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (!c.destroyed && c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
