using UnityEngine;

/// <summary>
/// Empty component; its public Test method does nothing, so callers get no effect.
/// </summary>
public class csQuestEventController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}


    public void Test()
    {
    }

    // Update is called once per frame
    void Update () {
	
	}
}
