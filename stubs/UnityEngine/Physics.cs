// Stand-in for UnityEngine.Physics and RaycastHit: rays against the colliders' world boxes, and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public static class Physics
	{

		// Trigger pairs that overlapped at the last Simulate.
		static readonly HashSet<Pair> touching = new HashSet<Pair>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		// The nearest collider on the mask's layers that the ray enters within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			if (ray.direction.sqrMagnitude == 0f)
				return false;
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				RaycastHit hit;
				if (RaycastCollider(c, ray, maxDistance, out hit) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		// A ray against one collider's world box. As in Unity, a ray that starts inside the shape does not hit it.
		internal static bool RaycastCollider(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Bounds b = c.WorldBounds();
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			double tEnter = double.NegativeInfinity, tExit = double.PositiveInfinity;
			int enterAxis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				double t1 = (lo[i] - o[i]) / d[i];
				double t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2)
				{
					double t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > tEnter)
				{
					tEnter = t1;
					enterAxis = i;
				}
				tExit = Math.Min(tExit, t2);
				if (tEnter > tExit)
					return false;
			}
			if (enterAxis < 0 || tEnter < 0 || tEnter > maxDistance)
				return false;
			Vector3 normal = Vector3.zero;
			normal[enterAxis] = d[enterAxis] > 0f ? -1f : 1f;
			hit.distance = (float)tEnter;
			hit.point = ray.GetPoint((float)tEnter);
			hit.normal = normal;
			hit.collider = c;
			return true;
		}

		// Colliders that take part now; dead ones leave the list.
		static List<Collider> LiveColliders()
		{
			List<Collider> live = new List<Collider>();
			for (int i = Collider.all.Count - 1; i >= 0; i--)
			{
				Collider c = Collider.all[i];
				if (c == null)
				{
					Collider.all.RemoveAt(i);
					continue;
				}
				if (c.IsLive)
					live.Add(c);
			}
			live.Reverse();
			return live;
		}

		// Engine, once a frame: trigger messages between overlapping colliders where one is a trigger
		// and one is a CharacterController (the moving body; Unity needs one too).
		// OnTriggerEnter on the first frame of overlap, OnTriggerStay after, OnTriggerExit when they part;
		// each side gets the other collider.
		internal static void Simulate()
		{
			List<Collider> live = LiveColliders();
			Bounds[] boxes = new Bounds[live.Count];
			for (int i = 0; i < live.Count; i++)
				boxes[i] = live[i].WorldBounds();

			HashSet<Pair> now = new HashSet<Pair>();
			List<Pair> entered = new List<Pair>();
			List<Pair> stayed = new List<Pair>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					// As in Unity, one side must be able to move (a CharacterController): still scenery never meets.
					if (!(a is CharacterController) && !(b is CharacterController))
						continue;
					if (a.gameObject == b.gameObject || !Overlap(boxes[i], boxes[j]))
						continue;
					Pair pair = new Pair(a, b);
					now.Add(pair);
					if (touching.Contains(pair))
						stayed.Add(pair);
					else
						entered.Add(pair);
				}
			}
			List<Pair> exited = new List<Pair>();
			foreach (Pair pair in touching)
			{
				if (!now.Contains(pair))
					exited.Add(pair);
			}
			touching.Clear();
			touching.UnionWith(now);

			foreach (Pair pair in exited)
			{
				// No exit message for a collider that was destroyed or switched off, as in Unity.
				if (pair.a.IsLive && pair.b.IsLive)
					Send(pair, "OnTriggerExit");
			}
			foreach (Pair pair in entered)
				Send(pair, "OnTriggerEnter");
			foreach (Pair pair in stayed)
				Send(pair, "OnTriggerStay");
		}

		// Boxes that share space (touching faces do not count).
		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			return a0.x < b1.x && a1.x > b0.x && a0.y < b1.y && a1.y > b0.y && a0.z < b1.z && a1.z > b0.z;
		}

		static void Send(Pair pair, string message)
		{
			if (pair.a.IsLive && pair.b.IsLive)
				pair.a.gameObject.SendMessage(message, pair.b, SendMessageOptions.DontRequireReceiver);
			if (pair.a.IsLive && pair.b.IsLive)
				pair.b.gameObject.SendMessage(message, pair.a, SendMessageOptions.DontRequireReceiver);
		}

		// Engine.Reset: no colliders, nothing touching.
		internal static void Reset()
		{
			touching.Clear();
			Collider.all.Clear();
		}

		struct Pair : IEquatable<Pair>
		{
			public readonly Collider a;
			public readonly Collider b;

			public Pair(Collider a, Collider b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(Pair other)
			{
				return ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b);
			}

			public override bool Equals(object obj)
			{
				return obj is Pair && Equals((Pair)obj);
			}

			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			}
		}
	}
}
