using UnityEngine;

public class csShadowController : MonoBehaviour {
    public UISprite mSpriteComponent;

    int count;

    // Use this for initialization
    void Start () {
        // Start replaces any Inspector-assigned sprite with the UISprite on this same object.
        mSpriteComponent = gameObject.GetComponent<UISprite> ();
    }

    // Update is called once per frame
    void Update () {
        
    }

    /// <summary>
    /// Calling this before Start has run may find no sprite assigned.
    /// </summary>
    public void SetSpriteColor(Color _color){
        mSpriteComponent.color = _color;
    }
}
