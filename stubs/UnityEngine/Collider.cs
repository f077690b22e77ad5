// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider and CharacterController: shapes as world boxes (AABBs) for Physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		// Every collider made, for Physics; dead ones are dropped as they are met.
		internal static readonly List<Collider> all = new List<Collider>();

		[SerializeField]
		bool m_Enabled = true;
		[SerializeField]
		bool m_IsTrigger;

		public Collider()
		{
			all.Add(this);
		}

		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		// The world-space box around the shape.
		internal virtual Bounds WorldBounds()
		{
			return new Bounds(transform.position, Vector3.zero);
		}

		internal override bool IsEnabled { get { return m_Enabled; } }

		// Takes part in physics: alive, enabled, its object active in the scene (not a prefab asset).
		internal bool IsLive
		{
			get { return this != null && m_Enabled && !gameObject.m_IsAsset && gameObject.activeInHierarchy; }
		}

		// A point given in t's local space, in world space (through every parent's position, rotation and scale).
		internal static Vector3 LocalToWorld(Transform t, Vector3 point)
		{
			while (t != null)
			{
				point = t.localPosition + t.localRotation * Vector3.Scale(t.localScale, point);
				t = t.parent;
			}
			return point;
		}

		// The product of the scales down the parent chain.
		internal static Vector3 LossyScale(Transform t)
		{
			Vector3 s = Vector3.one;
			while (t != null)
			{
				s = Vector3.Scale(s, t.localScale);
				t = t.parent;
			}
			return s;
		}

		// The world box around a local box (center, size) of transform t.
		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 half = size * 0.5f;
			Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			Vector3 max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(
					center.x + ((i & 1) == 0 ? -half.x : half.x),
					center.y + ((i & 2) == 0 ? -half.y : half.y),
					center.z + ((i & 4) == 0 ? -half.z : half.z));
				Vector3 w = LocalToWorld(t, corner);
				min = Vector3.Min(min, w);
				max = Vector3.Max(max, w);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField]
		Vector3 m_Center = Vector3.zero;
		[SerializeField]
		Vector3 m_Size = Vector3.one;

		internal override Bounds WorldBounds()
		{
			return BoxBounds(transform, m_Center, m_Size);
		}
	}

	public class SphereCollider : Collider
	{
		[SerializeField]
		Vector3 m_Center = Vector3.zero;
		[SerializeField]
		float m_Radius = 0.5f;

		// The sphere scales by the largest axis of the lossy scale, as Unity's does.
		internal override Bounds WorldBounds()
		{
			Vector3 s = LossyScale(transform);
			float r = m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Bounds(LocalToWorld(transform, m_Center), new Vector3(r, r, r) * 2f);
		}
	}

	public class CharacterController : Collider
	{
		[SerializeField]
		Vector3 m_Center = Vector3.zero;
		[SerializeField]
		float m_Radius = 0.5f;
		[SerializeField]
		float m_Height = 2f;

		// Touched the ground in the last Move, as in Unity; the game never calls Move, so never.
		public bool isGrounded { get { return false; } }

		internal override Bounds WorldBounds()
		{
			Vector3 s = LossyScale(transform);
			// The capsule is treated as a box 2r wide and h tall, so its corners touch things that
			// Unity's rounded capsule ends would miss.
			float r = m_Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float h = Math.Max(m_Height * Math.Abs(s.y), r * 2f);
			return new Bounds(LocalToWorld(transform, m_Center), new Vector3(r * 2f, h, r * 2f));
		}
	}
}
