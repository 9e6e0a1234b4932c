using UnityEngine;
using System.Collections.Generic;

public class csTileInfo : MonoBehaviour 
{
	/// <summary>
	/// Marks tiles whose names get the "EVENT_" prefix when the grid is built.
	/// </summary>
	public bool mHaveEvent					= false; //이벤트가 있는지
	/// <summary>
	/// Column and row in the grid, set when the tile controller builds its rows.
	/// </summary>
	public int mTileIndexX;
	public int mTileIndexY;

	/*아이템을 가지고 있는지, 즉 감지 하는지 여부 */
	public GameObject mHaveMoveItem			= null;
	public GameObject mBoomItem				= null;
	public bool mCoinItem					= false;
	public GameObject mCoinObject			= null;
	/// <summary>
	/// Only movable tiles get path links, and only movable neighbours are linked.
	/// </summary>
	public bool mEnableMove 				= true;
	/// <summary>
	/// Keyed "UP", "DOWN", "LEFT" and "RIGHT". The value is null at grid edges.
	/// </summary>
	public Dictionary<string, GameObject> mFriendTiles 		= new Dictionary<string, GameObject>();
	public string mTileType					= "Default";
	public string mCoinPrice				= string.Empty;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
