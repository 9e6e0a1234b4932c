using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every map of chapters 1 to 5 starts (its scripts' CustomStart and first seconds) in
/// ScenePlayGame without a script error.
/// </summary>
public class MapTests
{
	// Map, the tile where the code itself loads it (else 5,5), and the followers it is entered with.
	static readonly string[] Maps =
	{
		"1_1_1 8 3", "1_1_2 5 5", "1_1_3 1 6", "1_1_5 5 5", "1_1_6 5 5", "1_1_7 5 5", "1_1_8 5 5", "1_2 4 4", "1_5 7 10",
		"1_6 5 5", "1_7 7 14", "1_8 5 5", "2_1 5 5", "2_2 16 4", "2_3 5 5 <FollowGirl>Y</FollowGirl>", "2_4 12 5", "2_5 5 5",
		"2_6 17 6 <FollowGirl>Y</FollowGirl><FollowBread>Y</FollowBread><WhoFirstFollow>Bread</WhoFirstFollow>",
		"2_7 5 5", "2_8 5 5", "2_9 5 5", "3_1 2 4", "3_2 5 5", "3_3 5 5", "3_4 5 5", "3_5 5 5", "3_6 5 5", "3_7 1 10", "3_8 8 7",
		"3_10 6 8", "4_2 4 4", "4_3 1 7", "4_4 1 11", "4_5 5 5", "4_6 5 5", "4_7 5 5", "4_8 13 8", "4_9 5 5", "5_1 6 8",
		"5_7 6 5", "5_15 6 8", "5_16 3 4", "5_18 6 7", "5_19 6 7", "5_20 2 13",
	};

	[Fact]
	public void EveryMapOfChapters1To5StartsWithoutAnError()
	{
		List<string> failures = new List<string>();
		foreach (string line in Maps)
		{
			string[] m = line.Split(' ');
			string map = "TileWork_" + m[0] + "_generated";
			using (HostRun run = new HostRun())
			{
				// The game continues save slot "0" on its map.
				run.Run("wait 1");
				run.SaveSlot(m[0], m[1], m[2], m.Length > 3 ? m[3] : "");
				string screen = run.Run("scene ScenePlayGame", "wait 5");
				if (!screen.Contains("map: " + map + "\n"))
					failures.Add(m[0] + ": not on the map");
				failures.AddRange(Engine.Errors.Take(1).Select(e => m[0] + ": " + e.GetType().Name + " " + e.Message + " " + e.StackTrace.Split('\n')[0]));
			}
		}
		Assert.Equal(string.Empty, string.Join("\n", failures));
	}
}
