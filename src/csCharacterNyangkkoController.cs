/*
 * Drives a side-scrolling character that walks left or right between fixed x limits, jumps with a
 * decaying upward speed, and hands control back when it reaches one of two door points. Each
 * frame, Update reads the gamepad state through CheckInputState, moves the body, picks an animator
 * trigger through SetAnimator and then checks the doors. Reaching a door calls Setting, which
 * disables the csCharacterNyangkkoController on the player object, enables its
 * csCharacterController and reactivates the followers, after which the play controller is told to
 * load the next map.
 */
using UnityEngine;

public class csCharacterNyangkkoController : MonoBehaviour 
{	
	public string mInputString = "Default";
	
	/// <summary>
	/// Name of the last animator trigger fired; SetAnimator compares against it so a trigger is
	/// sent only when it changes. Because it starts as "DOWN", an early request for "DOWN" fires
	/// nothing.
	/// </summary>
	public string mCharacterDirection = "DOWN";
	/// <summary>
	/// Last horizontal facing, changed only while a direction is held, so releasing input plays
	/// that facing's idle trigger, for example "LEFT_idle".
	/// </summary>
	public string mCurrCharDirection = "DOWN";
	public string mAgoDirection = string.Empty;

	private float mSpeed = 2.0f;
	private Vector2 mLeftDoor = new Vector2(1.12f, -2.08f);
	private Vector2 mRightDoor = new Vector2(5.92f, -2.08f);
	
	private Animator mCharAnim;
	private csGameJoyPadController mGamePadController;

	public float mJumpSpeed;

	public csPlayGameController mPlayController;
	public bool mIsJump;

	// Use this for initialization
	void Start () 
	{	
		mCharAnim = gameObject.GetComponentInChildren<Animator>();
		// The gamepad is taken from the csCharacterController on the same object, so that
		// component must be present when Start runs.
		mGamePadController = gameObject.GetComponent<csCharacterController>().mGamePadController;
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		// 캐릭터 회전 초기화
		Quaternion rotationZero = new Quaternion(0,0,0,0);
		transform.rotation = rotationZero;
		
		
		// 키입력 가져오기
		CheckInputState();

		
		if(!mInputString.Equals("Default"))
		{
			// 좌 우 이동 처리
			if(mInputString.Equals("LEFT"))
			{
				Vector2 position = (Vector2)gameObject.transform.position;
				position.x -= Time.deltaTime * mSpeed;

				// 문 (X = 0.32)
				if(position.x >= 0.32f)
					gameObject.transform.position = (Vector3)position;
			}
			else if(mInputString.Equals("RIGHT"))
			{
				Vector2 position = (Vector2)gameObject.transform.position;
				position.x += Time.deltaTime * mSpeed;
				
				// 문 (X = 7.04f)
				if(position.x <= 7.04f)
					gameObject.transform.position = (Vector3)position;
			}
		
			if(mIsJump)
			{		
				SetAnimator(mCurrCharDirection);
			}
			else
			{
				SetAnimator(mCurrCharDirection);
			}
		}
		else
		{
			SetAnimator(mCurrCharDirection + "_idle");
		}
		
		// 점프
		if(mJumpSpeed > 0)
		{
			// Upward speed falls by a fixed 0.05 per frame, whatever the frame time, so a jump
			// started at 5.0 keeps rising for about 100 frames.
			Vector2 position = (Vector2)gameObject.transform.position;
			position.y += Time.deltaTime * mJumpSpeed; 
			gameObject.transform.position = (Vector3)position;
			mJumpSpeed -= 0.05f;
		}
		
		// 문 접촉 처리
		float offset = 0.2f;
		// Within 0.2 units of either door point, this mode ends and the play controller receives
		// the map coordinates paired with that door; "DOWN_idle" is then set so the character
		// faces down.
		if(Vector2.Distance(mLeftDoor, (Vector2)transform.position) <= offset)
		{
			Setting();
			
			mPlayController.ResetNextMap(new Vector2(3, 6));
			SetAnimator("DOWN_idle");
		}
		else if(Vector2.Distance(mRightDoor, (Vector2)transform.position) <= offset)
		{
			Setting();

			mPlayController.ResetNextMap(new Vector2(18, 6));
			SetAnimator("DOWN_idle");
		}
	}
	
	/// <summary>
	/// Tears down this mode: it destroys the current bread man object, zeroes gravity, disables the
	/// player's BoxCollider2D and switches the player object from this controller to
	/// csCharacterController. Followers are re-enabled with the girl leading when she exists;
	/// otherwise the sub boy leads.
	/// </summary>
	void Setting()
	{
		// 베  초기화
		Destroy(mPlayController.mBreadManObject);
		mPlayController.mBreadManObject = null;
		
		gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
		mPlayController.mPlayerObject.GetComponent<BoxCollider2D>().enabled = false;
		
		//Player 활성화, 날 비
		mPlayController.mPlayerObject.GetComponent<csCharacterNyangkkoController>().enabled = false;
		mPlayController.mPlayerObject.GetComponent<csCharacterController>().enabled = true;
		
		if(mPlayController.mGirlObject != null)
		{
			// 허니 활성화
			mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mNyangkkoPlay = false;
			mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mIsPlay = true;
			mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mFirst = true;
			
			if(mPlayController.mSubBoyObejct != null)
			{
				mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mNyangkkoPlay = false;
				mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mIsPlay = true;
				mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mFirst = false;
			}
		}
		else if(mPlayController.mSubBoyObejct != null)
		{
			// 1인4각
			mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mNyangkkoPlay = false;
			mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mIsPlay = true;
			mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mFirst = true;
		}
	}
	
	/// <summary>
	/// Disabling runs this too, so the gravity and collider reset also takes effect when the
	/// component is turned off outside Setting.
	/// </summary>
	void OnDisable()
	{
		gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
		mPlayController.mPlayerObject.GetComponent<BoxCollider2D>().enabled = false;
	}
	
	
	public void CheckInputState()
	{
		if(mGamePadController.mState == "LEFT")
		{
			mInputString = "LEFT";
		}
		else if(mGamePadController.mState == "RIGHT")
		{
			mInputString = "RIGHT";
		}
		else
		{		
			mInputString = "Default";
		}
		
		// Only a held direction updates the facing, and mAgoDirection keeps the facing that came
		// before it.
		if(!mInputString.Equals("Default"))
		{
			mAgoDirection = mCurrCharDirection;
			mCurrCharDirection = mInputString;
		}
	}
	
	private void SetAnimator(string _Direction)
	{
		if(_Direction == mCharacterDirection)
			return;
		
		mCharacterDirection = _Direction;
		mCharAnim.SetTrigger(_Direction);
	}
	
	public void CharacterDie(float _timer = 0.5f)
	{
		mPlayController.SettingEnableKeyPad(false);
		mPlayController.HideKeyPad();
		
		mCharAnim.SetTrigger("Die");
		// Invoke finds the method by its name, so renaming GameOverNotify stops the game over
		// panel from appearing after _timer seconds.
		Invoke("GameOverNotify", _timer);
	}
	
	public void GameOverNotify()
	{
		mPlayController.ShowGameOverPanel(false);
	}

	public void Jump()
	{
		// The mIsJump guard allows a single jump for as long as the flag stays set.
		if(!mIsJump)
		{
			AudioController.Play ("sound_2_107_martian_cartoon_poppyup_appearances1");
			mJumpSpeed = 5.0f;
			mIsJump = true;
		}
	}

}
