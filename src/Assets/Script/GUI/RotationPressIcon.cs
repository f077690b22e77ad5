/*
 * Lets a slot icon rotate its parent roulette by asking the RotationGUI to step right or left,
 * depending on where the icon's slot currently sits. Moves of two steps run as coroutines that
 * press once, wait, then press again. Presses are ignored while the roulette is swiping or already
 * moving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RotationPressIcon : MonoBehaviour {

	//----------
	// 定数
	//----------
	// 右に動かせる回数
	private	const	int			RightMoveMax		= 2;
	// 左に動かせる回数
	private	const	int			LeftMoveMax			= 2;
	// 2個以上動かす時のディレイ
	private	const	float		DelayTime			= 0.45f;

	//----------
	// メンバー変数
	//----------
	// ルーレットグループのアイテム情報
	private RotationGUI.RotationInfo[]	mRotationInfo;
	// 親となるルーレットの位置
	[SerializeField]
	private		int					m_RotationIconIndex;
	// 親となるルーレットGUIのスクリプト
	[SerializeField]
	private		RotationGUI			m_RotationGUI;

	//-----
	// 初期化
	//-----
	void Awake ()
	{
		// Fetched once in Awake, so m_RotationGUI must already be assigned in the inspector; the
		// array is indexed by m_RotationIconIndex.
		mRotationInfo = m_RotationGUI.getRotationInfo();
	}

	//-----
	// スライドアイコンボタンが押された
	//-----
	private void SliderIconPressed() 
	{
		// Starting a move while another is in progress is blocked here, so queued presses are
		// dropped rather than stacked.
		if( !m_RotationGUI.IsSwiping && !m_RotationGUI.IsRightMoveUpdate && !m_RotationGUI.IsLeftMoveUpdate ) 
		{
			// Slot 3 steps right once, 4 right twice, 0 left twice and 1 left once; any other
			// value, such as 2, does nothing.
			if( mRotationInfo[m_RotationIconIndex].CurrentIndex == 3 )
			{
				// 引数で動かす数を指定できる
				m_RotationGUI.RightButtonPressed( 1 );
			}
			else if( mRotationInfo[m_RotationIconIndex].CurrentIndex == 4 )
			{
				StartCoroutine( "DelayRightTwiceMove" );
			}
			else if( mRotationInfo[m_RotationIconIndex].CurrentIndex == 0 )
			{
				StartCoroutine( "DelayLeftTwiceMove" );
			}
			else if( mRotationInfo[m_RotationIconIndex].CurrentIndex == 1 )
			{
				m_RotationGUI.LeftButtonPressed( 1 );
			}
		}
	}

	//-----
	// 連続で2個右に動かす
	//-----
	private IEnumerator DelayRightTwiceMove()
	{
		for( int i=0 ;i < RightMoveMax; i++ )
		{
			m_RotationGUI.RightButtonPressed( 1 );
			// The wait also follows the last press, so a two-step coroutine lasts 2 × 0.45 = 0.9
			// seconds.
			yield return new WaitForSeconds( DelayTime );
		}
	}

	//-----
	// 連続で2個左に動かす
	//-----
	private IEnumerator DelayLeftTwiceMove()
	{
		for( int i=0 ;i < LeftMoveMax; i++ )
		{
			m_RotationGUI.LeftButtonPressed( 1 );
			yield return new WaitForSeconds( DelayTime );
		}
	}
}
