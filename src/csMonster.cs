using UnityEngine;

public class csMonster : MonoBehaviour 
{
	public GameObject mPlayerObject;
	public bool mIsPlaying = true;
	public string mMonsterKey = string.Empty;
	public float mDistance = 0.1f;

	void Start () 
	{
		// The sound plays only when a key is set.
		if( mMonsterKey != string.Empty )
		{
			AudioController.Play( mMonsterKey );
		}
	}
	
	void Update () 
	{
		if (mPlayerObject != null && mIsPlaying)
		{
			float dis = Vector2.Distance (gameObject.transform.position, mPlayerObject.transform.position);

			if (dis < mDistance)
			{
				csCharacterController _Controller = mPlayerObject.GetComponent<csCharacterController>();
				// Only a player with mIsEnable set is killed, and only that kill stops the contact
				// checks; touched while he is not, the monster kills him later.
				if (_Controller.mIsEnable)
				{
					mIsPlaying = false;
					_Controller.CharacterDie("Default", 0.3f, false);
				}
			}
		}
	}

	public void StopMonsterSound()
	{
		AudioController.Stop (mMonsterKey);
	}

	public void OnDisable()
	{
		// Stops the monster's sound when disabled, but only if a key is set and it is playing.
		if( mMonsterKey != string.Empty )
		{
			if( AudioController.IsPlaying(mMonsterKey) == true )
			{
				AudioController.Stop( mMonsterKey );
			}
		}
	}

	private void OnDestroy()
	{
	}
}
