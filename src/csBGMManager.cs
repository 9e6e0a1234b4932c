/*
 * Keeps one background-music key and plays it through AudioController from a single object that
 * GetInstance creates on first use. PlayBGM swaps the stored key, PauseTimer mutes for a set time,
 * and ResumePlay restarts whatever key is stored, so a key set while muted still starts when the
 * pause ends.
 */
using UnityEngine;

public class csBGMManager : MonoBehaviour
{
    public static csBGMManager _instance = null;
    private bool mEnable = true;

    private string mCurrentPlaySound = string.Empty;

    private void Awake()
    {
        // Keeps the object across scene loads, so the stored key and pause state survive a scene
        // change.
        DontDestroyOnLoad(this.transform.gameObject);
    }

    public static csBGMManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject lNewObject = new GameObject("csBGMManager");

            lNewObject.AddComponent<csBGMManager>();
            _instance = lNewObject.GetComponent<csBGMManager>();
            _instance.CustomInit();
        }

        return _instance;
    }

    public void CustomInit()
    {
        
    }

    public void PlayBGM(string _itemKey = "")
    {
        // Asking for the key already stored does nothing, so the same track is not restarted.
        if (mCurrentPlaySound == _itemKey)
        {
            return;
        }
        if (AudioController.IsPlaying(mCurrentPlaySound))
        {
            AudioController.Stop(mCurrentPlaySound);
        }
        mCurrentPlaySound = _itemKey;
        if (!mEnable)
        {
            return;
        }
        AudioController.Play(mCurrentPlaySound);
    }

    public void PauseTimer(float _time)
    {
        mEnable = false;
        AudioController.Stop(mCurrentPlaySound);
        // CancelInvoke drops any earlier pending resume, so a second pause restarts the countdown.
        // Example: a 5 s pause, then a 3 s pause two seconds later, resumes 5 s after the first
        // call.
        CancelInvoke("ResumePlay");
        Invoke("ResumePlay", _time);
    }

    public void ResumePlay()
    {
        mEnable = true;
        if (mCurrentPlaySound != string.Empty)
        {
            AudioController.Play(mCurrentPlaySound);
        }
    }

    public void CompulsionStopBGM()
    {
        if (AudioController.IsPlaying(mCurrentPlaySound))
        {
            AudioController.Stop(mCurrentPlaySound);
        }
        // Clearing the key means a later PlayBGM with any key, even the previous one, starts
        // playing again.
        mCurrentPlaySound = string.Empty;
    }
}
