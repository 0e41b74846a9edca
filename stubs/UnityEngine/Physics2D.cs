// Stand-in for the Unity engine: 2D colliders, rigidbodies, joints and queries, written from the
// calls in src/. Nothing is simulated: bodies and joints hold their values, the host raises the
// trigger and collision events, and the queries test enabled box colliders as axis-aligned boxes.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		/// <summary>The point of this collider nearest to the given one.</summary>
		public virtual Vector2 ClosestPoint(Vector2 position) { return transform.position; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Vector2 Min { get { Vector2 c = (Vector2)transform.position + offset; return new Vector2(c.x - size.x / 2, c.y - size.y / 2); } }
		internal Vector2 Max { get { Vector2 c = (Vector2)transform.position + offset; return new Vector2(c.x + size.x / 2, c.y + size.y / 2); } }

		public override Vector2 ClosestPoint(Vector2 position)
		{
			return new Vector2(Math.Clamp(position.x, Min.x, Max.x), Math.Clamp(position.y, Min.y, Max.y));
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		Vector2[] edgePoints = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

		public Vector2[] points { get { return (Vector2[])edgePoints.Clone(); } set { edgePoints = (Vector2[])value.Clone(); } }

		public override Vector2 ClosestPoint(Vector2 position)
		{
			Vector2 best = transform.position;
			float bestDistance = float.MaxValue;
			for (int i = 0; i + 1 < edgePoints.Length; i++)
			{
				Vector2 a = (Vector2)transform.position + edgePoints[i], b = (Vector2)transform.position + edgePoints[i + 1];
				Vector2 ab = b - a;
				float length = ab.x * ab.x + ab.y * ab.y;
				float t = length == 0 ? 0 : Math.Clamp(((position.x - a.x) * ab.x + (position.y - a.y) * ab.y) / length, 0f, 1f);
				Vector2 p = a + ab * t;
				float d = Vector3.Distance(p, position);
				if (d < bestDistance)
				{
					bestDistance = d;
					best = p;
				}
			}
			return best;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float drag;
		public float gravityScale = 1f;
		public Vector2 centerOfMass;
		public float rotation;

		/// <summary>The body is turned to the angle at once.</summary>
		public void MoveRotation(float angle)
		{
			// Unity applies MoveRotation during the next physics step; here the rotation field and
			// the transform change before the call returns.
			rotation = angle;
			transform.rotation = Quaternion.Euler(0, 0, angle);
		}

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			// Mass is ignored, as if every body weighed 1; Unity divides the force by the body's
			// mass in both modes.
			velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Time.deltaTime);
		}
	}

	public enum ForceMode2D { Force, Impulse }

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public bool autoConfigureConnectedAnchor = true;
		public Vector2 anchor;
		public Vector2 connectedAnchor;
	}

	public class FixedJoint2D : Joint2D { }

	public struct JointMotor2D
	{
		public float motorSpeed;
	}

	public class HingeJoint2D : Joint2D
	{
		public bool useMotor;
		public JointMotor2D motor;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public Collision2D(GameObject other, Vector2 point)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint2D { point = point } };
		}

		public GameObject gameObject { get; }
		public ContactPoint2D[] contacts { get; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;

		public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>The nearest enabled box collider of an active object on the mask's layers along the ray.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = DefaultRaycastLayers)
		{
			Vector3 dir = ((Vector3)direction).normalized;
			RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
			foreach (BoxCollider2D box in Boxes(layerMask))
			{
				float near = 0f, far = distance;
				if (Slab(origin.x, dir.x, box.Min.x, box.Max.x, ref near, ref far) && Slab(origin.y, dir.y, box.Min.y, box.Max.y, ref near, ref far) && near < best.distance)
					best = new RaycastHit2D { collider = box, distance = near, point = origin + (Vector2)(dir * near) };
			}
			return best.collider == null ? new RaycastHit2D() : best;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return Boxes(layerMask).FirstOrDefault(b => point.x >= b.Min.x && point.x <= b.Max.x && point.y >= b.Min.y && point.y <= b.Max.y);
		}

		static BoxCollider2D[] Boxes(int layerMask)
		{
			return EngineHost.Live().Where(o => ((1 << o.layer) & layerMask) != 0).SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToArray();
		}

		static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(dir) < 1e-8f)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
