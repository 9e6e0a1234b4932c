using UnityEngine;

/// <summary>
/// On the skull monster: kills the player when it reaches him. Turned off (mIsPlaying false or
/// the component disabled) while a cutscene uses the skull.
/// </summary>
public class csSkullKillPlayer : MonoBehaviour
{
	public GameObject mPlayerObject;
	public bool mIsPlaying = true;
	public float mDistance = 0.1f;

	void Update()
	{
		if(mPlayerObject != null && mIsPlaying)
		{
			if(Vector2.Distance(transform.position, mPlayerObject.transform.position) < mDistance)
			{
				csCharacterController _controller = mPlayerObject.GetComponent<csCharacterController>();
				// Only an enabled player dies, and only once.
				if(_controller.mIsEnable)
				{
					mIsPlaying = false;
					_controller.CharacterDie("Default", 0.3f, false);
				}
			}
		}
	}
}
