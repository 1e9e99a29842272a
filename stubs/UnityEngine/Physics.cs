// A stand-in for the engine: plain physics. Colliders are axis-aligned boxes; bodies move by their
// velocity; wheels only keep an rpm. Host.FixedStep runs it after each FixedUpdate.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(0.5f, 0.5f, 0.5f); // half extents

		internal bool Overlaps(Collider o)
		{
			Vector3 d = transform.position - o.transform.position;
			return Math.Abs(d.x) < size.x + o.size.x && Math.Abs(d.y) < size.y + o.size.y && Math.Abs(d.z) < size.z + o.size.z;
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		internal Collision(GameObject other) { gameObject = other; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 centerOfMass;
		Vector3 velocity, angularVelocity, force, torque;

		public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
		public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);

		internal void Step(float dt)
		{
			// Force and torque act as if the body had mass 1; Unity divides them by the body's
			// mass and inertia.
			velocity += (force + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero)) * dt;
			angularVelocity += torque * dt;
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			if (angularVelocity.magnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct JointSpring { public float spring, damper; }
	public struct WheelFrictionCurve { public float extremumSlip, asymptoteSlip, asymptoteValue, stiffness; }
	public struct WheelHit { public Vector3 point; }

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm, radius = 0.5f, mass = 20, suspensionDistance;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction = new WheelFrictionCurve { extremumSlip = 1 };

		// The rpm rises with the motor torque over the wheel's mass and falls to 0 under the brake.
		internal void Step(float dt)
		{
			rpm += motorTorque / mass * dt * 60;
			if (brakeTorque > 0) rpm = Mathf.MoveTowards(rpm, 0, brakeTorque / mass * dt * 60);
		}

		// The point below the wheel at its radius.
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { point = transform.position - transform.up * radius };
			// Always true, where Unity returns false while the wheel is off the ground.
			return true;
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() => touching.Clear();

		static List<Collider> Colliders() =>
			Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => !(c is WheelCollider)).ToList();

		internal static void Step(float dt)
		{
			foreach (Rigidbody b in Host.Live().Select(g => g.rigidbody).Where(b => b != null).ToList()) b.Step(dt);
			foreach (WheelCollider w in Host.Live().SelectMany(g => g.components.OfType<WheelCollider>()).ToList()) w.Step(dt);
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
			foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToList())
			{
				// Enter messages go to any newly overlapping pair, where Unity needs a Rigidbody
				// on one of the two; no stay or exit messages are sent.
				if (a.isTrigger || b.isTrigger)
				{
					Host.Send(a.gameObject, "OnTriggerEnter", b);
					Host.Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Host.Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
					Host.Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
				}
			}
			touching = now;
		}

		// The nearest box along the ray within the distance, leaving out boxes that hold its start.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				Vector3 lo = c.transform.position - c.size, hi = c.transform.position + c.size;
				float near = 0, far = distance;
				bool inside = true, miss = false;
				for (int k = 0; k < 3; k++)
				{
					inside &= origin[k] > lo[k] && origin[k] < hi[k];
					if (Math.Abs(d[k]) < 1e-9) { miss |= origin[k] < lo[k] || origin[k] > hi[k]; continue; }
					float t1 = (lo[k] - origin[k]) / d[k], t2 = (hi[k] - origin[k]) / d[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (inside || miss || near > far || near > best) continue;
				best = near;
				found = true;
				hitInfo = new RaycastHit { transform = c.transform };
			}
			return found;
		}
	}
}
