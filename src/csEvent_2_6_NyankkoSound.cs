using UnityEngine;

/// <summary>
/// Animation-event hooks that play the walk and death sounds.
/// </summary>
public class csEvent_2_6_NyankkoSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void WalkSound()
    {
         AudioController.Play("sound_2_124_ca");
    }

    public void DieSound()
    {
        AudioController.Play("sound_2_108_martian_cartoon_poppyup_appearances2");
    }
}
