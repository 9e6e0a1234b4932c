/*
 * Kills the player when a monster comes within mDistanceOffset of it, and keeps the monster
 * sprite's animator facing in step with whichever navigator the object carries. Update takes the
 * direction from csMonsterNav when present, otherwise from csMonsterNavAni, and SetTrigger
 * forwards only changes. A sound keyed by mMonsterKey is stopped on disable.
 */
using UnityEngine;

public class csMonsterDirection : MonoBehaviour 
{
	public GameObject 	mPlayerObject;

	public bool 		mIsPlaying = true;
	public string 		mCurrentDirection = string.Empty;
	public csMonsterNav mCharNav;
	public csMonsterNavAni mCharNavAni;
	public string 		mMonsterKey = string.Empty;
	public GameObject 	mMonsterSprite;

	public float 		mDistanceOffset = 0.1f;
	public string 		mPlayerKillSound = string.Empty;


	
	void Start () 
	{
		AudioController.Play (mMonsterKey);
		
		if(mMonsterKey != string.Empty)
		{
			AudioController.Play (mMonsterKey);
		}
		
		mCharNav = gameObject.GetComponent<csMonsterNav>();
		mCharNavAni = gameObject.GetComponent<csMonsterNavAni>();
	}
	
	void Update() 
	{
		if(mPlayerObject != null && mIsPlaying == true)
		{
			float dis = Vector2.Distance(gameObject.transform.position, mPlayerObject.transform.position);
			
			if(dis < mDistanceOffset)
			{
				csCharacterController chaController = mPlayerObject.GetComponent<csCharacterController>();
				
				if(chaController.mIsEnable == true)
				{
					// Clearing mIsPlaying first makes the kill happen once; later frames skip both
					// the distance check and the direction updates.
					mIsPlaying = false;
					chaController.CharacterDie("Default", 0.1f, false);

					// 플레이어 사운드 키
					if (mPlayerKillSound != string.Empty) {
						AudioController.Play (mPlayerKillSound);
					}
				}
			}
			
			if(mCharNav != null)
				SetTrigger(mCharNav.mCurrentDirection);
			else
				SetTrigger(mCharNavAni.mCurrentDirection);
		}
	}
	
	public void SetTrigger(string _direction)
	{
		if(_direction != mCurrentDirection)
		{
			mCurrentDirection = _direction;
			Animator animator = mMonsterSprite.GetComponent<Animator>();    
			animator.SetTrigger(mCurrentDirection);
		}
	}
	
	public void OnDisable()
	{
		if(mMonsterKey != string.Empty && AudioController.IsPlaying (mMonsterKey))	{
			AudioController.Stop (mMonsterKey);
		}
	}
	
	void OnDestroy()
	{
	}
}
