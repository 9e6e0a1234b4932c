using UnityEngine;

/// <summary>
/// Holds the centre message label and background. It has no behaviour of its own.
/// </summary>
public class csPopupCenterMessage : MonoBehaviour
{
    public UILabel mMessageLabel;
    public UISprite mBackGroundSprite;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
