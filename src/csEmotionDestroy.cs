using UnityEngine;

public class csEmotionDestroy : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// _Timer is not used; the object is destroyed at once.
	/// </summary>
	public static void DestroyObject(GameObject Destroy_, float _Timer = 1.0f)
	{
		Destroy(Destroy_);
	}
}
