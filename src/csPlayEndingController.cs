using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene object "EndingGameController". Listener("ENDING_TYPE_n") starts an ending: the state
/// is saved as CURRENT_ENDING_STATE_LEVEL, the screen fades to black and the first map of that
/// ending's route loads. The map scripts read the state, play the cutscene chain, show the ending
/// images held here and return to SceneMain. The PlayerEndingSuccess_n flags are saved by the
/// callers when they choose the ending.
/// </summary>
public class csPlayEndingController : csEventReceiver
{
	// Ending images, inactive until an ending script shows them.
	public UISprite mEndingImage;
	public GameObject mEndingImage_2;
	public SpriteRenderer mBackGround;
	public GameObject mBackGruondWhite;
	public UISprite mSuddendeath;
	public UISprite mGoogleSprite;
	public GameObject mSolrofenLogo;
	public GameObject mCaffeImage;
	public GameObject mCredit;

	private csPlayGameController mPlayController;
	private csGameInfoController mInfoController;
	private string mEndingType = string.Empty;

	/// <summary>
	/// First map of each route: map, player direction, x, y. Endings 5, 6, 8 and 10 start on 1_7,
	/// whose controller picks the scene by the state; ending 2 is the chat scene of 5_18.
	/// </summary>
	private static readonly Dictionary<string, string[]> mRouteStart = new Dictionary<string, string[]>
	{
		{ "ENDING_TYPE_1",  new string[] { "TileWork_5_1_generated",  "DOWN",  "6", "8" } },
		{ "ENDING_TYPE_2",  new string[] { "TileWork_5_18_generated", "RIGHT", "6", "7" } },
		{ "ENDING_TYPE_3",  new string[] { "TileWork_4_3_generated",  "RIGHT", "1", "7" } },
		{ "ENDING_TYPE_4",  new string[] { "TileWork_4_2_generated",  "DOWN",  "4", "4" } },
		{ "ENDING_TYPE_5",  new string[] { "TileWork_1_7_generated",  "LEFT",  "7", "8" } },
		{ "ENDING_TYPE_6",  new string[] { "TileWork_1_7_generated",  "LEFT",  "7", "8" } },
		{ "ENDING_TYPE_8",  new string[] { "TileWork_1_7_generated",  "LEFT",  "7", "8" } },
		{ "ENDING_TYPE_10", new string[] { "TileWork_1_7_generated",  "LEFT",  "7", "8" } },
	};

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(mRouteStart.ContainsKey(_tag))
		{
			// Found here rather than in Start: a replay from the album starts an ending while the
			// scene is still starting up.
			GameObject playObject = GameObject.Find("PlayGameController");
			mPlayController = playObject.GetComponent<csPlayGameController>();
			mInfoController = playObject.GetComponent<csGameInfoController>();

			// Saved first, so the maps of the route see the ending even after a reload.
			mEndingType = _tag;
			mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL", _tag);

			mPlayController.HideCoinUI();
			mPlayController.SettingEnableKeyPad(false);
			mPlayController.EnableBlackCoverUnderUI(this, "EndingBlack");
		}
		else if(_tag == "EndingBlack")
		{
			if(mEndingType == "ENDING_TYPE_2")
			{
				// The chat scene opens on this background in front of the map; 5_18 sends it back
				// (sortingOrder -1) once the chat is over.
				mBackGround.gameObject.SetActive(true);
				mBackGround.sortingOrder = 20;
			}

			string[] start = mRouteStart[mEndingType];
			Dictionary<string, string> mapInfo = new Dictionary<string, string>();
			mapInfo["NAME"] = start[0];
			mapInfo["UserCurrentMapDirection"] = start[1];
			mapInfo["UserCurrentMapPosX"] = start[2];
			mapInfo["UserCurrentMapPosY"] = start[3];

			mPlayController.mCurrentPlayerInfoDic = mapInfo;
			mPlayController.mIsLoadMode = "currentload";
			mPlayController.CurrentLoadMap();
		}
	}
}
