// Stand-in for UnityEngine.Resources and TextAsset: text from files under Resources.Root, prefabs from the
// host's PrefabFactory, else a blank placeholder asset named after the path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		static Func<string, GameObject> factory;

		// Folder of the text assets: <path>.xml or <path>.txt.
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Host hook: the builder runs in asset mode (its objects are not in the scene; Instantiate copies them in).
		public static Func<string, GameObject> PrefabFactory { get { return factory; } set { factory = value; loaded.Clear(); } }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset))
			{
				foreach (string ext in new[] { ".xml", ".txt" })
				{
					string file = Path.Combine(Root, path + ext);
					if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				}
				return null;
			}
			GameObject g = LoadPrefab(path);
			if (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(g)) return g;
			if (!typeof(Component).IsAssignableFrom(systemTypeInstance)) return null;
			return g.GetComponent(systemTypeInstance) ?? Engine.AsAsset(() => g.AddComponent(systemTypeInstance));
		}

		static GameObject LoadPrefab(string path)
		{
			GameObject g;
			if (loaded.TryGetValue(path, out g) && g != null) return g;
			g = Engine.AsAsset(() =>
			{
				GameObject made = factory == null ? null : factory(path);
				return made ?? new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			});
			loaded[path] = g;
			return g;
		}

		internal static void ClearCache() { loaded.Clear(); }
	}
}
