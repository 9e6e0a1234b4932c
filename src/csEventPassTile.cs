using UnityEngine;
using System.Collections.Generic;

public class csEventPassTile : csEventReceiver {

	public csEventReceiver mTileController;
	public string mTileMessage;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 시작시 이벤트 !
	/// </summary>
	public void StartCustomEvent ()
	{
		if( mTileController != null ) {
		}
	}

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
		// Other tags are ignored, and mTileController must be set or this throws on "PASSTILE".
		if( _tag == "PASSTILE" ) {
			// Forwards mTileMessage as the tag, with no info dictionary.
			mTileController.Listener( mTileMessage );
		}
	}
}
