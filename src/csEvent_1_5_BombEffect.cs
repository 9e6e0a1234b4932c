/*
 * Manages the lifetime of bomb objects and their effects. An object named "BombObject" destroys
 * itself with the explosion sound three seconds after Start. DestroyEffect first clears the bomb
 * controller's active flag, its object list and the tile's bomb reference, then destroys itself.
 */
using UnityEngine;

public class csEvent_1_5_BombEffect : MonoBehaviour
{
    public csBombPlayerController mCharController;
    public csTileInfo mTIleInfo;
    // Use this for initialization
    void Start () {
        if (gameObject.name == "BombObject") {
            Invoke("DestroyObject", 3.0f);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DestroyEffect() {
        mCharController.mIsBoomPlay = false;
        mCharController.mObjList.Clear();
        mTIleInfo.mBoomItem = null;
        Debug.Log(gameObject.name);
        Destroy(gameObject);
    }

    public void DestroyObject() {
        AudioController.Play("sound_0_12_stage_explosion");
        Destroy(gameObject);
    }
}
