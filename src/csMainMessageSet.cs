/*
 * Reads three audio and vibration options and switches the matching button to its off state when
 * an option is "N".
 */
using UnityEngine;
using System.Collections.Generic;

public class csMainMessageSet : MonoBehaviour {

    public List<GameObject> mButtonObject = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Buttons 0, 1 and 2 belong to BGM, effects and vibration. An index is used only when its
    /// option is "N", so the list needs that many entries only then. Any other value, including an
    /// unset one, leaves the button unchanged.
    /// </summary>
    public void Setting()
    {
        string bgmValue = csPlayerSecure.GetInstance().GetString("BGM_AudioOption");

        string effectValue = csPlayerSecure.GetInstance().GetString("Effect_AudioOption");
        string vibrationValue = csPlayerSecure.GetInstance().GetString("VibrationOption");

        if(bgmValue == "N")
        {
            Animator anim = mButtonObject[0].GetComponent<Animator>();

            anim.SetTrigger("OffDefault");
        }

        if(effectValue == "N")
        {
            Animator anim = mButtonObject[1].GetComponent<Animator>();

            anim.SetTrigger("OffDefault");
        }

        if(vibrationValue == "N")
        {
            Animator anim = mButtonObject[2].GetComponent<Animator>();

            anim.SetTrigger("OffDefault");
        }
    }
}
