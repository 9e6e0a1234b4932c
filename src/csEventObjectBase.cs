using UnityEngine;

/// <summary>
/// Base of the events that sit on map tiles. Finds the play, info and character controllers as
/// csEventTileMapBase does, then hands over to CustomStart; CustomUpdate runs every frame.
/// </summary>
public class csEventObjectBase : csEventReceiver
{
	public csPlayGameController mPlayController;
	public csGameInfoController mInfoController;
	public csCharacterController mCharController;

	void Start()
	{
		GameObject playObject = GameObject.Find("PlayGameController");
		mPlayController = playObject.GetComponent<csPlayGameController>();
		mInfoController = playObject.GetComponent<csGameInfoController>();
		mCharController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();

		CustomStart();
	}

	void Update()
	{
		CustomUpdate();
	}

	public virtual void CustomStart(){}
	public virtual void CustomUpdate(){}
}
