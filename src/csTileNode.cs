/*
 * A grid cell node holding its X/Y indices, a parent link, a closed flag and a list of child
 * nodes.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileNode
{
	public int mIndexX;
	public int mIndexY;
	public csTileNode mParent;
	public bool mIsClosed;
	public List<csTileNode> mChildContainer			= new List<csTileNode>();
	public csTileNode(int _indexX, int _indexY)
	{
		mIndexX										= _indexX;
		mIndexY										= _indexY;
	}
}
