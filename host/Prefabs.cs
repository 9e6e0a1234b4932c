using System;
using System.Collections;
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
	public const float CatTile = 0.32f;
	static readonly Type[] GameTypes = typeof(csTileController).Assembly.GetTypes();

	// Each floor's lift spot, where the lift hall's floor buttons put the player (declared before the doors that lead there).
	static readonly string[] Floor1 = { "TileWork_1_2_generated", "4", "4", "DOWN" };
	static readonly string[] Floor2 = { "TileWork_2_2_generated", "16", "4", "DOWN" };
	static readonly string[] Floor3 = { "TileWork_3_1_generated", "2", "4", "DOWN" };
	static readonly string[] Floor4 = { "TileWork_4_2_generated", "4", "4", "DOWN" };

	/// <summary>Where the doors that the code opens lead: "map mTile_y_x" to map, tile x, y and facing.</summary>
	public static readonly Dictionary<string, string[]> Doors = new Dictionary<string, string[]>
	{
		{ "1_2 mTile_6_0", new[] { "TileWork_1_7_generated", "7", "8", "DOWN" } },
		// The hydrant door opens with the bread man and the girl beside the hero; 2_6 starts with the three of them, entered at 17,6.
		{ "2_2 mTile_3_13", new[] { "TileWork_2_6_generated", "17", "6", "LEFT" } },
		{ "2_2 mTile_3_14", new[] { "TileWork_2_6_generated", "17", "6", "LEFT" } },
		// Where the code pairs two doors on one flag, each leads to the other's side.
		{ "4_7 mTile_5_0", new[] { "TileWork_4_2_generated", "12", "15", "UP" } },
		{ "4_2 mTile_16_12", new[] { "TileWork_4_7_generated", "1", "5", "RIGHT" } },
		{ "4_6 mTile_3_10", new[] { "TileWork_4_7_generated", "4", "18", "UP" } },
		{ "4_7 mTile_19_4", new[] { "TileWork_4_6_generated", "10", "4", "DOWN" } },
		// The 4_4 key's door clears 4_8's coin flag: the way to 4_8, entered where ending 11 enters it.
		{ "4_2 mTile_6_0", new[] { "TileWork_4_8_generated", "13", "8", "DOWN" } },
		// The special room's key opens it; 4_9 plays the special room's music.
		{ "4_7 mTile_19_8", new[] { "TileWork_4_9_generated", "5", "5", "DOWN" } },
		// No map's script reads these doors' flags: their floor's lift spot, or 2_3 from that spot's own map.
		{ "1_1_3 mTile_3_5", Floor1 },
		{ "1_8 mTile_3_3", Floor1 },
		{ "2_8 mTile_21_18", Floor2 },
		{ "2_9 mTile_13_12", Floor2 },
		{ "2_2 mTile_3_2", new[] { "TileWork_2_3_generated", "5", "12", "UP" } },
		{ "3_4 mTile_1_1", Floor3 },
		{ "3_7 mTile_10_0", Floor3 },
		{ "3_7 mTile_17_10", Floor3 },
		{ "4_5 mTile_14_3", Floor4 },
	};

	/// <summary>Tiles that are doors in their prefab, and the state they start in: locked where the code only unlocks them.</summary>
	static readonly Dictionary<string, string> DoorStates = new Dictionary<string, string>
	{
		{ "4_2 mTile_6_0", "LOCK" }, { "4_2 mTile_16_12", "LOCK" }, { "4_5 mTile_14_3", "LOCK" }, { "4_6 mTile_3_10", "LOCK" },
		{ "4_7 mTile_19_4", "LOCK" }, { "3_7 mTile_10_0", "" }, { "3_7 mTile_17_10", "" }, { "2_2 mTile_3_2", "" },
	};

	/// <summary>
	/// What the designer put in map fields that the code indexes or takes components from, "map
	/// field": the number of entries of a list (others get one), the tiles (row_column) that the
	/// code implies, "hidden" for objects the code shows later, and the component the code takes.
	/// </summary>
	static readonly Dictionary<string, string> Parts = new Dictionary<string, string>
	{
		{ "1_1_2 mLetterObj", "5 hidden" }, { "1_1_2 MletterObj_1", "4 hidden" }, { "1_1_3 mLetterObj", "4 hidden" }, { "1_6 mBookCase", "2" }, { "1_7 mkeybord", "2" },
		{ "1_7 mEndingStartPos", "2" }, { "1_8 mTile_3_3_Event", "csEvent_1_8_NextDoor" },
		{ "2_2 mDoor_13_14", "3_13 3_14" }, { "2_3 mHooliganNavAni", "3" }, { "2_3 mHooliganInfo", "3" },
		{ "2_4 mBreadManStartPos", "csEvent_2_4_BreadMan" }, { "2_6 mMonster", "3 hidden csNyangkkoController Animator BoxCollider2D" },
		{ "2_6 mCharStartTile", "6_4 6_17" }, { "2_6 mGirlAnim", "3" }, { "2_8 mTile_21_18_Event", "csEvent_2_8_UnLockDoor" },
		{ "2_9 mTile_13_12_Event", "csEvent_2_9_Door" }, { "2_9 mEvent_5_2", "csEvent_2_9_Mineral" }, { "2_9 mEvent_8_11", "csEvent_2_9_Mineral" },
		{ "3_7 mMonsterTileInfo", "8_5 csEvent_3_7_monster" }, { "3_7 mEndingImage", "hidden SpriteRenderer" }, { "3_7 mEndingImage_2", "hidden SpriteRenderer" },
		{ "3_10 mChairDoll", "8" }, { "4_2 mShockObject", "4 hidden csEvent_1_Shock" }, { "4_2 mStartPos", "3" }, { "4_2 mStartPos_2", "3" },
		{ "4_4 mJointDollAnim", "2" }, { "4_4 mSetDollObject", "8 hidden" }, { "4_6 mHideObject", "csMoveableObject" },
		{ "4_7 mShockObject", "3 hidden csEvent_1_Shock" }, { "4_7 mTile_5_0_Event", "csEvent_4_7_PasswordDoor" }, { "4_7 mTile_19_8_Event", "csEvent_4_7_RoomDoor" },
		{ "5_19 mDoctorObject", "csMonsterNavAni" }, { "4_2 mFightObject", "hidden csEvent_2_4_Fight" }, { "2_3 mFightObject", "hidden csEvent_2_4_Fight" },
		{ "2_6 mFightObj", "hidden csEvent_2_4_Fight" }, { "2_8 mFightObject", "hidden csEvent_2_4_Fight" },
		{ "1_7 mGirlFall", "hidden csEvent_1_7_EndingGirlAniFun" }, { "1_7 mBoyFall", "hidden csEvent_1_7_EndingGirlAniFun" },
		{ "5_7 mDoorAnim", "csEvent_5_7_Door" },
		{ "2_6 mDistance", "6_10" },
		{ "1_1_5 mSoupAnim", "csEvent_1_1_5_SoupAnim" }, { "1_8 mDoor", "hidden Animator" }, { "4_2 mTile_6_0_Event", "csEvebt_4_2_Door" },
	};

	/// <summary>
	/// Scripts whose object's clip ends with an animation event: the clip's trigger ("" the default
	/// clip, played when the object shows), the method and the clip's length.
	/// </summary>
	static readonly Dictionary<Type, (string Trigger, string Method, float Length)> ClipEnds = new Dictionary<Type, (string, string, float)>
	{
		{ typeof(csEvent_1_5_BombEffect), ("", "DestroyEffect", 0.5f) },
		{ typeof(csEvent_2_4_Fight), ("", "DestroyObj", 1f) },
		{ typeof(csEvent_1_7_EndingGirlAniFun), ("", "DestroyObject", 1f) },
		{ typeof(csEvent_5_7_Door), ("open", "AnimEnd", 1f) },
		{ typeof(csEvent_1_1_5_SoupAnim), ("full", "StopAnim", 1f) },
		{ typeof(csEvent_1_Shock), ("", "ActiveFalse", 1f) },
	};

	/// <summary>Events whose listener is another event of the map (a map without a script of its own).</summary>
	static readonly Dictionary<Type, Type> Listeners = new Dictionary<Type, Type>
	{
		{ typeof(csEvent_1_1_5_SoupAnim), typeof(csEvent_1_1_5_Soup) },
	};

	/// <summary>
	/// A script that one entry of a map's list holds alone ("map field index"), reporting back to
	/// the list's script, and the animation events of that entry's clips: trigger, method, time.
	/// </summary>
	static readonly Dictionary<string, (Type Script, (string Trigger, string Method, float Time)[] Events)> EntryClips = new Dictionary<string, (Type, (string, string, float)[])>
	{
		// The 2_6 ending's girl brings the other two in, sends them off, then leaves.
		{ "2_6 mGirlAnim 0", (typeof(csEvent_2_6_EndingAni), new[] { ("Move", "ShowGirl", 1f), ("Move", "GirlObjectDestroy", 2f), ("Move_1", "GirlHide", 1f) }) },
	};

	/// <summary>What the designer set on a map's pickups: one entry a copy of the event, on a tile of its own.</summary>
	static readonly Dictionary<string, string[]> Copies = new Dictionary<string, string[]>
	{
		{ "csEvent_1_2_GetItem", new[] { "mItemKey=item_1_2_cable mIndex=0", "mItemKey=item_1_2_cable mIndex=1", "mItemKey=item_1_2_memory_chip mIndex=0", "mItemKey=item_1_2_memory_chip mIndex=1" } },
		{ "csEvent_1_6_GetItem", new[] { "mItemKey=item_1_6_fish", "mItemKey=item_1_6_book", "mItemKey=item_1_6_flower" } },
		{ "csEvent_2_4_GetItem", new[] { "mKeyStr=item_2_4_hot_six", "mKeyStr=item_2_4_choco_milk" } },
	};

	/// <summary>
	/// The bomb game's field, "map": "wall x_y" (not walkable), "box:NAME x_y" (a breakable object on a
	/// walkable tile's mBoomItem, its name ending in 'r'; the coin box is found by its name) and "walker
	/// x_y" (a csBombEnemy standing there; "walker:NAME" the one that a field of that name holds), laid
	/// apart from the start tile's blast.
	/// </summary>
	static readonly Dictionary<string, string> Arena = new Dictionary<string, string>
	{
		{ "1_5", "box:EVENT_object_name_8_8_flower 8_8 box:EVENT_object_name_6_5_flower 5_6 walker 6_6 wall 5_7 wall 6_5 wall 6_7 wall 7_6 walker:mMonsterTutle 10_11" },
	};

	static readonly Type[] Character = { typeof(Animator), typeof(SpriteRenderer), typeof(csMonsterNavAni) };
	static readonly Type[] Follower = Character.Concat(new[] { typeof(csCharacterFollow) }).ToArray();
	static readonly Type[] Monster = { typeof(Animator), typeof(SpriteRenderer), typeof(csMonsterDirection), typeof(csSkullKillPlayer), typeof(csMonsterNav) };

	public static GameObject Build(string path)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1);
		Match map = Regex.Match(name, @"^TileWork_(\d+(?:_\d+)+)_generated$");
		if (map.Success)
			return Map(name, map.Groups[1].Value);
		if (path.StartsWith("SolrofenLibRes/"))
			return AdPrefabs.Build(name);
		// The bomb's own object keeps its name under the copy's "(Clone)" root, so its script explodes it.
		if (name == "BombObject")
		{
			GameObject bomb = new GameObject(name);
			GameObject own = new GameObject(name);
			own.transform.parent = bomb.transform;
			own.AddComponent<SpriteRenderer>();
			own.AddComponent<csEvent_1_5_BombEffect>();
			return bomb;
		}
		GameObject thing = Thing(name, null, Components(name), null);
		// Seen from above, a body (the bread man) does not fall; its box is a tile of the game's own units.
		if (thing.GetComponent<Rigidbody2D>() != null)
		{
			thing.GetComponent<Rigidbody2D>().gravityScale = 0;
			thing.GetComponent<BoxCollider2D>().size = new Vector2(CatTile, CatTile);
		}
		// The girl leads when she walks with others, as the code makes her wherever it orders them.
		if (name == "Character_Girl_Base")
			thing.GetComponent<csCharacterFollow>().mFirst = true;
		return thing;
	}

	static Type[] Components(string name)
	{
		if (name == "baseHamzziType3")
			return Follower.Concat(new[] { typeof(csCharacterController), typeof(csEvent_3_7_first_rat) }).ToArray();
		if (name == "Monster_BreadMan_Base")
			return Follower.Concat(new[] { typeof(csEvent_2_4_BreadThrow), typeof(Rigidbody2D), typeof(BoxCollider2D) }).ToArray();
		if (name == "Character_Girl_Base" || name == "Character_Subboy_Base" || name.StartsWith("baseHamzziType"))
			return Follower;
		if (name.StartsWith("Character") || name.StartsWith("character_"))
			return Character;
		if (name == "SkullBase" || name == "Monster_zzang_Base" || name == "monster_shuttle_ghost_Base" || name.StartsWith("monster_zombie_"))
			return Monster;
		if (name == "Drink_Base")
			return new[] { typeof(csDrinkMove) };
		if (name == "object_bread_base")
			return new[] { typeof(SpriteRenderer), typeof(csBreadObject), typeof(csMonster) };
		if (name == "BombEffect")
			return new[] { typeof(SpriteRenderer), typeof(Animator), typeof(csEvent_1_5_BombEffect) };
		return new[] { typeof(SpriteRenderer) };
	}

	/// <summary>
	/// A blank object with the given components (a character's or monster's whole set for one of
	/// theirs); fields for its own other parts and for the map's tile controller are set, as the
	/// prefab holds them.
	/// </summary>
	static GameObject Thing(string name, GameObject parent, IEnumerable<Type> components, csTileController tiles)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type t in components.SelectMany(t => new[] { Follower, Monster, Character }.FirstOrDefault(k => k.Last() == t) ?? new[] { t }))
			if (go.GetComponent(t) == null)
				go.AddComponent(t);
		// Its fields point at its own parts (it is its own sprite) and at the map's tile controller.
		foreach (Component c in go.GetComponents<Component>())
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				UnityEngine.Object part = f.FieldType == typeof(csTileController) ? tiles : f.FieldType == typeof(GameObject) && f.Name.EndsWith("Sprite") ? go
					: typeof(Component).IsAssignableFrom(f.FieldType) ? go.GetComponent(f.FieldType) : null;
				if (part != null && part != c)
					f.SetValue(c, part);
			}
		// Its clip ends with the script's event.
		foreach (Type t in ClipEnds.Keys.Where(t => go.GetComponent(t) != null))
			(go.GetComponent<Animator>() ?? go.AddComponent<Animator>()).BindEvent(ClipEnds[t].Trigger, ClipEnds[t].Method, ClipEnds[t].Length);
		return go;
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
				tile.transform.localPosition = key == "2_6" ? new Vector3((x + 0.5f) * CatTile, -(y + 0.5f) * CatTile, 0) : new Vector3(x, -y, 0);
				tile.AddComponent<csTileInfo>();
				grid[x + "_" + y] = tile;
			}
		}
		MapBuild b = new MapBuild { Key = key, Root = root, Tiles = tiles, Grid = grid };
		// The map's scripts sit on its root. Its events sit on the tiles that fields name, the
		// others each on a tile of the second row (a pushable one on its own object standing there).
		Component[] scripts = GameTypes.Where(t => t.Name.ToLowerInvariant().StartsWith("cstilemap_" + key + "_")).Select(t => root.AddComponent(t)).ToArray();
		for (int pass = 0; pass < 2; pass++)
			foreach (Component c in scripts)
				b.Fill(c, pass);
		int slot = 0;
		List<KeyValuePair<Type, string>> copies = new List<KeyValuePair<Type, string>>();
		foreach (Type t in GameTypes.Where(t => typeof(csEventObjectBase).IsAssignableFrom(t) && Regex.IsMatch(t.Name, "^csEve(nt|bt)_" + key + "_[A-Za-z]")))
		{
			if (All(root, t).Any())
				continue;
			string[] settings;
			Copies.TryGetValue(t.Name, out settings);
			foreach (string setting in settings ?? new[] { string.Empty })
				copies.Add(new KeyValuePair<Type, string>(t, setting));
		}
		// Each type's first copy in type order, then the further copies.
		foreach (KeyValuePair<Type, string> copy in copies.Where((c, i) => i == 0 || copies[i - 1].Key != c.Key).Concat(copies.Where((c, i) => i > 0 && copies[i - 1].Key == c.Key)).ToList())
		{
			Type t = copy.Key;
			GameObject tile = grid[(1 + 2 * slot++) + "_1"];
			if (t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Any(f => f.FieldType == typeof(csMoveableObject)))
			{
				tile = Thing(t.Name, root, new[] { typeof(SpriteRenderer), typeof(csMoveableObject) }, tiles);
				tile.GetComponent<csMoveableObject>().mCurrentIndex = new Vector2(2 * slot - 1, 1);
			}
			else
				EventTile(tile);
			Component e = tile.AddComponent(t);
			foreach (string[] value in copy.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Split('=')))
			{
				FieldInfo f = t.GetField(value[0]);
				f.SetValue(e, Convert.ChangeType(value[1], f.FieldType));
			}
			b.Fill(e, 0);
			b.Fill(e, 1);
		}
		foreach (Component c in All(root, typeof(csEventTileMapBase)).Concat(All(root, typeof(csEventObjectBase))).ToArray())
			b.Fill(c, 2);
		// The bomb game's walls, boxes and walkers.
		string arena;
		Arena.TryGetValue(key, out arena);
		string[] field = (arena ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < field.Length; i += 2)
		{
			GameObject tile = grid[field[i + 1]];
			csTileInfo info = tile.GetComponent<csTileInfo>();
			info.mEnableMove = field[i] != "wall";
			if (field[i] == "wall")
				continue;
			bool walker = field[i].StartsWith("walker");
			GameObject thing = Thing(walker ? (field[i] == "walker" ? "BombEnemy" : field[i].Substring(7)) : field[i].Substring(4), root, walker ? new[] { typeof(csMonsterNavAni), typeof(csBombEnemy) } : new[] { typeof(SpriteRenderer) }, tiles);
			thing.transform.position = tile.transform.position;
			info.mBoomItem = thing;
			if (walker)
			{
				thing.GetComponent<csMonsterNavAni>().mStartPosition = tile;
				thing.GetComponent<csBombEnemy>().mCurrentTileIndex = new Vector2(info.transform.localPosition.x, -info.transform.localPosition.y);
			}
		}
		// An event's listener is the map's own script (not an ending's), or the event that Listeners names.
		csEventTileMapBase script = root.GetComponents<csEventTileMapBase>().FirstOrDefault(s => !s.GetType().Name.Contains("Ending"));
		foreach (Component e in All(root, typeof(csEventObjectBase)).ToArray())
			foreach (FieldInfo f in e.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(csEventReceiver) && (f.GetValue(e) as UnityEngine.Object) == null))
				f.SetValue(e, Listeners.ContainsKey(e.GetType()) ? All(root, Listeners[e.GetType()]).FirstOrDefault() : script);
		// A door tile's destination, and the state of a tile that is a door in its prefab.
		foreach (KeyValuePair<string, GameObject> tile in grid)
		{
			string[] door;
			string state;
			csItemHaveEvent itemEvent = tile.Value.GetComponent<csItemHaveEvent>();
			string[] at = tile.Key.Split('_');
			string place = key + " mTile_" + at[1] + "_" + at[0];
			if (itemEvent != null && Doors.TryGetValue(place, out door))
			{
				itemEvent.mMoveMapName = door[0];
				itemEvent.mMoveMapPos = new Vector2(int.Parse(door[1]), int.Parse(door[2]));
				itemEvent.mMoveMapDirection = door[3];
			}
			if (itemEvent != null && DoorStates.TryGetValue(place, out state))
			{
				itemEvent.mEventType = "DOOR";
				itemEvent.mEventState = state;
			}
		}
		tiles.AddGameObjectInfo(grid);
		if (key == "2_6")
			CatRun(root, tiles);
		Wiring.Wire(root, true);
		return root;
	}

	/// <summary>
	/// Map 2_6's cat run is side-on, in the game's own units (CatTile a tile, the cat's doors at x
	/// 1.12 and 5.92, y -2.08): a floor under row 6 ends the cat's jump, and the monsters, the
	/// cat and the bread man are a tile big.
	/// </summary>
	static void CatRun(GameObject root, csTileController tiles)
	{
		GameObject floor = Thing("floor", root, new[] { typeof(BoxCollider2D), typeof(csEvent_2_6_CharJump) }, tiles);
		floor.transform.localPosition = new Vector3(11 * CatTile, -7.5f * CatTile, 0);
		floor.GetComponent<BoxCollider2D>().size = new Vector2(22 * CatTile, CatTile);
		foreach (GameObject monster in root.GetComponent<csTileMap_2_6_Contoller>().mMonster)
			monster.GetComponent<BoxCollider2D>().size = new Vector2(CatTile, CatTile);
	}

	static IEnumerable<Component> All(GameObject root, Type t)
	{
		return root.GetComponentsInChildren<Component>(true).Where(t.IsInstanceOfType);
	}

	/// <summary>An event's tile: not walkable, with the csItemHaveEvent that hands it ACTION and ITEMUSE.</summary>
	static GameObject EventTile(GameObject tile)
	{
		csTileInfo info = tile.GetComponent<csTileInfo>();
		if (info != null)
		{
			info.mHaveEvent = true;
			info.mEnableMove = false;
		}
		if (tile.GetComponent<csItemHaveEvent>() == null)
			tile.AddComponent<csItemHaveEvent>();
		return tile;
	}

	/// <summary>Fills one map's fields while it is built.</summary>
	class MapBuild
	{
		public string Key;
		public GameObject Root;
		public csTileController Tiles;
		public Dictionary<string, GameObject> Grid;
		int mSpare;

		/// <summary>
		/// Pass 0: a field named after a tile (m&lt;Word&gt;_&lt;row&gt;_&lt;column&gt;...), or given tiles
		/// in Parts, takes that tile, or its component. Pass 1: fields naming a place without one
		/// (…Start…, …Pos…, …Tile…, a tile's part) take spare tiles of the last row, lists blank
		/// objects, and a character the map walks an object of its own standing on a spare tile.
		/// Pass 2, once the events are placed: lists of events take the map's events. The rest is
		/// left to Wiring.
		/// </summary>
		public void Fill(Component c, int pass)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				bool list = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
				Type type = list ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
				string part;
				Parts.TryGetValue(Key + " " + f.Name, out part);
				string[] spec = (part ?? string.Empty).Split(' ');
				List<GameObject> tiles = spec.Where(t => Regex.IsMatch(t, @"^\d+_\d+$")).Select(t => t.Split('_')).Select(t => Grid[t[1] + "_" + t[0]]).ToList();
				Match m = Regex.Match(f.Name, @"^m(?!Type)[A-Za-z]+_(\d+)_(\d+)");
				if (tiles.Count == 0 && !list && m.Success)
					tiles.Add(Grid[m.Groups[2].Value + "_" + m.Groups[1].Value]);
				bool events = list && typeof(csEventObjectBase).IsAssignableFrom(type);
				if ((tiles.Count > 0) != (pass == 0) || events != (pass == 2) || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
					continue;
				// A serialised list is never null.
				IList entries = list ? (IList)f.GetValue(c) ?? (IList)Activator.CreateInstance(f.FieldType) : null;
				if (list)
					f.SetValue(c, entries);
				if (list ? entries.Count > 0 : (f.GetValue(c) as UnityEngine.Object) != null)
					continue;
				if (events)
				{
					foreach (Component e in All(Root, type))
						entries.Add(e);
					continue;
				}
				List<Type> kit = spec.Select(n => GameTypes.Concat(typeof(GameObject).Assembly.GetTypes()).FirstOrDefault(t => t.Name == n)).Where(t => t != null).ToList();
				if (type != typeof(GameObject))
					kit.Add(type);
				bool place = tiles.Count > 0 || (type == typeof(GameObject) && Regex.IsMatch(f.Name, "Start|Pos|Tile"))
					|| type == typeof(csTileInfo) || type == typeof(csItemHaveEvent) || type == typeof(csEventInfoMessage);
				if (!list && !place && part == null && type != typeof(csMonsterNavAni))
					continue;
				int count = tiles.Count > 0 ? tiles.Count : list ? spec.Select(n => { int k; return int.TryParse(n, out k) ? k : 1; }).Max() : 1;
				for (int i = 0; i < count; i++)
				{
					GameObject go = !place ? Thing(f.Name + (list ? i.ToString() : string.Empty), Root, kit, Tiles) : i < tiles.Count ? tiles[i] : Spare();
					csMonsterNavAni nav = go.GetComponent<csMonsterNavAni>();
					if (place)
						Tile(go, kit);
					else if (nav != null)
					{
						nav.mStartPosition = Spare();
						go.transform.position = nav.mStartPosition.transform.position;
					}
					if (spec.Contains("hidden"))
						go.SetActive(false);
					(Type Script, (string Trigger, string Method, float Time)[] Events) clip;
					if (EntryClips.TryGetValue(Key + " " + f.Name + " " + i, out clip))
					{
						Component relay = go.AddComponent(clip.Script);
						clip.Script.GetFields().First(r => r.FieldType.IsInstanceOfType(c)).SetValue(relay, c);
						foreach ((string Trigger, string Method, float Time) e in clip.Events)
							go.GetComponent<Animator>().BindEvent(e.Trigger, e.Method, e.Time);
					}
					// Its clip-end scripts report back to the script that holds it.
					foreach (Component own in go.GetComponents<Component>().Where(o => ClipEnds.ContainsKey(o.GetType())))
						foreach (FieldInfo r in own.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(r => r.FieldType.IsInstanceOfType(c) && r.GetValue(own) == null))
							r.SetValue(own, c);
					object value = type == typeof(GameObject) ? (object)go : go.GetComponent(type);
					if (list)
						entries.Add(value);
					else
						f.SetValue(c, value);
				}
			}
		}

		GameObject Spare()
		{
			return Grid[(mSpare % Cells) + "_" + (Cells - 1 - mSpare++ / Cells)];
		}

		/// <summary>Puts the parts on a tile; an event makes it an event tile, a message one to examine.</summary>
		void Tile(GameObject tile, IEnumerable<Type> parts)
		{
			foreach (Type t in parts.Where(t => tile.GetComponent(t) == null))
			{
				if (t == typeof(csItemHaveEvent) || typeof(csEventObjectBase).IsAssignableFrom(t))
					EventTile(tile);
				Component added = tile.GetComponent(t) ?? tile.AddComponent(t);
				if (t == typeof(csEventInfoMessage))
					tile.GetComponent<csTileInfo>().mHaveEvent = true;
				for (int pass = 0; pass < 2 && added is csEventObjectBase; pass++)
					Fill(added, pass);
			}
		}
	}
}
