using UnityEngine;

/// <summary>
/// 애니메이션의 이벤트 액션 호출.
/// </summary>
public class csAnimationEventAction : MonoBehaviour {

	public csEventReceiver mNotifyObject;

	// Use this for initialization
	void Start () {
		// Requires an Animator on this object; otherwise GetComponent returns null and SetTrigger
		// throws.
		Animator anim = gameObject.GetComponent<Animator>();
		anim.SetTrigger ("default");
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void AnimationEventAction ()
	{
		// Without a receiver the animation event is dropped silently.
		if( mNotifyObject != null ) {
			mNotifyObject.Listener ("DispatchAnimationEvent");
		}
	}
}
