/*
 * Reports OpenEnd to mListener; mListener must be assigned or the call throws.
 */
using UnityEngine;

public class csEvent_5_1_Opendoor : MonoBehaviour
{
	public csEventReceiver mListener = null;

	public void OpenEnd()
	{
		mListener.Listener ("OpenEnd", null);

	}
}
