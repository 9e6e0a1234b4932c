using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A monster of the side-scroll chase on map 2_6. While misPlay is set it walks mSpeed units a
/// frame, right when mDirection is true and left otherwise. Touching the cat-form player kills
/// him; touching the bread man tells the listener "OnCollision".
/// </summary>
public class csNyangkkoController : MonoBehaviour
{
	public bool misPlay = false;
	public float mSpeed = 0.01f;
	public bool mDirection = true;
	public csEventReceiver mListener;

	private csPlayGameController mPlayController;

	void Start()
	{
		mPlayController = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>();
	}

	void Update()
	{
		if(!misPlay)
			return;

		Vector2 pos = transform.position;
		if(mDirection)
			pos.x += mSpeed;
		else
			pos.x -= mSpeed;
		transform.position = pos;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		csCharacterNyangkkoController _player = coll.gameObject.GetComponent<csCharacterNyangkkoController>();
		if(_player != null)
		{
			if(_player.enabled)
			{
				// The monster stops where it caught the player.
				misPlay = false;
				_player.CharacterDie();
			}
		}
		else if(coll.gameObject == mPlayController.mBreadManObject && mListener != null)
		{
			mListener.Listener("OnCollision", null);
		}
	}
}
