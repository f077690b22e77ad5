/*
 * Static helpers for reading the input position, building platform file paths, doing angle
 * arithmetic and making horizontal-plane checks of one transform against an array of targets. Each
 * method is independent and keeps no state.
 */
using UnityEngine;
using System.Security.Cryptography;

using Rect = UnityEngine.Rect;
using Enum = System.Enum;

/// <summary>
/// 共通の計算
/// </summary>
public class Common
{
	#region 定数
	/// <summary>
	/// Metric-to-imperial multipliers: pounds per kilogram, inches per centimetre and feet per
	/// metre.
	/// </summary>
	public const float UnitLbs = 2.20459f;
	public const float UnitIn = 0.393701f;
	public const float UnitFt = 3.28084f;
	#endregion

	#region メソッド

	/// <summary>
	/// タッチした位置を取得する
	/// </summary>
	/// <returns>タッチした位置</returns>
	public static Vector3 GetTouchPosition()
	{
		// On Android and iPhone the first touch is used, or Vector3.zero when no finger is down;
		// every other platform reports the mouse position.
		if((Application.platform == RuntimePlatform.Android) ||
		   (Application.platform == RuntimePlatform.IPhonePlayer) )
		{
			if( Input.touchCount > 0 )
			{
				return Input.GetTouch(0).position;
			}
			else
			{
				return Vector3.zero;
			}
		}
		return Input.mousePosition;
	}
	
	/// <summary>
	/// タッチした位置を取得する
	/// </summary>
	/// <returns>タッチした位置</returns>
	public static Vector3 GetTouchPosition(int num)
	{
		if((Application.platform == RuntimePlatform.Android) ||
		   (Application.platform == RuntimePlatform.IPhonePlayer) )
		{
			if( Input.touchCount > num )
			{
				return Input.GetTouch(num).position;
			}
			else
			{
				return Vector3.zero;
			}
		}
		return Input.mousePosition;
	}
	
