using System;
using UnityEngine;

/// <summary>
/// Placeholders for the house-ad popups' prefabs (SolrofenLibRes/Prefabs/PopupSolrofenAD*).
/// </summary>
public static class AdPrefabs
{
	public static GameObject Build(string name)
	{
		return new GameObject(name);
	}
}
