/*
 * Highlights the on-screen direction pad under the player's touch and routes the two action
 * buttons and the pad's visibility during play. Each frame Update casts the first touch from the
 * UI camera and maps the name of the hit collider to a direction string. It passes that string to
 * SettingColorButton, which recolors the four button sprites only when the direction differs from
 * mState. ShowKeyPad shows both button groups after a short delay. CompulsionPadControlEnable can
 * turn that off, so that later show requests do nothing while the pad stays hidden.
 */
using UnityEngine;

public class csGameJoyPadController : MonoBehaviour
{
    public Camera mUICamera;
    public SpriteRenderer mBtn_Up;
    public SpriteRenderer mBtn_Down;
    public SpriteRenderer mBtn_Left;
    public SpriteRenderer mBtn_Right;
    public csPlayGameController mPlayController;
    public GameObject mButtonListLeft;
    public GameObject mButtonListRight;

    /// <summary>
    /// Last direction applied to the sprites. It is compared with each frame's result so colors are
    /// rewritten only on a change; empty means no button is held.
    /// </summary>
    public string mState = string.Empty;
    /// <summary>
    /// When false, ShowKeyPad does nothing. It is set through CompulsionPadControlEnable.
    /// </summary>
    public bool mEnableJoyPad = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        string _state = string.Empty;

        string sl = Input.touchCount.ToString();

        if (Input.touchCount > 0)
        {
            // Only the first touch counts, so a second finger on another button does not change
            // the direction.
            Touch touch = Input.GetTouch(0);
            Vector3 p = mUICamera.ScreenToWorldPoint(touch.position);

            // A ray with zero direction acts as a point test and returns the 2D collider that
            // contains p, if any.
            RaycastHit2D hit = Physics2D.Raycast(p, Vector2.zero);

            if (hit.collider != null)
            {
                // The direction comes from the collider's GameObject name, so a renamed button in
                // the scene stops registering and falls to the empty case.
                if (hit.collider.name == "ui_gameplay_right_btn")
                {
                    _state = "RIGHT";
                }
                else if (hit.collider.name == "ui_gameplay_left_btn")
                {
                    _state = "LEFT";
                }
                else if (hit.collider.name == "ui_gameplay_up_btn")
                {
                    _state = "UP";
                }
                else if (hit.collider.name == "ui_gameplay_under_btn")
                {
                    _state = "DOWN";
                }
                else
                {
                    _state = string.Empty;
                }
            }
            else
            {
                _state = string.Empty;
            }
        }
        else
        {
            _state = string.Empty;
        }

        // Called every frame, including with an empty state when nothing is touched, so all four
        // buttons reset once the finger lifts.
        SettingColorButton(_state);
    }

    public void SettingColorButton(string _state)
    {
        if (_state == mState) //같으면 상관없다
        {
            return;
        }
        mState = _state;
        // All four sprites are reset before one is highlighted, so the previous button loses its
        // highlight; an empty or unknown state leaves all four reset.
        mBtn_Up.color = new Color(255, 255, 255, 255);
        mBtn_Down.color = new Color(255, 255, 255, 255);
        mBtn_Left.color = new Color(255, 255, 255, 255);
        mBtn_Right.color = new Color(255, 255, 255, 255);
        if (mState == "UP")
        {
            mBtn_Up.color = new Color(0, 255, 0, 255);
        }
        else if (mState == "DOWN")
        {
            mBtn_Down.color = new Color(0, 255, 0, 255);
        }
        else if (mState == "LEFT")
        {
            mBtn_Left.color = new Color(0, 255, 0, 255);
        }
        else if (mState == "RIGHT")
        {
            mBtn_Right.color = new Color(0, 255, 0, 255);
        }
    }

    //ButtonAction_A
    public void ButtonAction_A()
    {
       
        //캐릭터에 Action이 있는지 확인한다
        //보이는 캐릭터의 상태에 따라 다르
        csCharacterController _characterController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();
        // Checked in order: the bomb controller wins first, then the regular character if its
        // component is enabled, and otherwise the other character component on the same player
        // object jumps.
        if (_characterController.mIsBoom)
        {
            csBombPlayerController _bombPlayerController = mPlayController.mPlayerObject.GetComponent<csBombPlayerController>();
            _bombPlayerController.ActionButton();
        }
        else if(_characterController.enabled)
        {
            _characterController.CharacterAction();
        }
        else
        {
            csCharacterNyangkkoController _nyangkko = mPlayController.mPlayerObject.GetComponent<csCharacterNyangkkoController>();
            _nyangkko.Jump();
        }
    }

    //ButtonAction_B
    public void ButtonAction_B()
    {
        //인벤토리 버튼과 같은기능을 하도록 한다
        mPlayController.ShowInventory();

    }

    //ShowKeyPad
    public void ShowKeyPad()
    {
        if (mEnableJoyPad)
        {
            // The buttons appear 0.2 seconds later, not at once.
            Invoke("TimeDelayShowKeyPad", 0.2f);
        }
    }

    void TimeDelayShowKeyPad()
    {
        mButtonListLeft.SetActive(true);
        mButtonListRight.SetActive(true);
    }

    //HideKeyPad
    public void HideKeyPad()
    {
        // Cancelling first stops a ShowKeyPad issued under 0.2 seconds earlier from bringing the
        // buttons back after this hide.
        CancelInvoke("TimeDelayShowKeyPad");
        mButtonListLeft.SetActive(false);
        mButtonListRight.SetActive(false);
    }

    //MissionClear로 인한 컨트럴패드 컨트롤러블
    public void CompulsionPadControlEnable(bool _enable)
    {
        // Passing true only re-allows showing; the pad stays hidden until the next ShowKeyPad.
        mEnableJoyPad = _enable;
        if (!_enable)
        {
            HideKeyPad();
        }
    }
}
