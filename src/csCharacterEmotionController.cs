/*
 * Spawns a short-lived icon above a game object. The icon is a prefab picked by emotion type and
 * created through the shared csGameObjectManager instance. It is lifted above the target, parented
 * to it so it follows the target, and for most types scheduled for removal. The static method
 * keeps no state between calls.
 */
using UnityEngine;

public class csCharacterEmotionController
{
	public enum EmotionType
	{
		EmotionQuestion,
		EmotionExclamation,
		EmotionAddCoin,
		EmotionKissMark,
		EmotionBallEffect
	};

	/// <summary>
	/// With the defaults, a target at y = 2 gets its icon at y = 2.3, and the icon is destroyed one
	/// second later.
	/// </summary>
	public static void ShowEmotionPopUp( EmotionType _Type, GameObject _TargetObj, float _Timer = 1f, float _Pos_y_Add = 0.3f )
	{
		// 프리팹 표시

		Vector2 _Pos = Vector2.zero;

		// Converting to Vector2 drops z, so the popup is placed at z = 0.
		_Pos = _TargetObj.transform.position;
		_Pos.y += _Pos_y_Add;

		if( _Type == EmotionType.EmotionQuestion )
		{
			GameObject _PopUpObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "Emotion_questionmark_base" ); // 질문 아이콘
			_PopUpObj.transform.position = _Pos;

			// Parenting after placement keeps the world position and makes the icon move with the
			// target.
			_PopUpObj.transform.parent = _TargetObj.transform;

			GameObject.Destroy(_PopUpObj, _Timer);
		}
		else if( _Type == EmotionType.EmotionExclamation )
		{
			GameObject _PopUpObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "Emotion_exclamationmark_base" );
			_PopUpObj.transform.position = _Pos;
			
			_PopUpObj.transform.parent = _TargetObj.transform;

			GameObject.Destroy(_PopUpObj, _Timer);
		}

		else if( _Type == EmotionType.EmotionAddCoin )
		{

			GameObject _PopUpObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "Emotion_GetCoin_base" );
			_PopUpObj.transform.position = _Pos;

			_PopUpObj.transform.parent = _TargetObj.transform;

			GameObject.Destroy(_PopUpObj, _Timer);
		}

		else if( _Type == EmotionType.EmotionKissMark )
		{

		
			GameObject _PopUpObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "Emotion_KissMark" );
			_PopUpObj.transform.position = _Pos;
			
			_PopUpObj.transform.parent = _TargetObj.transform;
			
			GameObject.Destroy(_PopUpObj, _Timer);
		}

		else if( _Type == EmotionType.EmotionBallEffect )
		{
			
			GameObject _PopUpObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "Emotion_BallEffect_base" );
			// The ball effect takes back the lift, so it sits on the target itself, and this
			// method gives it no timed Destroy.
			_Pos.y -= _Pos_y_Add;
			_PopUpObj.transform.position = _Pos;
			
			_PopUpObj.transform.parent = _TargetObj.transform;
		}
	}
}
