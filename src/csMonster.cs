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
				// Cleared first so contact triggers only once while the player stays in range.
				mIsPlaying = false;
				csCharacterController _Controller = mPlayerObject.GetComponent<csCharacterController>();
				// Only a player with mIsEnable set is killed.
				if (_Controller.mIsEnable)
				{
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
