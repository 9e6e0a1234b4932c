/*
 * Provides parameterless methods that report fight progress to mListener ("FightEnd",
 * "ZombieDie"), play the battle sound, show mBrokenWindow, and destroy this object or its parent.
 */
using UnityEngine;

public class csEvent_2_4_Fight : MonoBehaviour
{
    public GameObject mBrokenWindow;
    public csEventReceiver mListener;
	
    public void DestroyObj()
    {
        mListener.Listener("FightEnd", null);
    }

    public void FightSound()
    {
        AudioController.Play("sound_0_36_battle");
    }

    public void ThrowEnd()
    {
        mListener.Listener("ZombieDie", null);
    }

    public void DestroyHooligan()
    {
        Destroy(this.gameObject);
    }

    public void BrokenWindow()
    {
        mBrokenWindow.SetActive(true);
    }

    public void BallEffectDestroy()
    {
        Destroy(gameObject.transform.parent.gameObject);
        // Looks up the controller by the scene object name "PlayGameController" on each call and
        // shows the keypad again after the effect is removed.
        GameObject.Find("PlayGameController").GetComponent<csPlayGameController>().ShowKeyPad();
    }

    public void ZombieDie()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }
}
