// Stand-in for the Unity engine: a plain physics engine, not Unity's. Boxes along the world axes,
// ray casts, trigger messages, and rigid bodies driven on flat ground by their wheels, with no
// gravity and no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	// A box of size × the object's world scale around its world position; rotation is left out.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position, h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			min = c - h;
			max = c + h;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float mass = 1;
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public Rigidbody rigidbody { get { return Physics.Body(collider.transform); } }
	}

	// Rays pass through wheels; the body they belong to is driven by them.
	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public float steerAngle, motorTorque, brakeTorque;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
		public float rpm { get; internal set; }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit ground;
			if (!Physics.Raycast(transform.position, -transform.up, out ground, radius + suspensionDistance)) return false;
			Rigidbody body = Physics.Body(transform);
			hit.point = ground.point;
			hit.sidewaysSlip = body == null ? 0 : Vector3.Dot(body.velocity, body.transform.right);
			return true;
		}
	}

	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static readonly List<BoxCollider> boxes = new List<BoxCollider>();

		internal static Rigidbody Body(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				var body = t.GetComponent<Rigidbody>();
				if (body != null) return body;
			}
			return null;
		}

		// The enabled boxes of active scene objects.
		static List<BoxCollider> Boxes()
		{
			return boxes.FindAll(box => box.enabled && box.gameObject.activeInHierarchy);
		}

		// The nearest box along the ray within maxDistance, triggers included; a box that holds the
		// origin is passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (var box in Boxes())
			{
				if (box.gameObject.layer == IgnoreRaycastLayer) continue;
				Vector3 min, max;
				box.Bounds(out min, out max);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int face = -1;
				bool inside = true;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (origin[i] <= min[i] || origin[i] >= max[i]) inside = false;
					if (Math.Abs(d[i]) < 1e-9f)
					{
						if (origin[i] < min[i] || origin[i] > max[i]) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
					if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); face = i; }
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (inside || near > far || near < 0 || near > best) continue;
				best = near;
				var normal = Vector3.zero;
				normal[face] = d[face] > 0 ? -1 : 1;
				hit = new RaycastHit { collider = box, point = origin + d * near, normal = normal };
			}
			return hit.collider != null;
		}

		internal static void Step(float dt)
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
			{
				Drive(body, dt);
				body.transform.position += body.velocity * dt;
			}

			// OnTriggerEnter to both objects, once for each entry of a trigger
			var boxes = Boxes();
			var min = new Vector3[boxes.Count];
			var max = new Vector3[boxes.Count];
			for (int i = 0; i < boxes.Count; i++) boxes[i].Bounds(out min[i], out max[i]);
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					if (!boxes[i].isTrigger && !boxes[j].isTrigger || !Overlap(min[i], max[i], min[j], max[j])) continue;
					var pair = ((Collider)boxes[i], (Collider)boxes[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			touching = now;
			foreach (var pair in entered)
			{
				Trigger(pair.Item1, pair.Item2);
				Trigger(pair.Item2, pair.Item1);
			}
		}

		static void Trigger(Collider to, Collider other)
		{
			foreach (var component in to.gameObject.components.ToArray())
				if (component is MonoBehaviour) Engine.Send((MonoBehaviour)component, "OnTriggerEnter", other);
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		// The wheels' torques speed the body up or brake it along its forward axis, their sideways
		// friction takes away its sideways speed, and the steering wheels turn it.
		static void Drive(Rigidbody body, float dt)
		{
			var wheels = new List<WheelCollider>();
			Wheels(body.transform, wheels);
			if (wheels.Count == 0) return;
			Transform t = body.transform;
			Vector3 forward = t.forward, right = t.right, up = t.up;
			float s = Vector3.Dot(body.velocity, forward), l = Vector3.Dot(body.velocity, right), u = Vector3.Dot(body.velocity, up);
			float brake = 0, grip = 0, steer = 0, front = float.MinValue, back = float.MaxValue;
			int steering = 0;
			foreach (var w in wheels)
			{
				s += w.motorTorque / (w.radius * body.mass) * dt;
				brake += w.brakeTorque / (w.radius * body.mass) * dt;
				grip += w.sidewaysFriction.stiffness / wheels.Count;
				if (w.steerAngle != 0) { steer += w.steerAngle; steering++; }
				float z = t.InverseTransformPoint(w.transform.position).z;
				front = Math.Max(front, z);
				back = Math.Min(back, z);
			}
			s = s > 0 ? Math.Max(0, s - brake) : Math.Min(0, s + brake);
			l *= 1 - grip;
			body.velocity = forward * s + right * l + up * u;
			if (steering > 0)
			{
				float turn = s * (float)Math.Tan(steer / steering * Mathf.Deg2Rad) / Math.Max(1, front - back) * dt;
				t.Rotate(0, turn * Mathf.Rad2Deg, 0);
			}
			foreach (var w in wheels) w.rpm = s / (2 * Mathf.PI * w.radius) * 60;
		}

		static void Wheels(Transform t, List<WheelCollider> wheels)
		{
			foreach (var child in t.children)
			{
				var wheel = child.GetComponent<WheelCollider>();
				if (wheel != null) wheels.Add(wheel);
				Wheels(child, wheels);
			}
		}
	}
}
