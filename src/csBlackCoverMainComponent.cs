using UnityEngine;

public class csBlackCoverMainComponent : MonoBehaviour
{
	/// <summary>
	/// While enabled, this collider blocks input from passing through the black cover.
	/// </summary>
	public BoxCollider mCollider;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	public void HideAction()
	{

	}

	public void EnableBlockingBox()
	{
		mCollider.enabled = true;

	}

	public void DisableBlockingBox()
	{
		mCollider.enabled = false;
	}

}
