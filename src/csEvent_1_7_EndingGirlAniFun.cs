/*
 * Sends "AnimEnd" to whichever ending listener is set, preferring mListener over mTemp, then
 * destroys this object.
 */
using UnityEngine;

public class csEvent_1_7_EndingGirlAniFun : MonoBehaviour
{
	public csTileMap_1_7_Ending_Type_6 mListener ;
	public csTileMap_1_7_Ending_Type_10 mTemp ;
	public void DestroyObject( )
	{
		if( mListener != null )
			mListener.Listener( "AnimEnd" , null ) ;
		else if( mTemp != null )
			mTemp.Listener( "AnimEnd" , null ) ;
		Destroy( this.gameObject ) ;
	}
}
