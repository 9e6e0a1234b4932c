/*
 * Fills the diary popup's message, date and title from a string dictionary and shows it; closing
 * hides it, and both actions play a click sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class csDairyController : MonoBehaviour
{
	public UILabel mMessage;
	public UILabel mDate;
	public UILabel mTitle;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}



	public void ShowDairyData(Dictionary<string, string> _container)
	{
		AudioController.Play ("sound_0_09_ui_click");
		// All three keys must exist; a missing one throws before any label changes.
		string _message = _container ["MESSAGE"];
		string _date = _container ["DATE"];
		string _title = _container ["TITLE"];
		
		mMessage.text = _message;
		mDate.text = _date;
		mTitle.text = _title;
		
		this.gameObject.SetActive (true);
		
	}

	public void ButtonActionClose()
	{
		AudioController.Play ("sound_0_09_ui_click");
		this.gameObject.SetActive (false);
	}

}
