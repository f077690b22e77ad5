// Stand-in for UnityEngine.Camera: projection math between the screen, the viewport and the world; it draws nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField]
		bool m_Orthographic = false;
		[SerializeField]
		float m_OrthographicSize = 5f;
		[SerializeField]
		float m_FieldOfView = 60f;
		[SerializeField]
		float m_NearClipPlane = 0.3f;
		[SerializeField]
		Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }

		public Rect pixelRect
		{
			get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
		}

		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		// Half the view's height and width at distance z in front of the camera.
		void HalfExtents(float z, out float halfW, out float halfH)
		{
			if (m_Orthographic)
				halfH = m_OrthographicSize;
			else
				halfH = (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			halfW = halfH * aspect;
		}

		// x, y in 0..1 across the view; z the distance along the camera's forward.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfW, halfH;
			HalfExtents(position.z, out halfW, out halfH);
			Vector3 local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfW, halfH;
			HalfExtents(local.z, out halfW, out halfH);
			float x = halfW != 0f ? local.x / halfW : 0f;
			float y = halfH != 0f ? local.y / halfH : 0f;
			return new Vector3(x * 0.5f + 0.5f, y * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}
	}
}
