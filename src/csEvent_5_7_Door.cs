/*
 * Reports DoorAnimEnd to mListener, skipping it when none is assigned.
 */
using UnityEngine;

public class csEvent_5_7_Door : MonoBehaviour
{
	public csEventReceiver mListener = null;
	public void AnimEnd()
	{
		if (mListener != null)
			mListener.Listener ("DoorAnimEnd", null);
	}
}
