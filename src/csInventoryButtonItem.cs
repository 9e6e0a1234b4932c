/*
 * One inventory slot button: a click sends its slot index to the assigned listener, and
 * ItemIsSelected toggles the highlight cover.
 */
using UnityEngine;
using System.Collections.Generic;

public class csInventoryButtonItem : MonoBehaviour
{
    public GameObject mBackgroundCover;
    public UILabel mItemNameLabel;
    public UILabel mItemCountLabel;

    public csEventReceiver mControllerListener;
    public PlayerItemInfo mItemInfo;

    /// <summary>
    /// Sent as the INDEX entry of the InventoyButtonClick event, kept as a string and defaulting to
    /// "0".
    /// </summary>
    public string mCurrentIndex = "0";

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //InventoyButtonClick
    public void ButtonAction()
    {
        // With no listener assigned, a click does nothing.
        if (mControllerListener != null)
        {
            Dictionary<string, string> _info = new Dictionary<string, string>();
            _info.Add("INDEX", mCurrentIndex);
            mControllerListener.Listener("InventoyButtonClick", _info);
        }
    }

    //ItemIsSelected
    public void ItemIsSelected(bool _isSelected)
    {
        mBackgroundCover.SetActive(_isSelected);
    }
}
