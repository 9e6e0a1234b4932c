/*
 * Ends the jump of any object that collides with this one, except the bread man clone, by zeroing
 * mJumpSpeed and clearing mIsJump on its csCharacterNyangkkoController.
 */
using UnityEngine;

public class csEvent_2_6_CharJump : MonoBehaviour
{
    public csEvent_2_6_CharJump()
    {
    
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Compares against the instantiated clone's exact name, including Unity's "(Clone)"
        // suffix; every other colliding object must carry the controller.
        if (coll.gameObject.name != "Monster_BreadMan_Base(Clone)")
        {
            coll.gameObject.GetComponent<csCharacterNyangkkoController>().mJumpSpeed = 0;
            coll.gameObject.GetComponent<csCharacterNyangkkoController>().mIsJump = false;
        }
    }
}
