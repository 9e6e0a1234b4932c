/*
 * Counts how many movable objects sit on their target tiles. The total is kept as a string under
 * Map_4_6_SetGame, a key shared by every instance of this class. Each PositionCheck adds or
 * removes this object's share, and reaching 10 plays a sound and sends SetGameClear to
 * mTileListener.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_6_MoveObject : csEventObjectBase 
{
	public csEventReceiver mTileListener = null;

	private csMoveableObject mMoveCom = null;
	/// <summary>
	/// When mEndIndex_2 is zero, the target is the single tile mEndIndex_1. Otherwise any tile on
	/// row mEndIndex_1.y with x from mEndIndex_1.x to mEndIndex_2.x counts; for example, (2,3) to
	/// (5,3) accepts (4,3).
	/// </summary>
	public Vector2 mEndIndex_1 = Vector2.zero;
	public Vector2 mEndIndex_2 = Vector2.zero;
	
	/// <summary>
	/// True while this object is counted, so repeated checks on the same tile add at most one.
	/// </summary>
	public bool mIsCheck = false;
	public override void CustomStart() 
	{
		mMoveCom = gameObject.GetComponent<csMoveableObject> ();

		string strData = mInfoController.GetStringData ("Map_4_6_SetGame");
		// Resets the counter to 0 on start unless it already reached 10, so later int.Parse calls
		// read a number.
		if(strData != "10")
		{
			mInfoController.SetStringData ("Map_4_6_SetGame", "0");
		}
	}

	public override void Listener(string _tag, Dictionary<string, string> _info) 
	{
		if(_tag == "PositionCheck")
		{
			if(mEndIndex_2 == Vector2.zero)
			{
				if(mMoveCom.mCurrentIndex == mEndIndex_1)
				{
					if(mIsCheck == false)
					{
						string strCount = mInfoController.GetStringData("Map_4_6_SetGame");
						int nCount = int.Parse(strCount);

						nCount++;
						mInfoController.SetStringData("Map_4_6_SetGame", nCount.ToString());

						mIsCheck = true;

						SetGameCheck();
					}
				}
				else
				{
					if(mIsCheck == true)
					{
						string strCount = mInfoController.GetStringData("Map_4_6_SetGame");
						int nCount = int.Parse(strCount);

						// Keeps the shared counter from going below zero.
						if(nCount != 0)
						{
							nCount--;
							mInfoController.SetStringData("Map_4_6_SetGame", nCount.ToString());
						}

						mIsCheck = false;
					}
				}
			}
			else
			{
				if(mIsCheck == false)
				{
					if(mMoveCom.mCurrentIndex.y == mEndIndex_1.y &&
					   mMoveCom.mCurrentIndex.x >= mEndIndex_1.x && mMoveCom.mCurrentIndex.x <= mEndIndex_2.x)
					{

						string strCount = mInfoController.GetStringData("Map_4_6_SetGame");
						int nCount = int.Parse(strCount);
						
						nCount++;
						mInfoController.SetStringData("Map_4_6_SetGame", nCount.ToString());

						mIsCheck = true;
						SetGameCheck();
					}
				}
				else
				{
					if(mMoveCom.mCurrentIndex.y != mEndIndex_1.y ||
					   mMoveCom.mCurrentIndex.x < mEndIndex_1.x || mMoveCom.mCurrentIndex.x > mEndIndex_2.x )
					{
						string strCount = mInfoController.GetStringData("Map_4_6_SetGame");
						int nCount = int.Parse(strCount);
						
						if(nCount != 0)
						{
							nCount--;
							mInfoController.SetStringData("Map_4_6_SetGame", nCount.ToString());
						}
						mIsCheck = false;
					}
				}
			}
			Debug.Log(mInfoController.GetStringData("Map_4_6_SetGame"));
		}
	}
	private void SetGameCheck()
	{
		string strCount = mInfoController.GetStringData("Map_4_6_SetGame");
		int nCount = int.Parse(strCount);

		if(nCount == 10)
		{
			AudioController.Play("sound_4_134_tessaah_scissor_cutting_paper");
			mTileListener.Listener("SetGameClear", null);
		}
	}
}
