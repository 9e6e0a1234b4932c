/*
 * Plays a special-room background track when the map starts, and does nothing with event
 * notifications.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_4_9_Controller : csEventTileMapBase
{
    // Use this for initialization
    override public void CustomStart()
    {
        csBGMManager.GetInstance().PlayBGM("BGM_4floor_special_room");
    }

    /// <summary>
    /// Every tag and info, including the empty and null defaults, is ignored here.
    /// </summary>
    override public void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {

    }
}
