/*
 * Shows a full-screen cover by switching its sprite to black or white and firing Animator
 * triggers, turning its collider on while the cover is up. The Done methods pass completion back
 * to mController.
 */
using UnityEngine;

public class csBlackCoverComponent : csEventReceiver
{
	public csPlayGameController mController;
    public Animator mAnimator;
	public csEventReceiver mListener;
	// Use this for initialization
	void Start()
    {
        // Cached here, so ShowAnimation, ShowWhiteAnimation and PlayFadeAnimation need Start to
        // have run first.
        mAnimator = gameObject.GetComponent<Animator>();
        mAnimator.SetTrigger("StartEnable");
    }

	// Update is called once per frame
	void Update()
    {
	
	}
    public void ShowWhiteAnimation()
    {
        UISprite sp = gameObject.GetComponent<UISprite>();
        sp.spriteName = "white_cover";
        gameObject.GetComponent<Collider>().enabled = true;
        mAnimator.SetTrigger("EnableCover");
    }
    public void ShowAnimation()
    {
        UISprite sp = gameObject.GetComponent<UISprite>();
        sp.spriteName = "black_cover";
        gameObject.GetComponent<Collider>().enabled = true;
        mAnimator.SetTrigger("EnableCover");
    }
    public void HideAnimation()
    {
        Animator ani = gameObject.GetComponent<Animator>();
        ani.SetTrigger("DisableCover");
    }
    public void ShowAnimationDone()
    {
        mController.BlackCoverEnableDone();
    }
    public void HideAnimationDone()
    {
        // The collider comes off only here, once hiding has finished, so it stays on for the whole
        // hide animation.
        gameObject.GetComponent<Collider>().enabled = false;
        mController.BlackCoverDisableDone();
    }
    public void PlayFadeAnimation(csEventReceiver _listener = null)
    {
        // A later call replaces the stored listener, and calling with no argument stores null.
        mListener = _listener;
         gameObject.GetComponent<Collider>().enabled = true;
        mAnimator.SetTrigger("FadeEventCover");
    }
}
