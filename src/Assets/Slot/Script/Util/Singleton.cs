/*
 * Gives a MonoBehaviour type T one shared instance, found in the scene on the first read of
 * Instance and cached until destroyed.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance = null;

	// 消えた時の処理
	void OnDestroy()
	{
		if( Singleton<T>.mInstance == this )
			Singleton<T>.mInstance = null;
	}
	
	/// <summary>
	///インスタンスを取得する
	/// </summary>
	public static T Instance{
		get{
			if( mInstance == null ){
				mInstance = ( T )FindObjectOfType( typeof( T ) );
				if( mInstance == null ){
					Debug.LogError( "An instance of " + typeof( T ) + 
				               " is needed in the scene, but there is none.");
				}
			}
			
			return mInstance;
		}
	}
	
	/// <summary> 利用可 </summary>
	public static bool IsAlive{
		get{ 
			// Reads only the cache, so it is false until Instance has found an object.
			if( mInstance == null )return false;
			return true; 
		}
	}

}
