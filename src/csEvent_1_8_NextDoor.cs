/*
 * Opens a wall door after three bangs. While "Hero_Name" is set and "Map_1_8_NextDoor" is empty,
 * each ACTION plays a sound and adds to a counter. At three, it shows and animates the door, turns
 * this event into a "DOOR" and sets the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_8_NextDoor : csEventObjectBase
{
	public GameObject mDoor ;
	/// <summary>
	/// This counter is kept only in memory and starts at zero for each instance.
	/// </summary>
	private int mActionCount ;
	
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if( _tag == "ACTION" )
		{
			string aOpen = mInfoController.GetStringData( "Map_1_8_NextDoor" ) ;
			string aName = mInfoController.GetStringData( "Hero_Name" ) ;
			
			// Nothing happens before a name has been entered or after the door has opened.
			if( aName != string.Empty && aOpen == string.Empty )
			{
				AudioController.Play("sound_1_105_bjones_wall_bang");
				mActionCount ++ ;
				if( mActionCount >= 3 )
				{
					Animator aAnim = mDoor.GetComponent<Animator>() ;
					mDoor.SetActive( true ) ;
					aAnim.SetTrigger( "Open" ) ;
					gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR" ;
					mInfoController.SetStringData( "Map_1_8_NextDoor" , "Y" ) ;
				}
			}
		}
	}
}
