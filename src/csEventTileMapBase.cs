/*
 * Base class for tile-map event scripts. Start finds the object named "PlayGameController", caches
 * its play and info controllers and the player's character controller, sets each companion that is
 * present to start on the player's start tile, and grants a room-key item when a stored flag
 * allows it. Start then calls CustomStart, and Update calls CustomUpdate every frame. Subclasses
 * override these two hooks, so the cached fields are already set when their code runs.
 */
using UnityEngine;
using System.Text;

public class csEventTileMapBase : csEventReceiver
{
	public GameObject mPlayObject;
	public csPlayGameController mPlayController;
	public csGameInfoController mInfoController;
	public csCharacterController mCharController;

	/// <summary>
	/// Each lookup here needs the scene object and its components to exist; if Find or GetComponent
	/// returns null, the next member access throws and the remaining setup is skipped.
	/// </summary>
	void Start()
	{
		mPlayObject = GameObject.Find("PlayGameController");
		mPlayController = mPlayObject.GetComponent<csPlayGameController>();
		mInfoController = mPlayObject.GetComponent<csGameInfoController>();
		mCharController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();

		// Companions are optional, so each one is set up only when the play controller holds a
		// reference to it.
		if(mPlayController.mGirlObject != null)
		{
			mPlayController.mGirlObject.GetComponent<csMonsterNavAni>().mStartPosition = mCharController.mPlayerStartTile;
			mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mListener = mPlayController.mGirlObject.GetComponent<csCharacterFollow>();
		}
		if(mPlayController.mBreadManObject != null)
		{
			mPlayController.mBreadManObject.GetComponent<csMonsterNavAni>().mStartPosition = mCharController.mPlayerStartTile;
			mPlayController.mBreadManObject.GetComponent<csCharacterFollow>().mListener = mPlayController.mBreadManObject.GetComponent<csCharacterFollow>();
		}
		
		if(mPlayController.mSubBoyObejct != null)
		{
			mPlayController.mSubBoyObejct.GetComponent<csMonsterNavAni>().mStartPosition = mCharController.mPlayerStartTile;
			mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mListener = mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>();
		}

		// 디자이너님을 만났던가?
		string metDesigner = csPlayerSecure.GetInstance().GetString("DesignerRoomKey");
		if( metDesigner == "Y" )
		{
			// 아직 아이템 생성 전일 경우 생성해준다.
			string resultGetCount = mInfoController.ItemCount("item_4_7_special_room_key");
			// The count is compared as a string, so only exactly "0" adds the key; once it has
			// been added, the count is no longer "0" and the grant does not repeat.
			if( resultGetCount == "0" )
				mInfoController.AddItemCount("item_4_7_special_room_key", "1");
		}
		
		// Runs last so overrides can rely on every cached controller.
		CustomStart();
	}

	// Update is called once per frame
	void Update()
	{
		CustomUpdate();
	}
	
	public virtual void CustomStart(){}
	public virtual void CustomUpdate(){}
}
