/*
 * Base receiver whose Listener ignores all tags; subclasses override it.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEventReceiver : MonoBehaviour {

    public virtual void Listener(string _tag = "" , Dictionary<string , string> _info = null)
    {
        
    }
}
