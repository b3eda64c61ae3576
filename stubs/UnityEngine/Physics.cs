// Stand-in for Unity's physics: a flat ground at y = 0 and no walls; upright capsule colliders, a CharacterController,
// rigidbodies under gravity, raycasts and trigger enters. No real physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>An upright capsule: radius, height and center around the transform's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public float radius = 0.5f, height = 2;
		public Vector3 center;

		internal Vector3 Middle { get { return transform.position + center; } }
	}

	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider
	{
		float fall;
		public Vector3 velocity { get; private set; }

		/// <summary>Moves by motion, never below the ground; does nothing while disabled.</summary>
		public void Move(Vector3 motion)
		{
			if (!enabled) return;
			Vector3 from = transform.position, to = from + motion;
			if (to.y < 0) to.y = 0;
			transform.position = to;
			velocity = (to - from) / Time.deltaTime;
		}

		/// <summary>Moves at speed on the ground plane and lets gravity pull the body down.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			fall += Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
			if (transform.position.y <= 0) fall = 0;
			return transform.position.y <= 0;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
		}

		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.deltaTime; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		static Collider[] Colliders() { return Engine.Live().OfType<Collider>().Where(c => c.enabled).ToArray(); }

		/// <summary>Moves the bodies, then sends OnTriggerEnter to a trigger's behaviours when a mover starts to overlap it.</summary>
		internal static void Step()
		{
			foreach (var body in Engine.Live().OfType<Rigidbody>().Where(b => !b.isKinematic).ToArray())
			{
				var t = body.transform;
				body.velocity += gravity * Time.deltaTime;
				t.position += body.velocity * Time.deltaTime;
				float spin = body.angularVelocity.magnitude * Mathf.Rad2Deg * Time.deltaTime;
				if (spin > 0) t.rotation = Quaternion.AngleAxis(spin, body.angularVelocity) * t.rotation;
				if (t.position.y < 0 && body.GetComponents<Collider>().Any(c => c.enabled && !c.isTrigger))
				{
					t.position = new Vector3(t.position.x, 0, t.position.z);
					body.velocity = body.angularVelocity = Vector3.zero;
				}
			}
			var colliders = Colliders();
			foreach (var trigger in colliders.Where(c => c.isTrigger))
				foreach (var mover in colliders.Where(c => c != trigger && !c.isTrigger && (c is CharacterController || c.rigidbody)))
				{
					var pair = new KeyValuePair<Collider, Collider>(trigger, mover);
					if (!Overlap(trigger, mover)) contacts.Remove(pair);
					else if (contacts.Add(pair))
						foreach (var b in trigger.GetComponents<MonoBehaviour>()) Engine.Send(b, "OnTriggerEnter", mover);
				}
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.Middle - b.Middle;
			return new Vector3(d.x, 0, d.z).magnitude < a.radius + b.radius && Math.Abs(d.y) < (a.height + b.height) / 2;
		}

		/// <summary>Every enabled collider of an active object in the mask that the ray meets within distance, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Vector3 d = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Vector3 o = origin - c.Middle;
				float a = d.x * d.x + d.z * d.z, b = 2 * (o.x * d.x + o.z * d.z), k = o.x * o.x + o.z * o.z - c.radius * c.radius;
				float t = 0;
				if (k > 0)
				{
					float disc = b * b - 4 * a * k;
					if (a < 1e-8f || disc < 0) continue;
					t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
				}
				Vector3 p = origin + d * t;
				if (t < 0 || t > distance || Math.Abs(p.y - c.Middle.y) > c.height / 2) continue;
				hits.Add(new RaycastHit { transform = c.transform, point = p, distance = t, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
