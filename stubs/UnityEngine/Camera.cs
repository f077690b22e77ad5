// Stand-in for UnityEngine.Camera: projection math between the screen, the viewport and the world; it draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Every camera made, for Camera.main and allCameras.
		static readonly List<Camera> made = new List<Camera>();

		[SerializeField]
		bool m_Orthographic;
		[SerializeField]
		float m_OrthographicSize = 5f;
		[SerializeField]
		float m_FieldOfView = 60f;
		[SerializeField]
		float m_NearClipPlane = 0.3f;
		[SerializeField]
		float m_FarClipPlane = 1000f;
		[SerializeField]
		Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public Camera()
		{
			made.Add(this);
		}

		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		public Rect pixelRect
		{
			get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
		}

		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		// The first enabled, active camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Live())
				{
					if (c.gameObject.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		public static Camera[] allCameras { get { return Live().ToArray(); } }

		static List<Camera> Live()
		{
			List<Camera> live = new List<Camera>();
			for (int i = made.Count - 1; i >= 0; i--)
			{
				if (made[i] == null)
					made.RemoveAt(i);
			}
			foreach (Camera c in made)
			{
				if (c.enabled && !c.gameObject.m_IsAsset && c.gameObject.activeInHierarchy)
					live.Add(c);
			}
			return live;
		}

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

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			if (m_Orthographic)
			{
				Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
				return new Ray(origin, transform.rotation * Vector3.forward);
			}
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			return new Ray(near, near - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}

		// Engine.Reset.
		internal static void Reset()
		{
			made.Clear();
		}
	}
}
