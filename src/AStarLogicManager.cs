/*
 * Lazily creates one manager object on first GetInstance call: it builds a GameObject, adds this
 * component, caches it in _instance and runs CustomInit.
 */
using UnityEngine;
using System.Collections.Generic;

public class AStarLogicManager : MonoBehaviour {

	private static AStarLogicManager _instance			= null;
	void Awake()
	{
		// Marks the object to survive scene loads, so the cached _instance keeps pointing at a
		// live component.
		DontDestroyOnLoad (transform.gameObject);
	}
	
	public static AStarLogicManager GetInstance()
	{
		if(_instance == null)
		{
			GameObject managerObj = new GameObject("AStarLogicManager");
			managerObj.AddComponent<AStarLogicManager>();
			_instance = managerObj.GetComponent<AStarLogicManager>();
			_instance.CustomInit();
		}
		return _instance;
	}
	
	public void CustomInit()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public static List<GameObject> GetAStarLogicPositoin(List<GameObject> _container)
	{
		return null;
	}	
}
