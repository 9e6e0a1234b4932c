using UnityEngine;

/// <summary>
/// A tile that only shows a text when the player examines it: mMessage is the text key and
/// mSoundString an optional sound, both read by csCharacterController.CharacterAction. A tile
/// carries this or csItemHaveEvent, never both.
/// </summary>
public class csEventInfoMessage : MonoBehaviour
{
	public string mMessage = string.Empty;
	public string mSoundString = string.Empty;
}
