using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the program for a test: a fresh engine, a save file of its own, the host started
/// (server, scenes, prefabs, intro scene), and stopped again at the end.
/// </summary>
public sealed class HostRun : IDisposable
{
	public readonly string PrefsPath;

	public HostRun(string prefsPath = null)
	{
		PrefsPath = prefsPath ?? Path.GetTempFileName();
		if (prefsPath == null)
			File.Delete(PrefsPath);
		PlayerPrefs.FilePath = PrefsPath;
		Engine.Reset();
		GameHost.Start();
	}

	/// <summary>Writes save slot "0", which the play scene continues: the map, the player's tile, flags and item counts as XML elements.</summary>
	public void SaveSlot(string map, object x, object y, string flags = "", string items = "")
	{
		csPlayerSecure.GetInstance().SetString("CurrentUserGameDataIndex0", "<root><UserCurrentMapName>TileWork_" + map + "_generated</UserCurrentMapName><UserCurrentMapPosX>"
			+ x + "</UserCurrentMapPosX><UserCurrentMapPosY>" + y + "</UserCurrentMapPosY>" + flags + "</root>");
		csPlayerSecure.GetInstance().SetString("CurrentUserGameItemIndex0", "<root>" + items + "</root>");
	}

	/// <summary>Runs commands, one a line, and returns what `look` shows after them.</summary>
	public string Run(params string[] commands)
	{
		foreach (string c in commands)
			GameHost.Command(c);
		return GameHost.Look();
	}

	public void Dispose()
	{
		GameHost.Stop();
		Engine.Reset();
	}
}
