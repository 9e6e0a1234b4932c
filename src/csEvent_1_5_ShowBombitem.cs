/*
 * Each touch opens the bomb item popup through the play controller's mBombPopup, with no state or
 * follow-up.
 */
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_5_ShowBombItem : csEventObjectBase
{
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag == "ACTION")
        {
            mPlayController.mBombPopup.ShowBombItemPopup();
        }
    }
}
