using UnityEngine;

public class csEvent_5_16_hero_animator : MonoBehaviour 
{
	public csTileMap_5_16_Controller mTileMapController = null;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// The name must match the animation event. It forwards ANIM_EVENT_2.
	/// </summary>
	public void AnimationEvent1()
	{
		if(mTileMapController != null)
		{
			mTileMapController.Listener("ANIM_EVENT_2", null);
		}
	}
}
