/*
 * Turns a flat, row-major list of tile objects into a grid and a path-node graph.
 * TileGenerateDone, called from Start, cuts mTileContainer into rows and stamps each tile's grid
 * indices. It then builds one PathNode per tile linked to its movable neighbours, and records each
 * tile's four neighbours. GetFindPath wraps a start and an end tile in fresh nodes linked into
 * that graph and starts the AStar coroutine. Start also shows a page message when the level
 * changes and then has the character refresh its position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csTileController : MonoBehaviour
{	
	/// <summary>
	/// Grid width in tiles; also the row length used to cut mTileContainer and to compute flat node
	/// indices.
	/// </summary>
	public int mCellX;
	public int mCellY;
	public GameObject mPlayerObject;
	/// <summary>
	/// One node per tile in row-major order, so the node for tile (x, y) sits at y * mCellX + x;
	/// the link indices from GetEnableFriendNodes rely on this.
	/// </summary>
	public List<PathNode> mPathContainer 							= new List<PathNode>();
	public List<GameObject> mTileContainer        					= new List<GameObject>();
	public List<List<GameObject>> mContainer        				= new List<List<GameObject>>();
	public Dictionary<string, GameObject> mDicContainer				= new Dictionary<string, GameObject>();


	// Use this for initialization
	void Start () 
	{
		string obj_name = gameObject.name;
		string[] string_split = obj_name.Split('_');

		// The level number is the second underscore-separated part of the object name:
		// "TileWork_2_6_generated(Clone)" gives 2, and a name without a numeric second part throws
		// here.
		int cur_level = int.Parse(string_split[1]);

		//다음 페이지 진입시 초기화  시킨다, 마지막 페이지는 초기화 시키지 않는다.
		csGameInfoController gc_info_object 	= GameObject.Find("PlayGameController").GetComponent<csGameInfoController>();
		csPlayGameController pgController 		= GameObject.Find("PlayGameController").GetComponent<csPlayGameController>();
		string cur_ending_string 				= gc_info_object.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		string endingBuff 						= string.Empty;
		if (cur_ending_string != string.Empty)
		{
			// A non-empty state must be at least six characters long; only its first six are
			// compared with "ENDING" and "PROLOG".
			endingBuff = cur_ending_string.Substring (0, 6);
		}

		if (cur_level != 5 && endingBuff != "ENDING" && endingBuff != "PROLOG" 
		    && obj_name != "TileWork_1_7_generated(Clone)") //일단 1-7제외시킨다.
		{
			//방금전까지 들어가있던 페이지, 현재 페이지 비교후 다른 페이지면 진입
			string ago_floor_string = gc_info_object.GetStringData("AgoFloor"); //방금전까지 들어가있던 페이지
			if(ago_floor_string == string.Empty)
			{
				// With no stored floor, the previous floor counts as 0, so the first visit to any
				// level shows its message.
				ago_floor_string = "0";
			}
			
			int ago_floor = int.Parse(ago_floor_string);
			// The message shows only on a change: with AgoFloor "1", entering level 2 shows
			// "msg_2page" and stores "2"; reloading level 2 shows nothing.
			if(ago_floor != cur_level)
			{
				ago_floor = cur_level;
				
				if (pgController != null)
				{
					pgController.ShowCenterMessageSingle(LO.SysString("msg_" + ago_floor + "page"));
				}
				//이전 층개수를 설정한다.
				gc_info_object.SetStringData("AgoFloor", ago_floor.ToString());
			}
		}

		if (pgController.mCurrentMapString == "TileWork_2_6_generated")
		{
			if (pgController.mPlayerObject.GetComponent<Rigidbody2D>().gravityScale != 0)
			{
				pgController.mPlayerObject.GetComponent<Rigidbody2D>().gravityScale = 0;
			}
		}

		LO.InitData (cur_level);

		TileGenerateDone();

		//맵셋팅이 끝나면 콜백을 호출한다. - 캐릭터 포지션 등을 갱신시킨다.
		MapSettingNotify ();
	}

	/// <summary>
	/// Asks the player's csCharacterController, when it has one, to refresh its position; otherwise
	/// nothing happens.
	/// </summary>
	public void MapSettingNotify()
	{
		//캐릭터 셋팅
		csCharacterController charController = mPlayerObject.GetComponent<csCharacterController>();
		if (charController != null)
		{
			charController.RefreshCharacterPosition ();
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void AddGameObjectInfo(Dictionary<string, GameObject> _dicContainer)
	{
		//한 줄씩 타일의 구성정보를 입력한다. -> 하나의 배열에 넣어버리는 방식이다.
		for(int i=0; i<mCellY; i++)
		{
			for (int j=0; j < mCellX; j++)
			{
				// The source dictionary is keyed column first ("x_y"); a missing cell throws
				// KeyNotFoundException.
				GameObject targetObj	= _dicContainer [j + "_" + i];
				csTileInfo ti			= targetObj.GetComponent<csTileInfo>();

				string prefix			= string.Empty;
				if(ti.mHaveEvent)
				{
					prefix = "EVENT_";
				}
				// The new name puts the row first: the tile at x 2, y 1 becomes "object_name_1_2",
				// or "EVENT_object_name_1_2" when it has an event.
				targetObj.name			= prefix + "object_name_" + i + "_" + j;
				Debug.Log(targetObj.name);
				mTileContainer.Add(targetObj);
			}
		}
	}

	public void TileGenerateDone()
	{
		//반복되는 타일셋팅정보를 2차원 배열로 묶어줌. (증감처리에 용이하도록 가변배열을 사용한다.)
		List<GameObject> temp_row_container = new List<GameObject>();
		
		for(int i=0; i<mTileContainer.Count; i++)
		{
			GameObject goObj		= mTileContainer[i];
			csTileInfo ti			= goObj.GetComponent<csTileInfo>();

			//이중 배열 increment 할때 인덱스 정보를 각각 저장해 놓는다!!
			ti.mTileIndexX			= temp_row_container.Count;
			ti.mTileIndexY			= mContainer.Count;

			temp_row_container.Add(goObj);
			
			//자른 수가 X에 들어갈 수 있는 수가 되는 일정 시점에 더이상 넣지 않도록 한다.
			if(temp_row_container.Count >= mCellX)
			{
				// A row is stored only once it holds mCellX tiles; the tiles of a final short row
				// keep their indices but never reach mContainer.
				mContainer.Add(temp_row_container);
				temp_row_container = new List<GameObject>();
			}
		}




		/*clear container*/
		mPathContainer.Clear();
		mDicContainer.Clear();

		/*re-generate PathNode - little heavy */
		for(int i=0;i<mContainer.Count;i++)
		{
			List<GameObject> row_list = mContainer[i];
			for(int k=0;k<row_list.Count;k++)
			{
				GameObject buffOnceObj	= row_list[k];
				csTileInfo tiBuff		= buffOnceObj.GetComponent<csTileInfo>();

				//노드에게 연결된 노드를 뿌린다. (실제 리스트에서 인덱스 정보만 가져온다.)
				PathNode initPath		= new PathNode(buffOnceObj);
				// Blocked tiles still get a node, so node positions keep matching flat indices,
				// but they get no links.
				if(tiBuff.mEnableMove)
				{
					initPath.links	= GetEnableFriendNodes(buffOnceObj);
				}
				mPathContainer.Add(initPath);

				//인덱스만 넣자.
				mDicContainer.Add(k + "_" + i, buffOnceObj);
			}
		}

		/*fill nodeLinks*/
		for (int i=0; i<mPathContainer.Count; i++)
		{
			// This is a second pass because a link may point to a later tile, whose node did not
			// exist yet during the first loop.
			PathNode pathNode 			= mPathContainer[i];
			pathNode.nodeLinks			= GetFriendNodes(pathNode.links);
		}

		//friendNode셋팅! (여기서 셋팅하지 않으면 다음에 마지막에서 찾을때 친구들 걸러내지 않는다.)
		TileFriendNodeSet();
	}
	
	
	/// <summary>
	/// Maps flat indices to nodes in mPathContainer, keeping their order; an index outside the list
	/// throws.
	/// </summary>
	public List<PathNode> GetFriendNodes(List<int> _container)
	{
		//GameObject대신에 node를 넣는다.
		List<PathNode> pathContainer = new List<PathNode>();
		for (int i=0; i<_container.Count; i++)
		{
			int arrIdx = _container[i];
			pathContainer.Add(mPathContainer[arrIdx]);
		}
		return pathContainer;
	}


	/// <summary>
	/// Stores each tile's UP, DOWN, LEFT and RIGHT neighbour whether or not it is movable, with
	/// null past the edge. The dictionary is cleared first so repeated calls don't add duplicate
	/// keys.
	/// </summary>
	public void TileFriendNodeSet()
	{	
		for(int i=0; i<mContainer.Count; i++)
		{
			List<GameObject> buffMapRow 					= mContainer[i];
			for(int k=0;k<buffMapRow.Count;k++)
			{
				GameObject buffGameObj						= mDicContainer[k + "_" + i];
				csTileInfo tiBuff							= buffGameObj.GetComponent<csTileInfo>();

				tiBuff.mFriendTiles.Clear();
				
				//상
				tiBuff.mFriendTiles.Add("UP", GetFriendTileDirection(tiBuff.mTileIndexX, tiBuff.mTileIndexY, "UP"));
				//하
				tiBuff.mFriendTiles.Add("DOWN", GetFriendTileDirection(tiBuff.mTileIndexX, tiBuff.mTileIndexY, "DOWN"));
				//좌
				tiBuff.mFriendTiles.Add("LEFT", GetFriendTileDirection(tiBuff.mTileIndexX, tiBuff.mTileIndexY, "LEFT"));
				//우
				tiBuff.mFriendTiles.Add("RIGHT", GetFriendTileDirection(tiBuff.mTileIndexX, tiBuff.mTileIndexY, "RIGHT"));
			}
		}
	}

	/// <summary>
	/// Start and end are new nodes, not the ones in mPathContainer. Their links point into the
	/// shared graph, and the start gets links even when its own tile is blocked.
	/// </summary>
	public void GetFindPath(GameObject _start, GameObject _end, Action<List<PathNode>> callback, string _monsterTag)
	{
		PathNode start 								= new PathNode(_start);
		start.links									= GetEnableFriendNodes(_start);
		start.nodeLinks								= GetFriendNodes(start.links);

		PathNode end 								= new PathNode(_end);
		end.links									= GetEnableFriendNodes(_end);
		end.nodeLinks								= GetFriendNodes(end.links);

		//path
		List<PathNode> _results 					= new List<PathNode>();

		StartCoroutine(AStar.CalculatePath(start, end, _results, callback, _monsterTag));
	}

	//PathNodeAux 사용하지 않고 인덱스 정보만 사용한다.
	public List<int> GetEnableFriendNodes(GameObject _gameobject)
	{
		csTileInfo tiBuff				= _gameobject.GetComponent<csTileInfo>();

		List<int> pathContainer = new List<int>();
		// This is the tile's flat index: with mCellX 4, tile (1, 2) gives 9, so up is 5, down 13,
		// left 8 and right 10.
		int total		= (mCellX * tiBuff.mTileIndexY) + tiBuff.mTileIndexX;

		// Each neighbour is null when it is off the grid or blocked, so only movable in-bounds
		// neighbours are added, in the order up, down, left, right.
		GameObject upObj			= GetGameObjectIndexEnableMove(tiBuff.mTileIndexX, tiBuff.mTileIndexY - 1);
		GameObject downObj			= GetGameObjectIndexEnableMove(tiBuff.mTileIndexX, tiBuff.mTileIndexY + 1);
		GameObject leftObj			= GetGameObjectIndexEnableMove(tiBuff.mTileIndexX - 1, tiBuff.mTileIndexY);
		GameObject rightObj			= GetGameObjectIndexEnableMove(tiBuff.mTileIndexX + 1, tiBuff.mTileIndexY);

		if (upObj != null)
		{//전체 인덱스에서 1줄의 개수를 뺀다.
			int upIdx				= total - mCellX;
			csTileInfo up_ti		= upObj.GetComponent<csTileInfo>();
			if(up_ti.mEnableMove) 
				pathContainer.Add(upIdx);
		}
		if (downObj != null)
		{//전체 인덱스에서 1줄의 개수를 더한다.
			int downIdx				= total + mCellX;
			csTileInfo down_ti		= downObj.GetComponent<csTileInfo>();
			if (down_ti.mEnableMove) 
				pathContainer.Add(downIdx);
		}
		if (leftObj != null)
		{//전체 인덱스에서 1을 뺀다.
			int leftIdx				= total - 1;
			csTileInfo left_ti		= leftObj.GetComponent<csTileInfo>();
			if (left_ti.mEnableMove) 
				pathContainer.Add(leftIdx);
		}
		if (rightObj != null)
		{
			int rightIdx			= total + 1;
			csTileInfo right_ti		= rightObj.GetComponent<csTileInfo>();
			if (right_ti.mEnableMove) 
				pathContainer.Add(rightIdx);
		}

		return pathContainer;
	}

	public GameObject GetGameObjectIndexEnableMove(int _indexX, int _indexY)
	{
		// Rows are bounded by the rows actually built (mContainer.Count), not by mCellY.
		if(_indexX < 0 || _indexX >= mCellX || _indexY < 0 || _indexY >= mContainer.Count) 
			return null;
		
		List<GameObject> fixedY		= mContainer[_indexY];
		GameObject resultObj		= fixedY[_indexX];
		
		csTileInfo inComp			= resultObj.GetComponent<csTileInfo>();
		if(inComp.mEnableMove)
			return resultObj;
		else
			return null;
	}

	public GameObject GetGameObjectIndex(int _indexX, int _indexY)
	{
		// Unlike GetGameObjectIndexEnableMove, this checks rows against mCellY, reads
		// mDicContainer and ignores movability; a missing key also gives null.
		if(_indexX < 0 || _indexX >= mCellX || _indexY < 0 || _indexY >= mCellY) 
			return null;

		GameObject resultObj			= null;
		
		if (mDicContainer.ContainsKey(_indexX + "_" + _indexY))
		{
			resultObj					= mDicContainer[_indexX + "_" + _indexY];
			return resultObj;
		}
		return resultObj;
	}
	
	/// <summary>
	/// An unrecognised direction string returns null, the same as an off-grid neighbour.
	/// </summary>
	public GameObject GetFriendTileDirection(int _tileIndexX, int _tileIndexY, string _direction)
	{
		GameObject resultObj = null;
		
		//상
		if(_direction == "UP")
			resultObj = GetGameObjectIndex(_tileIndexX, _tileIndexY - 1);
		//하
		else if(_direction == "DOWN")
			resultObj = GetGameObjectIndex(_tileIndexX, _tileIndexY + 1);
		//좌
		else if(_direction == "LEFT")
			resultObj = GetGameObjectIndex(_tileIndexX - 1, _tileIndexY);
		//우
		else if(_direction == "RIGHT")
			resultObj = GetGameObjectIndex(_tileIndexX + 1, _tileIndexY);
		//invalid direction
		else
			return null;
		
		return resultObj;
	}

	public void SettingDoneListener()
	{
	}

	public void RefreshState()
	{

	}
}
