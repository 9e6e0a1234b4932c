using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ScenePlayGame: the play controller, the player, the camera, the pad, the black cover, the
/// popups and the ending controller (what the scene file held).
/// </summary>
public static partial class Scenes
{
	/// <summary>The pad's collider for a direction: UP, DOWN, LEFT or RIGHT.</summary>
	public static GameObject PadButton(string direction)
	{
		return GameObject.Find("ui_gameplay_" + (direction == "DOWN" ? "under" : direction.ToLowerInvariant()) + "_btn");
	}
}
