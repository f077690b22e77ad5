/*
 * Scales the rect's size once on awake by the resolution scale, so 400x100 with scale (1.5, 2)
 * becomes 600x200.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollVerticalAutoScaleWidth : MonoBehaviour {

	[SerializeField]
	private	RectTransform	m_RectTrans;

	void Awake () {
		if (m_RectTrans == null)
		{
			m_RectTrans = GetComponent<RectTransform>();
		}
		if (m_RectTrans)
		{
			m_RectTrans.sizeDelta = new Vector2(m_RectTrans.sizeDelta.x * Utility.GetResolutionScale().x, m_RectTrans.sizeDelta.y * Utility.GetResolutionScale().y);
		}
		
	}
	
}
