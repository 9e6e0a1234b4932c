using UnityEngine;

/// <summary>
/// Starts the dark stair ambience as soon as this map's object becomes active; it has no other
/// behaviour.
/// </summary>
public class csEventTileMapStair : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        csBGMManager.GetInstance().PlayBGM("BGS_Stair_dark");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
