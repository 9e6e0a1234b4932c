using UnityEngine;

public class csIntroController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Moves straight on to SceneMain on the first frame.
		Application.LoadLevel("SceneMain");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
