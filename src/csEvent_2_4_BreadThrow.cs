using UnityEngine;

/// <summary>
/// Animation-event target: ThrowBread forwards to the listener, and SetHide fires the Hide trigger
/// only if mSetHide allows it.
/// </summary>
public class csEvent_2_4_BreadThrow : MonoBehaviour
{
    public bool mSetHide = true;
    public csEventReceiver mListener;

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void ThrowBread()
    {
        mListener.Listener("ThrowBread");
    }

    public void SetHide()
    {
        if (mSetHide)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Hide");
        }
    }
}
