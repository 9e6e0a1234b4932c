using UnityEngine;

public class csAnimateUVs : MonoBehaviour {

    /// <summary>
    /// Offset grows by this many texture units per second on both axes.
    /// </summary>
    public float mSpeed = 0.15f;

	// Use this for initialization
	void Start () {
        GetComponent<Renderer>().sortingLayerName = "Foreground";
	}
	
	// Update is called once per frame
	void Update () {

        // Using Time.time keeps the offset a pure function of elapsed time, so no state drifts
        // between frames.
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * mSpeed, Time.time * mSpeed);
    }
}
