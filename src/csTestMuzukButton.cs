/*
 * Toggles the stored CharDieCheck value between empty and "Y", and RefreshState, called from Start
 * and after each toggle, shows mSpriteObject only while it is "Y".
 */
using UnityEngine;


public class csTestMuzukButton : MonoBehaviour
{
	public GameObject mSpriteObject;

	// Use this for initialization
	void Start ()
	{
		RefreshState ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ButtonAction ()
	{
		string sValue = csPlayerSecure.GetInstance ().GetString("CharDieCheck");
		// A value other than empty or "Y" matches neither branch, so nothing changes.
		if( sValue == string.Empty ) {
			Debug.Log ("무적");
			csPlayerSecure.GetInstance ().SetString("CharDieCheck", "Y");
		}else if( sValue == "Y" ) {
			Debug.Log ("죽음");
			csPlayerSecure.GetInstance ().SetString("CharDieCheck", string.Empty);
		}

		RefreshState ();
	}

	public void RefreshState ()
	{
		string sValue = csPlayerSecure.GetInstance ().GetString("CharDieCheck");
		if( sValue == string.Empty ) {
			mSpriteObject.SetActive(false);
		}else if( sValue == "Y" ) {
			mSpriteObject.SetActive(true);
		}
	}
}
