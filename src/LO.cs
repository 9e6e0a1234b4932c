using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Localised text. String reads the table of the chapter loaded by InitData, SysString the system
/// table. Tables are Resources/XML/Lang/&lt;language&gt;/Chapter_&lt;n&gt;.xml and System.xml, rows
/// &lt;String Key="..."&gt;text&lt;/String&gt;. A key that no table holds comes back as the key.
/// </summary>
public static class LO
{
	public enum DATA_TYPE
	{
		FLOOR_5 = 5,
	}

	static Dictionary<string, string> mChapterTable = new Dictionary<string, string>();
	static Dictionary<string, string> mSystemTable = null;

	public static void InitData(int _chapter)
	{
		mChapterTable = LoadTable("Chapter_" + _chapter);
	}

	public static void InitData(DATA_TYPE _type)
	{
		InitData((int)_type);
	}

	public static string String(string _key)
	{
		return Find(mChapterTable, _key);
	}

	/// <summary>
	/// The text is a format string for the args, e.g. "{0} coins"; with no args it is returned as is.
	/// </summary>
	public static string String(string _key, params object[] _args)
	{
		string _text = String(_key);
		if(_args != null && _args.Length > 0)
		{
			_text = string.Format(_text, _args);
		}
		return _text;
	}

	public static string SysString(string _key)
	{
		// The system table is read on first use.
		if(mSystemTable == null)
		{
			mSystemTable = LoadTable("System");
		}
		return Find(mSystemTable, _key);
	}

	static string Find(Dictionary<string, string> _table, string _key)
	{
		if(_table.ContainsKey(_key))
		{
			return _table[_key];
		}
		return _key;
	}

	/// <summary>
	/// The language is the saved CURRENT_LOCAL_LANGUAGE, "en" when unset. A missing file gives an
	/// empty table.
	/// </summary>
	static Dictionary<string, string> LoadTable(string _fileName)
	{
		Dictionary<string, string> _table = new Dictionary<string, string>();

		string _language = csPlayerSecure.GetInstance().GetString("CURRENT_LOCAL_LANGUAGE");
		if(_language == string.Empty)
		{
			_language = "en";
		}

		XmlDocument DOM = csXMLParserManager.GetInstance().GetXmlDocumentFileName("Lang/" + _language + "/" + _fileName);
		if(DOM == null)
		{
			return _table;
		}

		foreach(XmlNode _node in DOM.DocumentElement.SelectNodes("String"))
		{
			_table[_node.Attributes["Key"].Value] = _node.InnerText;
		}
		return _table;
	}
}
