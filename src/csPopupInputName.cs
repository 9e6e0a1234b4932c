using UnityEngine;

/// <summary>
/// Name entry popup. The name is saved as Hero_Name, and the optional listener is told with the tag
/// given when shown.
/// </summary>
public class csPopupInputName : MonoBehaviour
{
    public UIInput mUiInput;
    public int mMaxLength;
    public csEventReceiver mListenerObject;
    public string mTag = string.Empty;

    string mHeroName = string.Empty;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so Done saves whatever the label shows at that moment, cut to the
        // length the popup was shown with.
        mHeroName = mUiInput.label.text;
        if (mHeroName.Length > mMaxLength)
            mHeroName = mHeroName.Substring(0, mMaxLength);
    }

    //ButtonActionClose
    public void ButtonActionClose()
    {
        // The play controller is found by object name, so renaming that object makes this throw.
        GameObject _controller = GameObject.Find("PlayGameController");
        csPlayGameController _playController = _controller.GetComponent<csPlayGameController>();
        _playController.ShowKeyPad();
        this.gameObject.SetActive(false);
        AudioController.Play("sound_0_09_ui_click");
    }

    //ButtonActionDone
    public void ButtonActionDone()
    {
        GameObject _controller = GameObject.Find("PlayGameController");
        csPlayGameController _playController = _controller.GetComponent<csPlayGameController>();
        _playController.ShowKeyPad();
        // Hiding first is harmless because mHeroName already holds the name.
        this.gameObject.SetActive(false);
        //이름을 저장하는 부분 
        //InputLabel.text 여기에 있는 이름을 저장
        csGameInfoController _gameInfoController = GameObject.Find("PlayGameController").GetComponent<csGameInfoController>();
        _gameInfoController.SetStringData("Hero_Name", mHeroName);
        if (mListenerObject != null)
        {
            // The listener gets only the tag, with null info.
            mListenerObject.Listener(mTag, null);
        }
        AudioController.Play("sound_0_09_ui_click");
    }

    //ShowInputNamePopup
    public void ShowInputNamePopup(int _maxLength, csEventReceiver _listener = null, string _tag = "")
    {
        mTag = _tag;
        mMaxLength = _maxLength;
        mListenerObject = _listener;
        this.gameObject.SetActive(true);
    }

    //IntpuName
    public void IntpuName()
    {
        // Saves at once, so the name is stored even if the popup is later closed without Done; it
        // is cut to the popup's length as for Done.
        mHeroName = mUiInput.label.text;
        if (mHeroName.Length > mMaxLength)
            mHeroName = mHeroName.Substring(0, mMaxLength);
        csGameInfoController _gameInfoController = GameObject.Find("PlayGameController").GetComponent<csGameInfoController>();
        _gameInfoController.SetStringData("Hero_Name", mHeroName);
    }

    //StartAnimationDone
    public void StartAnimationDone() //에니메이션이 끝나면
    {
 
    }
}
