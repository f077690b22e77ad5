// Stand-in for UnityEngine.Canvas and RectTransform: the layout values uGUI scripts read; nothing is laid out or drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		[SerializeField]
		Camera m_WorldCamera;

		public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; } }
	}

	public class RectTransform : Transform
	{
		[SerializeField]
		Vector2 m_SizeDelta = new Vector2(100f, 100f);
		[SerializeField]
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		// The rectangle in local space, around the pivot (the anchors together, so size is sizeDelta).
		public Rect rect
		{
			get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
		}
	}
}
