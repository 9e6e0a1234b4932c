using UnityEngine;

/// <summary>
/// Creates scene objects from prefabs named by their Resources path.
/// </summary>
public class csGameObjectManager
{
	public static csGameObjectManager _instance = null;

	public static csGameObjectManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new csGameObjectManager();
		}
		return _instance;
	}

	/// <summary>
	/// Returns a new copy of the prefab, e.g. "Character_Girl_Base".
	/// </summary>
	public GameObject GetGameObjectFromPrefabString(string _prefabName)
	{
		return Object.Instantiate(Resources.Load(_prefabName, typeof(GameObject)) as GameObject);
	}
}
