/*
 * A serializable pair of a string key and an integer order, which Unity can edit in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class LayerOrderFilter
{
	public string key;
	public int	order;
}
