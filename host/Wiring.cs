using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Sets inspector references as a scene file holds them: a field is filled from the object named
/// after it under the component's object (its component of the field's type, added if missing),
/// else, for a game class, from the scene's one component of that type; a field of a plain engine
/// or UI kit type with neither gets a blank child named after it.
/// </summary>
public static class Wiring
{
	static readonly Type[] Skip = { typeof(csEventReceiver), typeof(MonoBehaviour), typeof(Behaviour), typeof(Component) };
	// Set by the game at run time, never in a scene.
	static readonly string[] RunTime = { "mGirlObject", "mBreadManObject", "mSubBoyObejct", "mPlayerObject" };

	/// <summary>Wires the tree; in a prefab (asset) only the game's scripts, looking only inside it.</summary>
	public static void Wire(GameObject root, bool asset = false)
	{
		foreach (Component c in root.GetComponentsInChildren<Component>(true))
			if (!asset || c is csEventReceiver)
				WireComponent(c, asset ? root : null);
	}

	static void WireComponent(Component c, GameObject asset)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			bool isObject = t == typeof(GameObject);
			if (!(isObject || typeof(Component).IsAssignableFrom(t)) || Skip.Contains(t) || RunTime.Contains(f.Name) || (f.GetValue(c) as UnityEngine.Object) != null)
				continue;
			Transform named = Find(c.transform, f.Name);
			bool engineType = t.Assembly == typeof(GameObject).Assembly;
			if (named == null && !isObject && !engineType)
			{
				f.SetValue(c, asset != null ? asset.GetComponentsInChildren<Component>(true).FirstOrDefault(t.IsInstanceOfType) : Engine.Objects.Select(o => o.GetComponent(t)).FirstOrDefault(x => x != null));
				continue;
			}
			if (named == null)
			{
				GameObject child = new GameObject(f.Name);
				child.transform.parent = c.transform;
				named = child.transform;
			}
			f.SetValue(c, isObject ? (object)named.gameObject : (named.GetComponent(t) ?? named.gameObject.AddComponent(t)));
		}
	}

	static Transform Find(Transform t, string name)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.name == name)
				return child;
			Transform deeper = Find(child, name);
			if (deeper != null)
				return deeper;
		}
		return null;
	}
}
