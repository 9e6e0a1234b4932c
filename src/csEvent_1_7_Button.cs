/*
 * Pressing the button shows a message until "RoomMoveKeybordOn" is set. After that it opens the
 * room-move popup and hides the keypad.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_7_Button : csEventObjectBase
{
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if( _tag == "ACTION" )
		{
			AudioController.Play("sound_1_103_jdoe_pressing_spacebar");
			string aKeybordOn = mInfoController.GetStringData( "RoomMoveKeybordOn" ) ;
			if( aKeybordOn == string.Empty )
			{
				mPlayController.ShowMessagePopup( LO.String( "text_1_7_1" ) , this , string.Empty ) ;
			}
			else
			{
				mPlayController.mRoomMovePopup.SetActive( true ) ;
				mPlayController.HideKeyPad() ;
			}
		}
	}
}
