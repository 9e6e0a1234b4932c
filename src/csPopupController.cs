using UnityEngine;

/// <summary>
/// Only holds the message popup reference. Start and Update do nothing.
/// </summary>
public class csPopupController : MonoBehaviour
{
    public csPopupMessage mMessageController;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
