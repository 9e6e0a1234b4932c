using UnityEngine;

/// <summary>
/// Placeholders for the house-ad popups' prefabs (SolrofenLibRes/Prefabs/PopupSolrofenAD*): a blank
/// object with the popup's component and a child for each of its fields. The list popup's component
/// sits on a child ("AdList") holding the rows mItemObject_&lt;i&gt;, each with its title, text, icon
/// and a csDefaultButtonListener mButton_&lt;i&gt; that sends its index to the list.
/// </summary>
public static class AdPrefabs
{
	const int ListRows = 4;

	public static GameObject Build(string name)
	{
		GameObject root = new GameObject(name);
		if (name.StartsWith("PopupSolrofenADFullAD"))
			root.AddComponent<csPopupFullADController>().mAdImage = Child(root, "mAdImage").AddComponent<UISprite>();
		else if (name.StartsWith("PopupSolrofenADDialog"))
		{
			csPopupSolrofenADDialog dialog = root.AddComponent<csPopupSolrofenADDialog>();
			dialog.mTitleLabel = Child(root, "mTitleLabel").AddComponent<UILabel>();
			dialog.mDescLabel = Child(root, "mDescLabel").AddComponent<UILabel>();
			dialog.mIconSprite = Child(root, "mIconSprite").AddComponent<UISprite>();
			dialog.mAdImage = Child(root, "mAdImage").AddComponent<UISprite>();
		}
		else if (name.StartsWith("PopupSolrofenADList"))
		{
			csPopupSolrofenAdListController list = Child(root, "AdList").AddComponent<csPopupSolrofenAdListController>();
			for (int i = 0; i < ListRows; i++)
			{
				GameObject row = Child(list.gameObject, "mItemObject_" + i);
				list.mItemObject.Add(row);
				list.mTitleLabel.Add(Child(row, "mTitleLabel_" + i).AddComponent<UILabel>());
				list.mDescLabel.Add(Child(row, "mDescLabel_" + i).AddComponent<UILabel>());
				list.mIconSprite.Add(Child(row, "mIconSprite_" + i).AddComponent<UISprite>());
				csDefaultButtonListener button = Child(row, "mButton_" + i).AddComponent<csDefaultButtonListener>();
				button.mListener = list;
				button.mIndex = i.ToString();
			}
		}
		return root;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
