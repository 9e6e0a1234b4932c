/*
 * Plays only a switch sound on ACTION and changes no flags or objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_8_EmptyDoor : csEventObjectBase
{
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if( _tag == "ACTION" )
		{
			AudioController.Play("sound_1_106_cbrown_light_switch_on_wall");
		}
	}
}
