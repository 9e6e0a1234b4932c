/*
 * Keeps one save slot's game state in memory and moves it to and from csPlayerSecure as strings.
 * LoadData must run before gameplay reads values: it reads the slot's play time and item XML, then
 * the flag XML, into two string dictionaries. Gameplay then reads and edits those dictionaries
 * through the get, set and item-count methods. SaveData writes the slot's metadata, items and
 * flags back. Start begins a once-per-second tick that advances the play time SaveData stores, and
 * slot metadata is saved under separate keys so that GetSavedDataListInfo can list slots without
 * loading them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class csGameInfoController : MonoBehaviour {

	/// <summary>
	/// Holds flags and values keyed by XML element name, with each value the element's inner XML,
	/// so it writes back unchanged in SaveData.
	/// </summary>
	Dictionary<string , string > mDataContainer = new Dictionary<string, string >();
	/// <summary>
	/// Holds item counts as decimal text keyed by item key, saved apart from mDataContainer under
	/// its own csPlayerSecure key.
	/// </summary>
	Dictionary<string, string> mItemContainer = new Dictionary<string, string>();

	/// <summary>
	/// Elapsed play seconds as text; it must always hold an integer, because RepeaterTimerFunc and
	/// the save metadata parse or store it directly.
	/// </summary>
	public string mStrTimer = "0";
	// Use this for initialization
	void Start () {
		// The first tick comes one second after Start, then one every second, so mStrTimer counts
		// whole seconds the component has been running on top of any loaded value.
		InvokeRepeating("RepeaterTimerFunc", 1.0f, 1.0f);
	}

	public void RepeaterTimerFunc()
	{
		// Parses, increments and re-stores the text, so "41" becomes "42"; any non-integer text in
		// mStrTimer makes int.Parse throw here.
		int time = int.Parse(this.mStrTimer);
		time++;
		this.mStrTimer = time.ToString();
	}
	// Update is called once per frame
	void Update () {
		
	}

	public bool LoadData(string _loadIndex)
	{        
		// An empty stored time means the slot has no saved time, so the counter restarts at "0".
		mStrTimer = csPlayerSecure.GetInstance().GetString("CurrentSaveDataTime" + _loadIndex);
		
		if(mStrTimer == string.Empty)
		{
			mStrTimer = "0";
		}
		
		// Items load before the flag check, so the item dictionary is refreshed even when the
		// method then returns false.
		LoadItemInfo(_loadIndex);
		
		// Clearing before the empty check means a slot with no flag data leaves the dictionary
		// empty rather than keeping the previous slot's flags.
		mDataContainer.Clear();
		string xmlString = csPlayerSecure.GetInstance ().GetString ("CurrentUserGameDataIndex" + _loadIndex);
		if(xmlString ==  string.Empty)
		{
			return false;
		}

		XmlDocument DOM = new XmlDocument();
		// Setting XmlResolver to null stops the parser from fetching any external DTD or entity
		// the stored string refers to.
		DOM.XmlResolver = null;
		Debug.Log("xmlString--->" + xmlString);
		DOM.LoadXml (xmlString);

		XmlNode DocumentNode = DOM.DocumentElement;

		// Only direct children of the root are read, one entry per element; nested markup stays as
		// text in the value. Two children with the same name make Dictionary.Add throw.
		if(DocumentNode.HasChildNodes == true)
		{
			XmlNodeList TableList = DocumentNode.ChildNodes;
			for(int i=0;i<TableList.Count;i++)
			{
				string KeyName = TableList[i].Name;
				string InnerXmlString = TableList[i].InnerXml;
				mDataContainer.Add(KeyName, InnerXmlString);
			}
		}
		return true;
	}

	/// <summary>
	/// Coroutine that waits until the given WWW request finishes, then logs the response text and
	/// its length.
	/// </summary>
	public IEnumerator result_get(WWW www){
		yield return www;
		Debug.Log("result :" + www.text + "(" + www.text.Length + ")");	
	}

	public bool LoadItemInfo(string _loadIndex)
	{
		// Works like the flag load: it clears the dictionary and returns false when nothing is
		// stored, then adds one count per root child.
		mItemContainer.Clear();
		string xmlString = csPlayerSecure.GetInstance().GetString("CurrentUserGameItemIndex" + _loadIndex);
		if(xmlString ==  string.Empty)
		{
			return false;
		}
		
		XmlDocument DOM = new XmlDocument();
		DOM.XmlResolver = null;
		DOM.LoadXml (xmlString);
		
		XmlNode DocumentNode = DOM.DocumentElement;
		
		if(DocumentNode.HasChildNodes == true)
		{
			XmlNodeList TableList = DocumentNode.ChildNodes;
			for(int i=0;i<TableList.Count;i++)
			{
				string KeyName = TableList[i].Name;
				string InnerXmlString = TableList[i].InnerXml;
				mItemContainer.Add(KeyName, InnerXmlString);
			}
		}
		return true;
	}

	/// <summary>
	/// Order matters: the metadata and items are written first, then the map name and positions are
	/// merged into mDataContainer, and only after that is the flag XML built, so the new positions
	/// are included.
	/// </summary>
	public void SaveData(string _saveIndex, string _mapName, string _posX, string _posY,bool _followGirl = false, bool _followBoy = false, Dictionary<string, string> _info_x = null, Dictionary<string, string> _info_y = null, string _whoFirst = "")
	{

		SetSaveInfoData (_saveIndex, _mapName, mStrTimer, _followGirl, _followBoy);
		SaveItemData (_saveIndex);

		// _info_y is read only inside this branch, so callers passing _info_x must pass _info_y
		// too; WhoFirstFollow is written whenever _info_x is given, even when _whoFirst is empty.
		if(_info_x != null)
		{
			if(_info_x.ContainsKey("BreadCurrentMapPosX"))
			{
				this.SetStringData("BreadCurrentMapPosX", _info_x["BreadCurrentMapPosX"]);
			}
			if(_info_y.ContainsKey("BreadCurrentMapPosY"))
			{
				this.SetStringData("BreadCurrentMapPosY", _info_y["BreadCurrentMapPosY"]);
			}
			if(_info_x.ContainsKey("GirlCurrentMapPosX"))
			{
				this.SetStringData("GirlCurrentMapPosX", _info_x["GirlCurrentMapPosX"]);
			}
			if(_info_y.ContainsKey("GirlCurrentMapPosY"))
			{
				this.SetStringData("GirlCurrentMapPosY", _info_y["GirlCurrentMapPosY"]);
			}
			this.SetStringData("WhoFirstFollow", _whoFirst);
		}		
                
		this.SetStringData ("UserCurrentMapName", _mapName);
		this.SetStringData ("UserCurrentMapPosX", _posX);
		this.SetStringData ("UserCurrentMapPosY", _posY);
		
		// Each entry becomes one element, with its value put in unescaped, so inner XML from
		// LoadData comes back as read. For example, {A:"Y", UserCurrentMapPosX:"4"} gives
		// "<root><A>Y</A><UserCurrentMapPosX>4</UserCurrentMapPosX></root>".
		string xmlString = "<root>";
		
		foreach(string key in mDataContainer.Keys)
		{
			xmlString += "<" + key + ">";
			xmlString += mDataContainer [key];
			xmlString += "</" + key + ">";
		}
		
		xmlString += "</root>";
		
		csPlayerSecure.GetInstance ().SetString ("CurrentUserGameDataIndex" + _saveIndex, xmlString);
	}

	public void SaveItemData(string _saveIndex)
	{
		// Uses the same element-per-key format as the flag XML, so LoadItemInfo can read it back.
		string xmlString = "<root>";
		
		foreach(string key in mItemContainer.Keys)
		{
			xmlString += "<" + key + ">";
			xmlString += mItemContainer [key];
			xmlString += "</" + key + ">";
		}
		
		xmlString += "</root>";
		
		csPlayerSecure.GetInstance ().SetString ("CurrentUserGameItemIndex" + _saveIndex, xmlString);
	}

	/// <summary>
	/// Returns a new dictionary holding only items with a positive count, so {a:"2", b:"0", c:"-1"}
	/// gives {a:"2"}; any count that is not an integer makes int.Parse throw.
	/// </summary>
	public Dictionary<string, string> GetItemList()
	{
		Dictionary<string, string>  _itemsInfo = new Dictionary<string, string>();
		
		foreach(string key in mItemContainer.Keys)
		{
			int count = int.Parse(mItemContainer[key]);
			if(count > 0)
			{
				_itemsInfo.Add(key, mItemContainer[key]);
			}
		}
		return _itemsInfo;
	}

	/// <summary>
	/// An unknown item reads as "0" and is not added to the container.
	/// </summary>
	public string ItemCount(string _key)
	{
		if(mItemContainer.ContainsKey(_key) )
		{
			return mItemContainer[_key];
		}
		
		return "0";		
	}

	/// <summary>
	/// The disabled state goes into mDataContainer under key + "_Enable", not into the item counts,
	/// so it is saved with the flag XML.
	/// </summary>
	public void SetItemDisable(string _key)
	{
		string _dataKey = _key + "_Enable";
		
		if(mDataContainer.ContainsKey(_dataKey))
		{
			mDataContainer[_dataKey] = "N";
		}else
		{
			mDataContainer.Add(_dataKey, "N");
		}
	}

	/// <summary>
	/// Only the exact value "N" counts as disabled; a missing key or any other value reads as
	/// enabled.
	/// </summary>
	public bool ItemEnableGetState(string _key)
	{
		string _dataKey = _key + "_Enable";
		
		if(mDataContainer.ContainsKey(_dataKey))
		{
			string _temp = mDataContainer[_dataKey];
			if( _temp == "N")
			{
				return false;
			}
			
			return true;
		}
		
		return true;		
	}

	/// <summary>
	/// Returns null for an unknown item. The result is not clamped, so "1" minus "3" stores and
	/// returns "-2".
	/// </summary>
	public string SubItemCount(string _key, string _count)
	{
		if(!mItemContainer.ContainsKey(_key) )
		{
			return null;
		}
		
		string _temp = mItemContainer [_key];
		
		int count = int.Parse (_temp);
		count -= int.Parse (_count);
		
		mItemContainer[_key] = count.ToString();
		
		return count.ToString();		
	}

	/// <summary>
	/// The sound plays before any update, whether or not the key exists. A new item stores _count
	/// as given, without parsing; an existing one adds to it, so "2" plus "3" becomes "5".
	/// </summary>
	public void AddItemCount(string _key, string _count)
	{
		AudioController.Play ("sound_0_22_item_get");
		
		if(!mItemContainer.ContainsKey(_key) )
		{
			mItemContainer.Add(_key, _count);
			return;
		}
		
		string _temp = mItemContainer [_key];
		
		int count = int.Parse (_temp);
		count += int.Parse (_count);
		
		if(mItemContainer.ContainsKey(_key))
		{
			mItemContainer[_key] = count.ToString();
		}else
		{
			mItemContainer.Add(_key, count.ToString());
		}
	}

	/// <summary>
	/// Adds the key or overwrites its value; the change lasts only until the next SaveData call
	/// writes the dictionary.
	/// </summary>
	public void SetStringData(string _key, string _value)
	{
		if(mDataContainer.ContainsKey(_key) ) 
		{
			mDataContainer[_key] = _value;
		}else
		{
			mDataContainer.Add(_key, _value);
		}
	}

	/// <summary>
	/// A missing key reads as an empty string, the same as a key stored with an empty value.
	/// </summary>
	public string GetStringData(string _key)
	{
		if(mDataContainer.ContainsKey(_key) ) {
			return mDataContainer [_key];
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Stores per-slot metadata under separate keys. The follow flags are "Y" when true and empty
	/// otherwise, and the index key holds the slot index itself, which GetSaveDataInfo uses to tell
	/// whether the slot was ever saved.
	/// </summary>
	public void SetSaveInfoData(string _fileIndex, string _mapName, string _time, bool _followGirl, bool _followBoy)
	{
		string _girlExist = string.Empty;
		string _boyExist = string.Empty;

		if(_followGirl)
			_girlExist = "Y";
		if(_followBoy)
			_boyExist = "Y";

		csPlayerSecure.GetInstance ().SetString("CurrentSaveDataIndex_" + _fileIndex, _fileIndex);
		csPlayerSecure.GetInstance ().SetString ("CurrentSaveDataMapName_" + _fileIndex, _mapName);
		csPlayerSecure.GetInstance ().SetString ("CurrentSaveDataTime" + _fileIndex, _time);
		csPlayerSecure.GetInstance ().SetString ("CurrentSaveDataFollowGirl" + _fileIndex, _girlExist);
		csPlayerSecure.GetInstance ().SetString ("CurrentSaveDataFollowBoy" + _fileIndex, _boyExist);
	}

	public Dictionary<string, string> GetSaveDataInfo(string _index)
	{
		Dictionary<string, string> _info = new Dictionary<string, string>();
		string _savedIndex =  csPlayerSecure.GetInstance().GetString ("CurrentSaveDataIndex_" + _index);
		string _name =  csPlayerSecure.GetInstance().GetString ("CurrentSaveDataMapName_" + _index);
		string _time =  csPlayerSecure.GetInstance().GetString ("CurrentSaveDataTime" + _index);
		
		
		// A slot with no stored index gives an empty dictionary; otherwise INDEX, NAME and TIME
		// are all present, though NAME and TIME may be empty.
		if(_savedIndex != string.Empty)
		{
			_info.Add("INDEX", _savedIndex);
			_info.Add("NAME", _name);
			_info.Add("TIME", _time);
		}
		
		return _info;		
	}
	
	public List<Dictionary<string, string>> GetSavedDataListInfo()
	{
		List<Dictionary<string, string>> _listInfo  = new List<Dictionary<string, string>>() ;
		
		// Always returns ten entries, for slots "0" to "9" in order, with empty dictionaries for
		// unsaved slots, so a list index matches a slot index.
		for(int i=0;i<10;i++)
		{
			Dictionary<string, string> _info = GetSaveDataInfo(i.ToString());
			_listInfo.Add(_info);
		}
		
		return _listInfo;
	}

	/// <summary>
	/// Returns a fixed flag document in the root-and-children layout that LoadData parses.
	/// </summary>
	public string tempTestDummy()
	{
		string test = "<root><DeadSkull>Y</DeadSkull><Start_1_2_Ani>Y</Start_1_2_Ani><Get_item_1_2_cable_0>Y</Get_item_1_2_cable_0><Tile_1_3_TileAni>Y</Tile_1_3_TileAni><Tile_1_4_TileAni>Y</Tile_1_4_TileAni><Get_item_1_2_memory_chip_1>Y</Get_item_1_2_memory_chip_1><Get_item_1_2_cable_1>Y</Get_item_1_2_cable_1><Get_item_1_2_memory_chip_0>Y</Get_item_1_2_memory_chip_0><OpenKakaoDoor_1_2>Y</OpenKakaoDoor_1_2><GetItemPenguinDoll>Y</GetItemPenguinDoll><Getitem_1_6_fish>Y</Getitem_1_6_fish><Getitem_1_6_book>Y</Getitem_1_6_book><Getitem_1_6_flower>Y</Getitem_1_6_flower><SetBookCase1>Y</SetBookCase1><SetBookCase0>Y</SetBookCase0><SetPenguinDoll>Y</SetPenguinDoll><SetBookCase2>Y</SetBookCase2><UsedItem_1_6_Book>Y</UsedItem_1_6_Book><UsedItemFlower>Y</UsedItemFlower><SetItemFlower>Y</SetItemFlower><UsedItemFish0>Y</UsedItemFish0><UsedItemFish1>Y</UsedItemFish1><UsedItemFish>Y</UsedItemFish><Map_1_6_Set>Y</Map_1_6_Set><GetItemPickaxe>Y</GetItemPickaxe><UserCurrentMapName>TileWork_4_4_generated</UserCurrentMapName><UserCurrentMapPosX>4</UserCurrentMapPosX><UserCurrentMapPosY>9</UserCurrentMapPosY><Map_1_5_13_13_Event>Y</Map_1_5_13_13_Event><CenterRoomKey>Y</CenterRoomKey><OpenCenterDoor_1_2>Y</OpenCenterDoor_1_2><UsedItemChip_3>Y</UsedItemChip_3><UsedItemChip_0>Y</UsedItemChip_0><UsedCable>Y</UsedCable><WifiOn>Y</WifiOn><ShowTextCount>7</ShowTextCount><GirlFriendOn>Y</GirlFriendOn><GetItemRefrigeratorKey>Y</GetItemRefrigeratorKey><GirlCurrentMapPosX>6</GirlCurrentMapPosX><WhoFirstFollow>Girl</WhoFirstFollow><GetItemMatch>Y</GetItemMatch><UsedItemMatch1>Y</UsedItemMatch1><UsedItemMatch0>Y</UsedItemMatch0><UsedItemMatch>Y</UsedItemMatch><GetItemEmptyPot>Y</GetItemEmptyPot><GetItemPotSoup>Y</GetItemPotSoup><GetItemCookingOil>Y</GetItemCookingOil><Useditem_1_1_6_fryers>Y</Useditem_1_1_6_fryers><Useditem_1_1_5_oil>Y</Useditem_1_1_5_oil><Useditem_1_1_6_raw_chicken>Y</Useditem_1_1_6_raw_chicken><GetItemChicken>Y</GetItemChicken><UsedItemSoup>Y</UsedItemSoup><GetItemWarehouseKey>Y</GetItemWarehouseKey><Map_1_4_StartAni>Y</Map_1_4_StartAni><UsedItemWarehouseDoorKey>Y</UsedItemWarehouseDoorKey><GetItemLribraryKey>Y</GetItemLribraryKey><GetItemSlingshot>Y</GetItemSlingshot><UsedItemStudyRoomKey>Y</UsedItemStudyRoomKey><GetItemStone>Y</GetItemStone><Map_1_8_Ani>Y</Map_1_8_Ani><CreateSkull>Y</CreateSkull><Map_1_1_4_NextDoor>Y</Map_1_1_4_NextDoor><Hero_Name>??</Hero_Name><UsedItemChicken>Y</UsedItemChicken><FollowGirl></FollowGirl><Map_1_8_NextDoor>Y</Map_1_8_NextDoor><Map_2_3_StartAni>Y</Map_2_3_StartAni><ThrowBread>Y</ThrowBread><BreadManTalk>Y</BreadManTalk><GetItemHopang>Y</GetItemHopang><Get_item_2_4_hot_six>Y</Get_item_2_4_hot_six><Get_item_2_4_choco_milk>Y</Get_item_2_4_choco_milk><UsedItem_item_2_4_choco_milk>Y</UsedItem_item_2_4_choco_milk><UsedItem_item_2_4_hopang>Y</UsedItem_item_2_4_hopang><EscapeHooligan>Y</EscapeHooligan><Map_2_3_UnlockGirl>Y</Map_2_3_UnlockGirl><AskFollowBread>Y</AskFollowBread><FollowBread></FollowBread><Map_2_4_UnLock>Y</Map_2_4_UnLock><UsedItem_Map_2_3_Chicken>Y</UsedItem_Map_2_3_Chicken><BreadCurrentMapPosX>2</BreadCurrentMapPosX><OpenHydrant>Y</OpenHydrant><Map_2_6_StartAni>Y</Map_2_6_StartAni><CheckNyangkko>Y</CheckNyangkko><Map_2_7_StartAni>Y</Map_2_7_StartAni><GetItem_2_7_Matches>Y</GetItem_2_7_Matches><UesdItem_2_7_Matches>Y</UesdItem_2_7_Matches><CreateZombie>YY</CreateZombie><UsedItemHotSix>Y</UsedItemHotSix><GetItem_2_8_key>Y</GetItem_2_8_key><UnLockDoor_2_8>Y</UnLockDoor_2_8><Map_2_9_StartAni_Talk>Y</Map_2_9_StartAni_Talk><Map2_9_TileEvent>Y</Map2_9_TileEvent><Map_2_9_StartAni_5_2>Y</Map_2_9_StartAni_5_2><Event_3_1_First_MessagePopup>Y</Event_3_1_First_MessagePopup><Event_3_8_First_Conversation>Y</Event_3_8_First_Conversation><item_3_8_hint_Enable>N</item_3_8_hint_Enable><item_3_7_cafe_key_Enable>N</item_3_7_cafe_key_Enable><GetItem_3_7_CafeKey>Y</GetItem_3_7_CafeKey><Event_3_10_Doit_Wifi>Y</Event_3_10_Doit_Wifi><item_1_2_memory_chip_Enable>N</item_1_2_memory_chip_Enable><item_3_10_glass_Enable>N</item_3_10_glass_Enable><item_3_10_cheese_Enable>N</item_3_10_cheese_Enable><item_3_3_tears_Enable>N</item_3_3_tears_Enable><item_3_10_cheese_Evented>Y</item_3_10_cheese_Evented><Event_Monster_3_8_MonsterKilled>Y</Event_Monster_3_8_MonsterKilled><item_3_6_room_barcode_Enable>N</item_3_6_room_barcode_Enable><MonsterFollowMode_Floor3>Y</MonsterFollowMode_Floor3><Event_Item_Goosle_Used_Floor_3>Y</Event_Item_Goosle_Used_Floor_3><Event_3_1_LockDoorOpened>Y</Event_3_1_LockDoorOpened><Enter_1_7_Floor>3</Enter_1_7_Floor><Current_1_7_Floor>4</Current_1_7_Floor><UsedItemChip_2>Y</UsedItemChip_2><GetItem_2_9_Chip>Y</GetItem_2_9_Chip><UsedItemChip_1>Y</UsedItemChip_1><RoomMoveKeybordOn>Y</RoomMoveKeybordOn><Map_1_2_Talk_Ani>Y</Map_1_2_Talk_Ani><GetItemp_4Page_Barcode>Y</GetItemp_4Page_Barcode><UsedItem_4page_barcode>Y</UsedItem_4page_barcode><Map_4_4_StartAni>Y</Map_4_4_StartAni><Map_4_5_TileEvent>Y</Map_4_5_TileEvent><GetItemBearDoll>Y</GetItemBearDoll><Map_4_6_SetGame>Y</Map_4_6_SetGame><GetItem_item_4_7_toy_10>Y</GetItem_item_4_7_toy_10><Map_4_7_UpDoorLock>Y</Map_4_7_UpDoorLock><FollowSubboy>Y</FollowSubboy><SubboyJoin>Y</SubboyJoin><GetItem_item_3_10_toy_5>Y</GetItem_item_3_10_toy_5><GetItem_item_3_10_toy_7>Y</GetItem_item_3_10_toy_7><GetItem_item_3_10_toy_6>Y</GetItem_item_3_10_toy_6><GetItem_item_3_10_toy_8>Y</GetItem_item_3_10_toy_8><GetItem_item_3_10_toy_3>Y</GetItem_item_3_10_toy_3><GetItem_item_3_10_toy_1>Y</GetItem_item_3_10_toy_1><GetItem_item_3_10_toy_2>Y</GetItem_item_3_10_toy_2><GetItem_item_3_10_toy_4>Y</GetItem_item_3_10_toy_4><Map_4_3_StartEvent>Y</Map_4_3_StartEvent><Map_4_4_SetDollCount>7</Map_4_4_SetDollCount><Map_4_4_SetDoll>Y</Map_4_4_SetDoll><ShowKey>Y</ShowKey><GetItem_item_4_4_del_key>Y</GetItem_item_4_4_del_key><GetOutGirl>Y</GetOutGirl></root>";
		return test;
	}	
}
