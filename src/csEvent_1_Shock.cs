/*
 * Kills the player while this object is active and the character stands on a straight segment of
 * tiles between mStartPos and mEndPos. CustomUpdate compares the character's current tile index
 * against the segment on each call. ActiveFalse notifies mReceiver with "END" and deactivates the
 * object, which stops the check.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_Shock : csEventObjectBase
{
    public csEventReceiver mReceiver;
    public Vector2 mStartPos = Vector2.zero;
    public Vector2 mEndPos = Vector2.zero;
    /// <summary>
    /// True means the segment runs along x on row mEndPos.y; false means it runs along y on column
    /// mEndPos.x. The bounds are inclusive and need the start to be no greater than the end on the
    /// varying axis, e.g. start (2,5) and end (6,5) hit at (4,5).
    /// </summary>
    public bool mHorizon = true;

	public csEvent_1_Shock()
	{

	}

	public override void CustomUpdate()
    {
        if (this.gameObject.activeSelf == true)
        {
            Vector2 mCharPos = mCharController.mCurrentIndex;

            if (mHorizon)
            {
                if (mEndPos.y == mCharPos.y && mStartPos.x <= mCharPos.x && mEndPos.x >= mCharPos.x)
                {
                    mCharController.CharacterDie();
                    AudioController.Play("sound_0_27_electrical_shock_zap");
                }
            }
            else
            {
                if (mEndPos.x == mCharPos.x && mStartPos.y <= mCharPos.y && mEndPos.y >= mCharPos.y)
                {
                    mCharController.CharacterDie();
                     AudioController.Play("sound_0_27_electrical_shock_zap");
                }
            }
        }
    }

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{

	}

    public void ActiveFalse()
    {
        mReceiver.Listener("END", null);
        this.gameObject.SetActive(false);
    }
}