	/// <summary>
	/// 指定した軸方向の角度を取得
	/// </summary>
	/// <returns></returns>
	/// <param name="origin">基準点</param>
	/// <param name="fromDirection">基準方向</param>
	/// <param name="toDirection">対象方向</param>
	/// <param name="axis">指定軸方向</param>
	public static float AxisAngleOnAxisPlane(Vector3 origin, Vector3 fromDirection, Vector3 toDirection, Vector3 axis)
	{
		// Removes the axis component of toDirection, projecting it onto the plane normal to axis;
		// this assumes axis and fromDirection are unit length, so the dot product below is a
		// cosine.
		Vector3 newDirection = toDirection - axis * Vector3.Dot(axis, toDirection);
		
		toDirection.Normalize();
		newDirection.Normalize();
		
		float angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(fromDirection, newDirection), -1.0f, 1.0f));
		// The sign shows which side of fromDirection the projection lies on; for axis up, from
		// forward and to right, the angle is 90 and the sign positive, giving +90, so results lie
		// within -180 to 180.
		float sign = (Vector3.Dot(Vector3.Cross(axis, fromDirection), newDirection) < 0.0f) ? -Mathf.Rad2Deg: Mathf.Rad2Deg;
		return angle * sign;
	}
	
	/// <summary>
	/// ドキュメントパスを取得する
	/// </summary>
	/// <returns></returns>
	public static string GetDocumentPath()
	{
		if( (Application.platform == RuntimePlatform.Android) ||
		   (Application.platform == RuntimePlatform.IPhonePlayer) )
		{
			return Application.persistentDataPath + "/";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// 角度を比較
	/// </summary>
	/// <returns>近いほうの角度</returns>
	/// <param name="main">比較対象の角度</param>
	/// <param name="lhs">比較角度０</param>
	/// <param name="rhs">比較角度１</param>
	public static float NearAngle(float main, float lhs, float rhs)
	{
		float angle;
		float min = float.PositiveInfinity;
		bool lorR = false;
		// The plus and minus 360 variants let angles across the wrap count as close, and ties keep
		// the earlier candidate because only a strictly smaller distance wins. Example: main 350,
		// lhs 10, rhs 300 gives 340 and 50 directly, then 20 for lhs minus 360, so 10 is returned.
		angle = Mathf.Abs(main - lhs);
		if(angle < min)
		{
			min = angle;
			lorR = true;
		}
		angle = Mathf.Abs(main - rhs);
		if(angle < min)
		{
			min = angle;
			lorR = false;
		}
		
		angle = Mathf.Abs(main - lhs + 360.0f);
		if(angle < min)
		{
			min = angle;
			lorR = true;
		}
		angle = Mathf.Abs(main - rhs + 360.0f);
		if(angle < min)
		{
			min = angle;
			lorR = false;
		}
		
		angle = Mathf.Abs(main - lhs - 360.0f);
		if(angle < min)
		{
			min = angle;
			lorR = true;
		}
		angle = Mathf.Abs(main - rhs - 360.0f);
		if(angle < min)
		{
			min = angle;
			lorR = false;
		}
		if(lorR)
		{
			return lhs;
		}
		
		return rhs;
	}
	
	public static void Swap<T>(ref T lhs, ref T rhs)
	{
		T temp = lhs;
		lhs = rhs;
		rhs = temp;
	}

	#region AI用

	/// <summary>
	/// 正面一定の角度以内にターゲットがあるか
	/// </summary>
	/// <returns>全ターゲットが視野内ならtrue</returns>
	/// <param name="main">Main.こっちから見て</param>
	/// <param name="target">Target.あっちの</param>
	/// <param name="view_angle">視野</param>
	public static bool VisualFieldChack( Transform main, Transform[] target ,float view_angle)
	{
		float dot_forward = 0.0f;
		Vector3 main_forward = main.rotation * Vector3.forward;
		// Forward and target directions are flattened to the horizontal plane, so height
		// differences are ignored; view_angle is compared in degrees against the angle from
		// forward.
		main_forward.y = 0.0f;
		main_forward.Normalize();
		Vector3 target_dir;
		
		foreach( Transform t in target )
		{
			target_dir = t.position - main.position;
			target_dir.y = 0.0f;
			target_dir.Normalize();
			
			dot_forward = Vector3.Dot( target_dir ,main_forward );
			dot_forward = Mathf.Acos( dot_forward );
			dot_forward *= Mathf.Rad2Deg;
			Debug.Log( t + " " + Mathf.Abs(dot_forward) );		
			
			// The first target outside the field ends the check with false; an empty array returns
			// true.
			if( Mathf.Abs(dot_forward) > view_angle ){
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// ターゲットとの角度.１番近い奴.
	/// </summary>
	/// <returns>Angle.</returns>
	/// <param name="main">Main.こっちから見て</param>
	/// <param name="target">Target.あっちの角度</param>
	public static float AngleChack( Transform main, Transform[] target )
	{
		float dot_forward = 0.0f;
		Vector3 main_forward;
		Vector3 target_dir;
		float angle = -1.0f;
		
		main_forward = main.rotation * Vector3.forward;
		main_forward.y = 0.0f;
		main_forward.Normalize();
		
		
		foreach( Transform t in target )
		{
			target_dir = t.position - main.position;
			target_dir.y = 0.0f;
			target_dir.Normalize();
			
			dot_forward = Vector3.Dot( target_dir ,main_forward );
			dot_forward = Mathf.Acos( dot_forward );
			
			// Keeps the largest angle, that of the target furthest from forward; with an empty
			// array the initial -1 radian comes back as about -57.3 degrees.
			if( Mathf.Abs(dot_forward) > angle )
			{
				angle = Mathf.Abs(dot_forward);
			}
		}
		
		return angle * Mathf.Rad2Deg;
	}
	
	/// <summary>
	/// ターゲットとの最短距離.１番近い奴.
	/// </summary>
	/// <returns>最短距離のベクトル.</returns>
	/// <param name="main">Main.こっちから見て</param>
	/// <param name="target">Target.あっちの</param>
	public static Vector3 MinDistanceChack( Transform main, Transform[] target )
	{
		Vector3 temp;
		Vector3 min = Vector3.one * float.PositiveInfinity;
		
		foreach( Transform t in target )
		{
			temp = t.position - main.position;
			temp.y = 0.0f;
			
			// Compares squared horizontal lengths, so no square root is taken; an empty array
			// returns a vector of positive infinities.
			if( temp.sqrMagnitude < min.sqrMagnitude )
			{
				min = temp;
			}
		}
		return min;
	}	
	#endregion

	#endregion
}
