using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Sends tag "TRYBUY"+mIndex with RESULT=mIndex; for example, index "2" sends "TRYBUY2".
/// </summary>
public class csDefaultButtonListener : MonoBehaviour
{
	public csEventReceiver mListener;
	public string mIndex = "0";

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void ButtonAction()
	{
		if (mListener == null)
			return;
		
		Dictionary<string, string> _container = new Dictionary<string, string> ();
		_container.Add("RESULT", mIndex);
		
		mListener.Listener ("TRYBUY"+mIndex.ToString(), _container);
	}
}
