using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The thrown drink: flies to mTargetPos while mIsPlay is set, then tells the listener
/// "ZombieRecovery" and disappears.
/// </summary>
public class csDrinkMove : MonoBehaviour
{
	public Vector3 mTargetPos = Vector3.zero;
	public csEventReceiver mListener;
	public bool mIsPlay = false;
	public float mSpeed = 3.0f;

	void Update()
	{
		if(!mIsPlay)
			return;

		transform.position = Vector2.MoveTowards(transform.position, mTargetPos, Time.deltaTime * mSpeed);

		if(Vector2.Distance(transform.position, mTargetPos) <= 0.01f)
		{
			mIsPlay = false;
			if(mListener != null)
			{
				mListener.Listener("ZombieRecovery", null);
			}
			Destroy(gameObject);
		}
	}
}
