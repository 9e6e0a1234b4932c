using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class csSolrofenLibManager : MonoBehaviour
{

	public enum AD_RENDER_STATE
	{
		AD_RENDER_STATE_LOADING,
		AD_RENDER_STATE_CPM,
		AD_RENDER_STATE_MID,
		AD_RENDER_STATE_APPLIST
	};

	private AD_RENDER_STATE mAdRenderState;
	private string mSolrofenADServer = "http://ads.example/mapi/";

	//internal tag id
	public string mPackageName		= "com.solrofen.projectchicken";
	public List<GameObject> mPopupContainer = new List<GameObject>();
	private Dictionary<string, List<Dictionary<string, string>>> mInfoContainer		= new Dictionary<string, List<Dictionary<string, string>>>();
	public Dictionary<string, int> mIndexList										= new Dictionary<string, int>();

	public static csSolrofenLibManager _instance = null;
	void Awake()
	{
		DontDestroyOnLoad (transform.gameObject);
	}

	public static csSolrofenLibManager GetInstance()
	{ 
		if(_instance == null)
		{

			GameObject managerObj = new GameObject("SolrofenLibManager");
			managerObj.AddComponent<csSolrofenLibManager>();
			_instance = managerObj.GetComponent<csSolrofenLibManager>();
			_instance.CustomInit();
		}
		return _instance;
	}

	public void CustomInit()
	{
		Debug.Log("CustomInit");
		//언어
		string lang_buff = csPlayerSecure.GetInstance().GetString("CURRENT_LOCAL_LANGUAGE");

		//광고 데이터 로드
		LoadAdDataFromServer();

		mIndexList["order_applist"] = 0;
	}

	public void LoadAdDataFromServer()
	{
		string tag_loc_buff = string.Empty;
		#if TARGET_MARKET
		tag_loc_buff = "market/";
		#elif TARGET_OTHERS
		tag_loc_buff = "others/";
		#else
		tag_loc_buff = "market/";
		#endif
		string temp_adMap_url = mSolrofenADServer + tag_loc_buff + "adlist.php";

		WWWForm form = new WWWForm();
		form.AddField("package", mPackageName);
		string lang = string.Empty;
		lang = csPlayerSecure.GetInstance().GetString("CURRENT_LOCAL_LANGUAGE");
		#if BUILD_LANG_KR
		lang = "kr";
		#endif
		form.AddField("local", lang);

		Debug.Log ("URL : " + temp_adMap_url);
		StartCoroutine(ResponseFromServer(new WWW(temp_adMap_url, form)));
	}

	IEnumerator ResponseFromServer(WWW _www)
	{
		yield return _www;
		Debug.Log(_www.text);
		string xmlString = _www.text;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xmlString); // loads into a XML document
		XmlNode rootNode = xmlDoc.DocumentElement; // gets the root element of your whole xml

		List<Dictionary<string, string>> order_cpm_container		= new List<Dictionary<string, string>>();
		List<Dictionary<string, string>> order_mid_container		= new List<Dictionary<string, string>>();
		List<Dictionary<string, string>> order_applist_container	= new List<Dictionary<string, string>>();
		if(rootNode.HasChildNodes)
		{
			XmlNodeList childs = rootNode.ChildNodes;
			for (int i = 0; i < childs.Count;i++)
			{
				Dictionary<string,string> tempContainer = new Dictionary<string, string>();

				XmlNode node = childs.Item(i);
				if (node == null || node.ChildNodes.Count < 15)
					continue;
				string pid 					= node.ChildNodes.Item(0).InnerXml;
				string title 				= WWW.UnEscapeURL(node.ChildNodes.Item(1).InnerXml);
				string desc 				= WWW.UnEscapeURL(node.ChildNodes.Item(2).InnerXml);
				string icon_path 			= WWW.UnEscapeURL(node.ChildNodes.Item(3).InnerXml);
				string package 				= WWW.UnEscapeURL(node.ChildNodes.Item(4).InnerXml);
				string link_path 			= WWW.UnEscapeURL(node.ChildNodes.Item(5).InnerXml);
				string mid_ad_path 			= WWW.UnEscapeURL(node.ChildNodes.Item(6).InnerXml);
				string land_full_ad_path 	= WWW.UnEscapeURL(node.ChildNodes.Item(7).InnerXml);
				string port_full_ad_path 	= WWW.UnEscapeURL(node.ChildNodes.Item(8).InnerXml);
				string order_cpm 			= WWW.UnEscapeURL(node.ChildNodes.Item(9).InnerXml);
				string order_mid 			= WWW.UnEscapeURL(node.ChildNodes.Item(10).InnerXml);
				string order_applist 		= WWW.UnEscapeURL(node.ChildNodes.Item(11).InnerXml);
				string enable_cpm 			= WWW.UnEscapeURL(node.ChildNodes.Item(12).InnerXml);
				string enable_mid 			= WWW.UnEscapeURL(node.ChildNodes.Item(13).InnerXml);
				string enable_applist 		= WWW.UnEscapeURL(node.ChildNodes.Item(14).InnerXml);

				tempContainer["pid"]				= pid;
				tempContainer["title"]				= title;			//광고회사명
				tempContainer["desc"]				= desc;
				tempContainer["icon_path"]			= icon_path;
				tempContainer["package"]			= package;
				tempContainer["link_path"]			= link_path;
				tempContainer["mid_ad_path"]		= mid_ad_path;
				tempContainer["land_full_ad_path"]	= land_full_ad_path;
				tempContainer["port_full_ad_path"]	= port_full_ad_path;
				tempContainer["order_cpm"]			= order_cpm;
				tempContainer["order_mid"]			= order_mid;
				tempContainer["order_applist"]		= order_applist;

				if (enable_cpm == "Y") {
					order_cpm_container.Add (tempContainer);

					//한번도 본 적이 없는경우 false로 셋팅한다.
					string isAdCalled_cpm = csPlayerSecure.GetInstance ().GetString ("cpm_IsCalled_" + tempContainer ["title"]);
					if (isAdCalled_cpm == string.Empty) {
						csPlayerSecure.GetInstance ().SetString ("cpm_IsCalled_" + tempContainer ["title"], "false");
					}
				}
				
				if (enable_mid == "Y") {
					order_mid_container.Add (tempContainer);

					//한번도 본 적이 없는경우 false로 셋팅한다.
					string isAdCalled_mid = csPlayerSecure.GetInstance ().GetString ("mid_IsCalled_" + tempContainer ["title"]);
					if (isAdCalled_mid == string.Empty) {
						csPlayerSecure.GetInstance ().SetString ("mid_IsCalled_" + tempContainer ["title"], "false");
					}
				}
				
				if (enable_applist == "Y") {
					order_applist_container.Add (tempContainer);
				}
			}
		}

		//order가 클수록 먼저 나온다.
		order_cpm_container.Sort (CompareClass_cpm);
		order_mid_container.Sort (CompareClass_mid);
		order_applist_container.Sort (CompareClass_applist);

		mInfoContainer.Add ("order_cpm", order_cpm_container);
		mInfoContainer.Add ("order_mid", order_mid_container);
		mInfoContainer.Add ("order_applist", order_applist_container);

		//광고 시작 order define!
		if (mAdRenderState == AD_RENDER_STATE.AD_RENDER_STATE_LOADING) {
			mAdRenderState = AD_RENDER_STATE.AD_RENDER_STATE_CPM;
		}

		mIndexList ["order_cpm"] = GetNextAppIdx_cpm ();
		mIndexList ["order_mid"] = GetNextAppIdx_mid ();
	}


	public void PrintList(string _tag, List<Dictionary<string, string>> _container)
	{
		for (int k=0;k<_container.Count;k++)
		{
			Dictionary<string,string> list_app 			= _container [k];
			string order 								= list_app[_tag];

			Debug.Log ("Print List " + _tag + "  :  "+  order + "    " + list_app ["title"]);
		}
	}

	private static int ParseOrder(string _value)
	{
		int result;
		if (int.TryParse (_value, out result))
			return result;
		return 0;
	}

	static int CompareClass_cpm(Dictionary<string,string> _c1, Dictionary<string,string> _c2)
	{
		string s1 = _c1 ["order_cpm"];
		string s2 = _c2 ["order_cpm"];

		//일단 숫자만 넣는다.
		if (ParseOrder (s1) < ParseOrder (s2))
			return 1;
		else if (ParseOrder (s1) > ParseOrder (s2))
			return -1;
		else
			return 0;
	}

	static int CompareClass_mid(Dictionary<string,string> _c1, Dictionary<string,string> _c2)
	{
		string s1 = _c1 ["order_mid"];
		string s2 = _c2 ["order_mid"];

		//일단 숫자만 넣는다.
		if (ParseOrder (s1) < ParseOrder (s2))
			return 1;
		else if (ParseOrder (s1) > ParseOrder (s2))
			return -1;
		else
			return 0;
	}

	static int CompareClass_applist(Dictionary<string,string> _c1, Dictionary<string,string> _c2)
	{
		string s1 = _c1 ["order_applist"];
		string s2 = _c2 ["order_applist"];

		//일단 숫자만 넣는다.
		if (ParseOrder (s1) < ParseOrder (s2))
			return 1;
		else if (ParseOrder (s1) > ParseOrder (s2))
			return -1;
		else
			return 0;
	}

	public void ShowPopupSolrofenADDialog()
	{
		int idx = -1;
		if(!mIndexList.TryGetValue("order_mid", out idx)) //인덱스 리스트에서 order_mid를 찾아온다. (idx)
			return;

		List<Dictionary<string,string>> appContainer = new List<Dictionary<string, string>>();
		if (mInfoContainer.TryGetValue ("order_mid", out appContainer)) //전면광고 정보 컨테이너에서 배열의 정보를 찾아온다.
		{
			if (appContainer.Count <= 0)
				return;
			
			string path_port = "SolrofenLibRes/Prefabs/PopupSolrofenADDialog_Port";
			string path_land = "SolrofenLibRes/Prefabs/PopupSolrofenADDialog_Land";
			string designated_path = string.Empty;
			if(Screen.height > Screen.width)
			{
				designated_path = path_port;
			}
			else
			{
				designated_path = path_land;
			}

			Dictionary<string,string> info = appContainer[idx];
			GameObject UIPrefab = Instantiate (Resources.Load (designated_path, typeof(GameObject)) as GameObject);
			csPopupSolrofenADDialog adDialogObj = UIPrefab.GetComponent<csPopupSolrofenADDialog> ();
			adDialogObj.SettingData(info);

			//이미 표시했다는 플래그~
			csPlayerSecure.GetInstance().SetString("mid_IsCalled_" + info["title"], "true");

			//광고 인덱스 초기화.
			int newIdx = GetNextAppIdx_mid ();
			mIndexList ["order_mid"] = newIdx;
		}
	}


	private int GetNextAppIdx_mid()
	{
		List<Dictionary<string,string>> appContainer	= mInfoContainer["order_mid"];
		for(int i=0;i<appContainer.Count;i++)
		{
			Dictionary<string,string> info = appContainer[i];
			string isAdCalled = csPlayerSecure.GetInstance().GetString("mid_IsCalled_" + info["title"]);
			if(isAdCalled == "false")
			{
				return i;
			}
		}

		//다 봐서 다 true인 경우이다. 다시 false로 만든다.
		for (int i = 0; i < appContainer.Count; i++)
		{
			Dictionary<string,string> info = appContainer[i];
			csPlayerSecure.GetInstance().SetString("mid_IsCalled_" + info["title"], "false");
		}
		return 0;
	}

	public void ShowPopupSolrofenADFull()
	{
		int idx = -1;
		if(!mIndexList.TryGetValue("order_cpm", out idx)) //인덱스 리스트에서 order_cpm를 찾아온다. (idx)
			return;

		List<Dictionary<string,string>> appContainer = new List<Dictionary<string, string>>();
		if (mInfoContainer.TryGetValue ("order_cpm", out appContainer)) //전면광고 정보 컨테이너에서 배열의 정보를 찾아온다.
		{
			if (appContainer.Count <= 0)
				return;
		
			string path_port = "SolrofenLibRes/Prefabs/PopupSolrofenADFullAD_Port";
			string path_land = "SolrofenLibRes/Prefabs/PopupSolrofenADFullAD_Land";
			string designated_path = string.Empty;
			if(Screen.height > Screen.width)
			{
				designated_path = path_port;
			}
			else
			{
				designated_path = path_land;
			}

			Dictionary<string,string> info_cpm = appContainer[idx];
			GameObject UIPrefab_cpm = Instantiate (Resources.Load (designated_path, typeof(GameObject)) as GameObject);
			csPopupFullADController fullADObj = UIPrefab_cpm.GetComponent<csPopupFullADController> ();
			fullADObj.SettingData(info_cpm);
			csAndroidPlugInManager.GetInstance().HideAd_ADMOB(); //팝업이 열리면 cpm이 열리면서 배너광고를 지워야한다.

			//이미 표시했다는 플래그~
			csPlayerSecure.GetInstance().SetString("cpm_IsCalled_" + info_cpm["title"], "true");

			//광고 인덱스 초기화.
			int newIdx_cpm = GetNextAppIdx_cpm ();
			mIndexList ["order_cpm"] = newIdx_cpm;
		}
	}


	private int GetNextAppIdx_cpm()
	{
		List<Dictionary<string,string>> appContainer	= mInfoContainer["order_cpm"];
		for(int i=0;i<appContainer.Count;i++)
		{
			Dictionary<string,string> info = appContainer[i];
			string isAdCalled = csPlayerSecure.GetInstance().GetString("cpm_IsCalled_" + info["title"]);

			if(isAdCalled == "false")
			{
				return i;
			}
		}

		//다 봐서 다 true인 경우이다. 다시 false로 만든다.
		for (int i = 0; i < appContainer.Count; i++)
		{
			Dictionary<string,string> info = appContainer[i];
			csPlayerSecure.GetInstance().SetString("cpm_IsCalled_" + info["title"], "false");
		}
		return 0;
	}

	public void ShowpopupSolrofenAdList()
	{
			string path_port = "SolrofenLibRes/Prefabs/PopupSolrofenADList_Port";
			string path_land = "SolrofenLibRes/Prefabs/PopupSolrofenADList_Land";
			string designated_path = string.Empty;
			if(Screen.height > Screen.width)
			{
				designated_path = path_port;
			}
			else
			{
				designated_path = path_land;
			}

			GameObject UIPrefab = Instantiate (Resources.Load (designated_path, typeof(GameObject)) as GameObject);
			csPopupSolrofenAdListController adListObj = UIPrefab.GetComponentInChildren<csPopupSolrofenAdListController> ();
			adListObj.SettingData(mInfoContainer["order_applist"]);

	}

	public void CheckStatusServer_Call(string _ad_pid, string _adtype)
	{
		//현재 국가코드
		string lang = GetCurrentLocalLanguage();
		
		WWWForm form = new WWWForm();
		form.AddField("ad_pid", _ad_pid);
		form.AddField("ad_type", _adtype);
		form.AddField("local", lang);
		
		string solrofenADServer = mSolrofenADServer + "/state/state_call.php";
		StartCoroutine(CallResponse(new WWW(solrofenADServer, form)));
	}
	
	public void CheckStatusServer_Click(string _ad_pid, string _adtype, Action _action = null)
	{
		//현재 국가코드
		string lang = GetCurrentLocalLanguage();
		
		WWWForm form = new WWWForm();
		form.AddField("ad_pid", _ad_pid);
		form.AddField("ad_type", _adtype);
		form.AddField("local", lang);
		
		string solrofenADServer = mSolrofenADServer + "/state/state_click.php";
		StartCoroutine(CallResponse(new WWW(solrofenADServer, form), _action));
	}

	IEnumerator CallResponse(WWW _www, Action _action = null)
	{
		yield return _www;
		Debug.Log(_www.text);
		
		if(_action != null)
		{
			_action();
		}
	}

	public string GetCurrentLocalLanguage()
	{
		string language = csPlayerSecure.GetInstance().GetString("CURRENT_LOCAL_LANGUAGE");
		if(language == string.Empty)
		{
			return "en";
		}
		return language;
	}

	public void ShowSolrofenAd()
	{
		switch (mAdRenderState) 
		{
		case AD_RENDER_STATE.AD_RENDER_STATE_LOADING:
			mAdRenderState = AD_RENDER_STATE.AD_RENDER_STATE_MID;
			break;
		case AD_RENDER_STATE.AD_RENDER_STATE_CPM:
			ShowPopupSolrofenADFull ();
			mAdRenderState = AD_RENDER_STATE.AD_RENDER_STATE_MID;
			break;
		case AD_RENDER_STATE.AD_RENDER_STATE_MID:
			ShowPopupSolrofenADDialog ();
			break;
		case AD_RENDER_STATE.AD_RENDER_STATE_APPLIST:
			ShowpopupSolrofenAdList ();
			break;
		}
	}


	public AD_RENDER_STATE GetAdRenderState()
	{
		return mAdRenderState;
	}
}
