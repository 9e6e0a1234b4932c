using UnityEngine;

public class csAnimationDoneListener : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Empty body, so an animation event bound to this method has no effect.
	/// </summary>
	public void StartAnimationDone ()
	{

	}
}
