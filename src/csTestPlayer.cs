using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a tile controller, start tile and position list for scene setup; it has no behaviour of
/// its own.
/// </summary>
public class csTestPlayer : MonoBehaviour
{
    public csTileController mTileController;
    public GameObject mStartPosition;
    public List<GameObject> mPositionContainer;

	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}

    
}
