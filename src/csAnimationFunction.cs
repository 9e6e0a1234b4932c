using UnityEngine;

/// <summary>
/// Bridges an animation event to the tile controller, which must be assigned or the call throws.
/// </summary>
public class csAnimationFunction : MonoBehaviour {

    public csEventTileMapBase mTileController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void EnableBlackCoverUnderUI()
    {
        // The string must match a tag the controller's Listener handles.
        mTileController.Listener("EnableBlackCoverUnderUI");
    }
}
