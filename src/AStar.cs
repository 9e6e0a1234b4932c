/*
 * Finds a path between two tile nodes with A*, run as a Unity coroutine that can pause between
 * iterations so a long search spreads over frames. CalculatePath keeps open and closed lists in
 * the nested PriorityQueue and scores each neighbour with GetCost for the step and
 * HeuristicEstimate for the rest. It records parents on the nodes under a caller-supplied tag and
 * hands the finished path, or an empty list, to the callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

internal static class AStar {
    public class PriorityQueue : System.Collections.IComparer {
       List<PathNode> nodes = new List<PathNode>();
	   
       /// <summary>
       /// Orders nodes by estimatedCost alone, e.g. 2.5 against 4 gives -1, and equal costs give 0.
       /// </summary>
       public int Compare(object a, object b) {
            PathNode p1 = a as PathNode;
            PathNode p2 = b as PathNode;
            if(p1.estimatedCost < p2.estimatedCost) {
                return -1;
            }
            else if(p1.estimatedCost > p2.estimatedCost) {
                return 1;
            }
            else
			{
                return 0;
			}
        }
        public int Count {
            get { return nodes.Count;}
        }
        public int Push(PathNode node) {
			nodes.Add(node);
			// The list is re-sorted on every push and removal, so Front just reads index 0, or
			// null when empty.
			nodes.Sort();
            return nodes.Count;
        }
        public PathNode Front() {
			if( nodes.Count > 0) {
				return nodes[0];
			}
			return null;
        }
        public bool Contains(PathNode node) {
            return nodes.Contains(node);
        }
        public void Remove(PathNode node) {
            nodes.Remove(node);
			nodes.Sort();
        }
    }

    private static float heuristicWeight = 1;
    private static float yieldInterval = 0.1f;
	
    public static IEnumerator CalculatePath( PathNode start , PathNode end , List<PathNode> _pathContainer , Action<List<PathNode> > callback , string _tag )
	{
	    float timer = 0;
	    PriorityQueue openList   = new PriorityQueue();
	    PriorityQueue closedList = new PriorityQueue();
		
		start.InitStartNode( _tag );
	    openList.Push(start);

	    start.cost = 0;
	    start.estimatedCost = HeuristicEstimate(start,end,heuristicWeight);

	    PathNode currentNode = null;
		csTileInfo endInfo = end.mGameObject.GetComponent<csTileInfo>();
		csTileInfo currentInfo = null;
		
	    while(openList.Count != 0) {
	        currentNode = openList.Front();
			
			currentInfo = currentNode.mGameObject.GetComponent<csTileInfo>();
			
			// The goal test compares tile indices, not node references, so any node on the same
			// tile as end stops the search.
			if( ( currentInfo.mTileIndexX == endInfo.mTileIndexX ) && ( currentInfo.mTileIndexY == endInfo.mTileIndexY ) )
			{
				break;
			}

			List<PathNode> links = currentNode.nodeLinks;

	        for(int i = 0 ; i != links.Count ; i++) 
			{
                PathNode endNode = links[i];
				
				csTileInfo endNodeInfo = endNode.mGameObject.GetComponent<csTileInfo>();
				// Tiles holding a boom item are treated as blocked and never entered.
				if( null != endNodeInfo.mBoomItem )
					continue;
				
				float incrementalCost = GetCost(currentNode, endNode);
				float endNodeCost = currentNode.cost + incrementalCost;

				// A cheaper route to an already closed node reopens it; an equal or dearer one is
				// ignored.
				if(closedList.Contains(endNode)) {
				    if (endNode.cost <= endNodeCost) {
						continue;
					}
				    closedList.Remove(endNode);
				} else if(openList.Contains(endNode)) {
					if (endNode.cost <= endNodeCost) {
						continue;
					}
				}

				float endNodeHeuristic = HeuristicEstimate(endNode,end,heuristicWeight);

				endNode.cost = endNodeCost;
				endNode.SetParentContainer( _tag , currentNode );
				endNode.estimatedCost = endNodeCost+endNodeHeuristic;

				if(!openList.Contains(endNode)) {
				    openList.Push(endNode);
				}
			}

            closedList.Push(currentNode);
            openList.Remove(currentNode);

            // Mathf.Repeat wraps the timer at 1.1: with a deltaTime of 0.03 it reads 0.03, 0.06,
            // 0.09, 0.12, so the fourth iteration yields, and every later one does too until it
            // wraps.
            timer= Mathf.Repeat(timer+Time.deltaTime,yieldInterval+1);
            if(timer >= yieldInterval) {
                yield return 0;
            }
        }
		
		// currentInfo still describes the last node taken from the open list, so this repeats the
		// goal test to tell a break from an exhausted search.
		if( ( currentInfo.mTileIndexX == endInfo.mTileIndexX ) && ( currentInfo.mTileIndexY == endInfo.mTileIndexY ) )
		{
			List<PathNode> path = new List<PathNode>();
			while(currentNode != null) {
				path.Add(currentNode);
			    // Walks the parent links back toward start; reversing afterwards puts start first
			    // and the goal last.
			    currentNode = currentNode.RemoveParentForKey( _tag );
			}
			path.Reverse();
	  		callback(path);
		}
		else {
	  		Debug.Log("No path found :(");
			callback( new List<PathNode>() );
		}
	}

	private static float HeuristicEstimate(PathNode currentNode,PathNode endNode, float heuristicWeight) {
		return (currentNode.pos - endNode.pos).magnitude * heuristicWeight;
	}

	private static float GetCost(PathNode nodeA, PathNode nodeB)  {
		// Step cost is straight-line distance, e.g. positions 3 and 4 units apart on two axes cost
		// 5; the heuristic uses the same measure times heuristicWeight.
		return (nodeA.pos - nodeB.pos).magnitude;
	}	
}
