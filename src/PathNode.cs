using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A tile in the path graph. Parent links are kept per search tag, so several searches can share
/// the nodes. Nodes sort by estimatedCost, the estimated total cost of a route through them.
/// </summary>
public class PathNode : IComparable
{
	public GameObject mGameObject;
	public Vector3 pos;

	/// <summary>
	/// Indices into csTileController.mPathContainer; empty for a blocked tile.
	/// </summary>
	public List<int> links = new List<int>();
	public List<PathNode> nodeLinks = new List<PathNode>();

	public float cost = 0;
	public float estimatedCost = 0;

	Dictionary<string, PathNode> mParentContainer = new Dictionary<string, PathNode>();

	public PathNode(GameObject _gameObject)
	{
		mGameObject = _gameObject;
		pos = _gameObject.transform.position;
	}

	/// <summary>
	/// The start of a search has no parent under its tag.
	/// </summary>
	public void InitStartNode(string _tag)
	{
		mParentContainer.Remove(_tag);
	}

	public void SetParentContainer(string _tag, PathNode _parent)
	{
		mParentContainer[_tag] = _parent;
	}

	/// <summary>
	/// Returns the parent stored under _tag and forgets it; null when there is none.
	/// </summary>
	public PathNode RemoveParentForKey(string _tag)
	{
		PathNode _parent = null;
		if(mParentContainer.TryGetValue(_tag, out _parent))
		{
			mParentContainer.Remove(_tag);
		}
		return _parent;
	}

	public int CompareTo(object _other)
	{
		return estimatedCost.CompareTo((_other as PathNode).estimatedCost);
	}
}
