using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A map in the scene as a map prefab holds it: a root with csTileController and its csTileInfo
/// tiles one unit apart (tile x,y at world x,-y), handed over through AddGameObjectInfo, and the
/// "PlayGameController" object that csTileController.Start reads (its csPlayGameController
/// switched off, so it loads no map of its own). Rows are strings: '.' open, '#' blocked, 'B' a bomb.
/// </summary>
public static class TestGrid
{
	public static csTileController Build(params string[] rows)
	{
		GameObject play = new GameObject("PlayGameController");
		play.AddComponent<csGameInfoController>();
		play.AddComponent<csPlayGameController>().enabled = false;

		// Chapter 5 shows no floor banner.
		csTileController map = new GameObject("TileWork_5_1_generated(Clone)").AddComponent<csTileController>();
		map.mCellX = rows[0].Length;
		map.mCellY = rows.Length;
		map.mPlayerObject = new GameObject("Player");
		Dictionary<string, GameObject> tiles = new Dictionary<string, GameObject>();
		for (int y = 0; y < rows.Length; y++)
			for (int x = 0; x < rows[y].Length; x++)
			{
				GameObject tile = new GameObject("tile");
				tile.transform.parent = map.transform;
				tile.transform.position = new Vector3(x, -y, 0);
				csTileInfo info = tile.AddComponent<csTileInfo>();
				info.mEnableMove = rows[y][x] != '#';
				if (rows[y][x] == 'B')
					info.mBoomItem = new GameObject("BombObject");
				tiles[x + "_" + y] = tile;
			}
		map.AddGameObjectInfo(tiles);
		Engine.Step();
		return map;
	}

	/// <summary>The tile at x,y, once the map has started.</summary>
	public static GameObject Tile(this csTileController map, int x, int y)
	{
		return map.GetGameObjectIndex(x, y);
	}

	/// <summary>Asks for a path and steps frames until the answer comes; null if none came.</summary>
	public static List<PathNode> FindPath(this csTileController map, int x0, int y0, int x1, int y1, string tag = "Player")
	{
		List<PathNode> result = null;
		map.GetFindPath(map.Tile(x0, y0), map.Tile(x1, y1), p => result = p, tag);
		for (int i = 0; i < 300 && result == null; i++)
			Engine.Step();
		return result;
	}

	/// <summary>The path as "x,y" tile indices, start first.</summary>
	public static List<string> Cells(List<PathNode> path)
	{
		return path.ConvertAll(n =>
		{
			csTileInfo t = n.mGameObject.GetComponent<csTileInfo>();
			return t.mTileIndexX + "," + t.mTileIndexY;
		});
	}
}
