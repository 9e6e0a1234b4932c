// Stand-ins for the NGUI UI kit's widgets: UILabel, UISprite, UIButton, UIInput and UIAtlas, as components
// holding what the game sets (nothing is drawn).
using UnityEngine;

public class UIAtlas : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public UIAtlas atlas;
	public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
	string mNormalSprite = "";
	public Color defaultColor = Color.white;

	// As in NGUI, the button's sprite on the same object shows the normal sprite.
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mValue = "";

	// Typed text; shown on the input's label.
	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}
