/*
 * Start loads twelve prefabs named TileMap_6_1_generated to TileMap_6_12_generated through
 * csGameObjectManager and walks every descendant of each. It logs any object carrying both
 * csEventInfoMessage and csItemHaveEvent, then destroys the loaded copy.
 */
using UnityEngine;

public class csFPS : MonoBehaviour
{
    public csFPS()
    {
    }

    void Start()
    {
      string floor = "6";

        // Runs for i from 1 to 12.
        for(int i = 1; i < 13; ++i)
        {           
            Test("TileMap_"+floor +"_" + i.ToString() + "_generated");
        }

    }

    public void Test(string _name)
    {
        GameObject targetObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString(_name);

        CompileObject(_name, targetObject);

        Destroy(targetObject);
    }

    public void CompileObject(string _name,GameObject _targetObject)
    {
        for(int i = 0; i < _targetObject.transform.childCount; ++i)
        {
            Transform child = _targetObject.transform.GetChild(i);

            // Recurses into the child's subtree before checking the child, so every descendant of
            // the root is checked but not the root.
            if(child.childCount > 0)
            {
                CompileObject(_name, child.gameObject);
            }

           csEventInfoMessage eventInfoMessage =  child.GetComponent<csEventInfoMessage>();
           csItemHaveEvent eventItem = child.GetComponent<csItemHaveEvent>();

            if(eventInfoMessage != null && eventItem != null)
            {
                Debug.Log(_name + " Error :" + child.name);
            }
        }
    }
}
