using UnityEngine;
using System.Collections;

/// <summary>
/// Simple effect.アニメーションをして終了するエフェクト
/// </summary>
public class SimpleEffect : MonoBehaviour {
	
	[SerializeField]
	private Animation targetAnimation;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine("WaitAnimationEnd");
	}
	
	/// <summary>
	/// アニメーションの終了を待つ
	/// </summary>
	/// <returns>The animation end.</returns>
	private IEnumerator WaitAnimationEnd()
	{
		while(targetAnimation.isPlaying)
		{
			yield return 0;
		}
		Destroy(this.gameObject);
	}
}
