using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Placeholders for the engine's prefabs, built on demand by name. A map
/// (TileWork_&lt;ch&gt;_&lt;n&gt;_generated) is a grid of tiles with csTileController, the map's own
/// script classes found by name, and its event classes each on a tile of its own; a character,
/// monster or item is a blank object with the components the code takes from it.
/// </summary>
public static class Prefabs
{
	public const int Cells = 24;
	static readonly Type[] GameTypes = typeof(csTileController).Assembly.GetTypes();

	/// <summary>Where the doors that the code opens lead: "map mTile_y_x" to map, tile x, y and facing.</summary>
	public static readonly Dictionary<string, string[]> Doors = new Dictionary<string, string[]>
	{
		{ "1_2 mTile_6_0", new[] { "TileWork_1_7_generated", "7", "8", "DOWN" } },
	};

	public static GameObject Build(string path)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1);
		Match map = Regex.Match(name, @"^TileWork_(\d+(?:_\d+)+)_generated$");
		if (map.Success)
			return Map(name, map.Groups[1].Value);
		if (path.StartsWith("SolrofenLibRes/"))
			return AdPrefabs.Build(name);
		GameObject go = new GameObject(name);
		foreach (Type t in Components(name))
			go.AddComponent(t);
		return go;
	}

	static Type[] Components(string name)
	{
		if (name.StartsWith("Character") || name.StartsWith("character_") || name == "Monster_BreadMan_Base")
			return new[] { typeof(Animator), typeof(SpriteRenderer), typeof(csMonsterNavAni), typeof(csCharacterFollow) };
		if (name == "SkullBase" || name == "Monster_zzang_Base" || name == "monster_shuttle_ghost_Base")
			return new[] { typeof(Animator), typeof(SpriteRenderer), typeof(csMonsterNav), typeof(csMonsterDirection), typeof(csSkullKillPlayer) };
		if (name.StartsWith("monster_zombie_") || name.StartsWith("baseHamzziType"))
			return new[] { typeof(Animator), typeof(SpriteRenderer), typeof(csMonsterNavAni) };
		if (name == "Drink_Base")
			return new[] { typeof(csDrinkMove) };
		return new[] { typeof(SpriteRenderer) };
	}

	static GameObject Map(string name, string key)
	{
		GameObject root = new GameObject(name);
		csTileController tiles = root.AddComponent<csTileController>();
		tiles.mCellX = tiles.mCellY = Cells;
		Dictionary<string, GameObject> grid = new Dictionary<string, GameObject>();
		for (int y = 0; y < Cells; y++)
		{
			for (int x = 0; x < Cells; x++)
			{
				GameObject tile = new GameObject("tile");
				tile.transform.parent = root.transform;
				tile.transform.localPosition = new Vector3(x, -y, 0);
				tile.AddComponent<csTileInfo>();
				grid[x + "_" + y] = tile;
			}
		}
		// The map's scripts sit on its root; its events each on a tile of the second row.
		foreach (Type t in GameTypes.Where(t => t.Name.ToLowerInvariant().StartsWith("cstilemap_" + key + "_")))
			root.AddComponent(t);
		int slot = 0;
		foreach (Type t in GameTypes.Where(t => typeof(csEventObjectBase).IsAssignableFrom(t) && Regex.IsMatch(t.Name, "^csEve(nt|bt)_" + key + "_[A-Za-z]")))
		{
			GameObject tile = EventTile(grid[(1 + 2 * slot++) + "_1"]);
			tile.AddComponent(t);
		}
		foreach (Component c in root.GetComponentsInChildren<Component>(true).ToArray())
			WireTiles(c, grid, key);
		tiles.AddGameObjectInfo(grid);
		Wiring.Wire(root, true);
		return root;
	}

	static GameObject EventTile(GameObject tile)
	{
		csTileInfo info = tile.GetComponent<csTileInfo>();
		info.mHaveEvent = true;
		info.mEnableMove = false;
		if (tile.GetComponent<csItemHaveEvent>() == null)
			tile.AddComponent<csItemHaveEvent>();
		return tile;
	}

	/// <summary>Fields named after a tile (mTile_&lt;row&gt;_&lt;column&gt;...) take that tile, or its component.</summary>
	static void WireTiles(Component c, Dictionary<string, GameObject> grid, string key)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Match m = Regex.Match(f.Name, @"^mTile_(\d+)_(\d+)");
			GameObject tile;
			if (!m.Success || !grid.TryGetValue(m.Groups[2].Value + "_" + m.Groups[1].Value, out tile))
				continue;
			if (f.FieldType == typeof(csItemHaveEvent))
			{
				csItemHaveEvent door = EventTile(tile).GetComponent<csItemHaveEvent>();
				string[] to;
				if (Doors.TryGetValue(key + " " + m.Value, out to))
				{
					door.mMoveMapName = to[0];
					door.mMoveMapPos = new Vector2(int.Parse(to[1]), int.Parse(to[2]));
					door.mMoveMapDirection = to[3];
				}
			}
			f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)tile : (tile.GetComponent(f.FieldType) ?? tile.AddComponent(f.FieldType)));
		}
	}
}
