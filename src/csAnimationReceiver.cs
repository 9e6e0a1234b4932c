using UnityEngine;
/// <summary>
/// Forwards an animation event to a listener under a fixed tag.
/// </summary>
public class csAnimationReceiver : MonoBehaviour {

    public csEventReceiver mListener;
    public string mTag = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AnimationEventType()
    {
        // With no listener set, the event is silently dropped.
        if(mListener != null)
        {
            mListener.Listener(mTag);
        }
    }
}
