/*
 * A single shared component that loads the item catalogue and the item-combination table on first
 * access and keeps them across scene loads. GetInstance creates its GameObject, then fills one
 * dictionary from the "ItemTable" XML, building a PlayerItemInfo for each row, and the other from
 * fixed combination pairs. Callers look up entries by item key and get null for unknown keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class csItemTableController : MonoBehaviour
{
	static csItemTableController _instance = null;
	Dictionary<string, PlayerItemInfo> mDicContainer = new Dictionary<string, PlayerItemInfo>();
	
	Dictionary<string, MixItemInfo> mMixContainer = new Dictionary<string, MixItemInfo>();

	void Awake()
	{
		DontDestroyOnLoad(this.transform.gameObject);
	}

	public static csItemTableController GetInstance()
	{
		// _instance is set only here, and AddComponent runs Awake at once, so the new object is
		// already marked to survive scene loads before either table is filled.
		if(_instance == null)
		{
			GameObject _gameObject = new GameObject ("csItemTableController");
			_gameObject.AddComponent<csItemTableController>();
			_instance = _gameObject.GetComponent<csItemTableController>();			
			_instance.InitItemInfo();
			_instance.InitMixItemInfo();
		}
		return _instance;
	}	
	
	void Start()
	{
		
	}

	public void InitItemInfo()
	{
		mDicContainer.Clear();
		
		XmlDocument DOM = csXMLParserManager.GetInstance().GetXmlDocumentFileName("ItemTable");
		
		XmlNode DocumentNode = DOM.DocumentElement;
		
		if(DocumentNode.HasChildNodes == true)
		{
			XmlNodeList TableList = DocumentNode.ChildNodes;
			
			for(int i=0;i<TableList.Count;i++)
			{
				XmlNode _node = TableList[i];
				// Each row is read by child position: 0 is the item key, 1 is the description key
				// and 3 is "Y" for a combinable item or "N" for a plain one. Rows with any other
				// value are skipped.
				string _eventType = _node.ChildNodes[3].InnerXml;
				
				if(_eventType == "Y")
				{
					SetItem(_node.ChildNodes[0].InnerXml,_node.ChildNodes[1].InnerXml, "MIX");
				}else if(_eventType == "N")
				{
					SetItem(_node.ChildNodes[0].InnerXml,_node.ChildNodes[1].InnerXml);
				}
				
				
			}
		}
	}

	public void InitMixItemInfo()
	{
		// Each pair is registered in both orders, so the lookup finds the result whichever
		// ingredient is selected first. Because the table is keyed by one item, each item can have
		// only one combination, and a second entry for it would throw.
		SetMixItemInfo("item_1_1_7_slingshot", "item_1_1_8_stone", "item_1_1_4_sae_chong", LO.SysString("item_1_1_4_sae_chong_mix"));
		SetMixItemInfo("item_1_1_8_stone", "item_1_1_7_slingshot", "item_1_1_4_sae_chong", LO.SysString("item_1_1_4_sae_chong_mix"));
		
		SetMixItemInfo("item_6_6_deep_water_room_key_body", "item_6_8_deep_water_room_key_head", "item_6_8_deep_water_room_key", LO.SysString("item_6_8_deep_water_room_key_mix"));
		SetMixItemInfo("item_6_8_deep_water_room_key_head", "item_6_6_deep_water_room_key_body", "item_6_8_deep_water_room_key", LO.SysString("item_6_8_deep_water_room_key_mix"));
		
	}

	/// <summary>
	/// The name is looked up through LO.SysString with the key, and the description with _desckey
	/// plus "_desc". A duplicate key makes Dictionary.Add throw.
	/// </summary>
	public void SetItem(string _key, string _desckey, string _eventtype = "")
	{		
		PlayerItemInfo _itemInfo = new PlayerItemInfo ();
		_itemInfo.mItemKey = _key;
		_itemInfo.mItemName = LO.SysString(_key);
		_itemInfo.mItemDesc = LO.SysString(_desckey + "_desc");
		_itemInfo.mEventType = _eventtype;

		Debug.Log("KEY ====" + _key);
		Debug.Log("Nmae ====" + _itemInfo.mItemName);

		
		mDicContainer.Add (_key, _itemInfo);
	}
	
	public PlayerItemInfo GetItemInfoKey(string _key)
	{
		if(mDicContainer.ContainsKey(_key) == true)
		{
			return mDicContainer[_key];
		}
		return null;
	}

	public MixItemInfo GetMixItemInfo(string _key)
	{
		if(mMixContainer.ContainsKey(_key) == true)
		{
			return mMixContainer[_key];
		}
		return null;
	}

	public void SetMixItemInfo(string _key, string _mixItem, string _result, string _resultMessage)
	{		
		MixItemInfo _itemInfo = new MixItemInfo();
		_itemInfo.mItemKey = _key;
		_itemInfo.mMixItemKey = _mixItem;
		_itemInfo.mResultItemKey = _result;
		_itemInfo.mResultMessage = _resultMessage;
		mMixContainer.Add(_key, _itemInfo);
	}
}

/// <summary>
/// Combining mItemKey with mMixItemKey gives mResultItemKey, and mResultMessage is the text for
/// that result.
/// </summary>
public class MixItemInfo
{
	public string mItemKey = string.Empty;
	public string mMixItemKey = string.Empty;
	public string mResultItemKey = string.Empty;
	public string mResultMessage = string.Empty;
}

public class PlayerItemInfo
{
	public string mItemKey = string.Empty;
	public string mItemName = string.Empty;
	public string mItemDesc = string.Empty;
	/// <summary>
	/// "MIX" for rows marked "Y" in the item table, and empty for plain items.
	/// </summary>
	public string mEventType = string.Empty;
}
