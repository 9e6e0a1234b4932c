/*
 * Forwards StartAnimationDone to its csPopupMessage, which sets up the front line and starts
 * typing.
 */
using UnityEngine;

public class csPopupMessageBackground : MonoBehaviour 
{
	public csPopupMessage mMessageController = null;
	
    void Start()
    {
        
    }

    void Update()
    {
    }
    
    public void StartAnimationDone()
    {
        mMessageController.StartAnimationDone();
    }
}
