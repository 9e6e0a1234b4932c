/*
 * Relays three parameterless calls to mListener's ShowGirlObject, GirlObjectDestroy and GirlHide,
 * so callers that pass no arguments can reach the ending controller.
 */
using UnityEngine;

public class csEvent_2_6_EndingAni : MonoBehaviour
{
    public csTileMap_2_6_EndingController mListener;
    
    public void ShowGirl()
    {
        mListener.ShowGirlObject();
    }

    public void GirlObjectDestroy()
    {
        mListener.GirlObjectDestroy();
    }

    public void GirlHide()
    {
        mListener.GirlHide();
    }
}
