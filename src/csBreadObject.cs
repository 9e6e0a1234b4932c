/*
 * Drops a bread object once mDestroy is set: each frame it moves 0.1 units down and destroys its
 * GameObject when it is within 0.15 units of mTargetPos.
 */
using UnityEngine;

public class csBreadObject : MonoBehaviour
{
    public bool mDestroy = false;
    public Vector2 mTargetPos = Vector2.zero;
    public csBreadObject()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (mDestroy)
        {
            Vector2 pos = gameObject.transform.position;
            // Only y changes, so the 0.15 distance check can pass only if x already lies within
            // 0.15 of mTargetPos.x.
            pos.y = pos.y - 0.1f;
            gameObject.transform.position = pos;

            float fDis = 0.15f;
            float fResult = Vector2.Distance(gameObject.transform.position, this.mTargetPos);
            if (fResult <= fDis)
            {
                Destroy(gameObject);
            }
        }
    }
}
