using UnityEngine;

/// <summary>
/// The game's saved strings, kept in PlayerPrefs as given (no encryption, no encoding).
/// </summary>
public class csPlayerSecure
{
	public static csPlayerSecure _instance = null;

	public static csPlayerSecure GetInstance()
	{
		if(_instance == null)
		{
			_instance = new csPlayerSecure();
		}
		return _instance;
	}

	/// <summary>
	/// Returns "" when the key was never set.
	/// </summary>
	public string GetString(string _key)
	{
		return PlayerPrefs.GetString(_key, string.Empty);
	}

	public void SetString(string _key, string _value)
	{
		PlayerPrefs.SetString(_key, _value);
	}
}
