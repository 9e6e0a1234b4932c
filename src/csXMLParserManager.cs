/*
 * Loads XML documents from Resources text assets through one shared instance whose path prefix is
 * "XML/". A missing asset gives null instead of a document.
 */
using UnityEngine;
using System.Xml;

public class csXMLParserManager
{
	public static csXMLParserManager _instance;
	private string mDefaultPath						= string.Empty;

	public csXMLParserManager(string _defaultXMLPath)
	{
		mDefaultPath = _defaultXMLPath;
	}

	public static csXMLParserManager GetInstance()
	{
		if (_instance == null) 
		{
			_instance = new csXMLParserManager("XML/");
		}
		return _instance;
	}

	public XmlDocument GetXmlDocumentFileName(string _fileName)
	{
		// The name is resolved under Resources/XML/ and given without a file extension.
		TextAsset staticTextAsset = Resources.Load (mDefaultPath + _fileName, typeof(TextAsset)) as TextAsset;
		if (staticTextAsset != null)
		{
			XmlDocument doc = new XmlDocument ();
			doc.LoadXml (staticTextAsset.ToString());
			return doc;
		}
		return null;
	}
}
