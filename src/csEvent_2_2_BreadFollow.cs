/*
 * Forwards an ACTION on this tile to mReceiver as "AskFollow", leaving the follow question to the
 * receiver.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_2_2_BreadFollow : csEventObjectBase
{
    public csEventReceiver mReceiver;

	public csEvent_2_2_BreadFollow()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
        if (_tag == "ACTION")
        {
            mReceiver.Listener("AskFollow", null);
        }
	}
}
