using UnityEngine;

public class csAnimationSound : MonoBehaviour {

	public string mSoundName;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void SoundPlay ()
	{
		// A null name returns early; any other name also returns without playing anything.
		if( mSoundName == null ) {
			return;
		}
	}
}
