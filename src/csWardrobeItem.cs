/*
 * Forwards a click on this wardrobe button to its listener, passing mIndex under the key
 * ButtonIndex with the tag BtuuonAction.
 */
using UnityEngine;
using System.Collections.Generic;

public class csWardrobeItem : MonoBehaviour
{
	public csEventReceiver mListener;
	public string mIndex = string.Empty;

	void Start ()
	{

	}
	
	void Update ()
	{

	}

	public void ButtonAction()
	{
		Dictionary<string, string> tReceive = new Dictionary<string, string>();
		tReceive.Add("ButtonIndex", mIndex);
		mListener.Listener("BtuuonAction", tReceive);
	}
}
