// Stand-in for the Unity engine's physics (UnityEngine), plainly: Rigidbody integration of forces,
// gravity and torques, sphere and box colliders, wheel colliders that carry their bodies over the
// ground, ray casts, overlap tests and the contact messages OnCollisionEnter and OnTriggerEnter.
// Bodies pass through each other: there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		// The body's transform when the collider belongs to a rigidbody, as in Unity.
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody body = collider.attachedRigidbody;
				return body != null ? body.transform : collider.transform;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 centerOfMass;
		Vector3? m_InertiaTensor;
		internal Vector3 m_Force, m_Torque;

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		// Set by the script, or worked out from the first collider.
		public Vector3 inertiaTensor
		{
			get
			{
				if (m_InertiaTensor.HasValue) return m_InertiaTensor.Value;
				// Only a BoxCollider, or failing that a SphereCollider, on the body's own
				// GameObject shapes the tensor, while Unity works it out from all the colliders
				// attached to the body.
				BoxCollider box = GetComponent<BoxCollider>();
				if (box != null)
				{
					Vector3 s = Vector3.Scale(box.size, transform.lossyScale);
					return new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12f);
				}
				SphereCollider sphere = GetComponent<SphereCollider>();
				float r = sphere != null ? sphere.WorldRadius : 0.5f;
				return Vector3.one * (0.4f * mass * r * r);
			}
			set { m_InertiaTensor = value; }
		}

		public void AddRelativeForce(Vector3 force) { m_Force += transform.TransformDirection(force); }

		// A force off the centre of mass also turns the body.
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			m_Force += force;
			m_Torque += Vector3.Cross(position - worldCenterOfMass, force);
		}

		// The angular acceleration a torque gives, through the inertia about the body's own axes.
		Vector3 Turn(Vector3 torque)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * torque, inertia = inertiaTensor;
			return transform.rotation * new Vector3(local.x / inertia.x, local.y / inertia.y, local.z / inertia.z);
		}

		// Stops the body's motion into a surface at a point of it: an impulse along the normal.
		internal void StopAgainst(Vector3 point, Vector3 normal)
		{
			Vector3 r = point - worldCenterOfMass;
			float into = Vector3.Dot(velocity + Vector3.Cross(angularVelocity, r), normal);
			if (into >= 0f) return;
			float impulse = -into / (1f / mass + Vector3.Dot(Vector3.Cross(Turn(Vector3.Cross(r, normal)), r), normal));
			velocity += normal * (impulse / mass);
			angularVelocity += Turn(Vector3.Cross(r, normal * impulse));
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { m_Force = m_Torque = Vector3.zero; return; }
			velocity += (m_Force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;

			Quaternion rot = transform.rotation;
			angularVelocity += Turn(m_Torque) * dt;
			angularVelocity *= Mathf.Clamp01(1f - dt * angularDrag);
			angularVelocity = Vector3.ClampMagnitude(angularVelocity, maxAngularVelocity);
			m_Force = m_Torque = Vector3.zero;

			// The body turns about its centre of mass and moves with its velocity.
			Vector3 com = worldCenterOfMass;
			Quaternion turn = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity);
			transform.position = com + velocity * dt + turn * (transform.position - com);
			transform.rotation = turn * rot;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal virtual bool Raycast(Ray ray, out float distance, out Vector3 normal) { distance = 0; normal = Vector3.zero; return false; }
		internal virtual Vector3 ClosestPoint(Vector3 point) { return transform.position; }
		internal virtual float Reach { get { return 0f; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}

		internal override float Reach { get { return WorldRadius; } }

		internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0; normal = Vector3.zero;
			Vector3 oc = ray.origin - WorldCenter;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			if (c <= 0f) return false;
			float disc = b * b - c;
			if (disc < 0f || b > 0f) return false;
			distance = -b - (float)Math.Sqrt(disc);
			normal = (ray.GetPoint(distance) - WorldCenter).normalized;
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 d = point - WorldCenter;
			return d.magnitude <= WorldRadius ? point : WorldCenter + d.normalized * WorldRadius;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		Vector3 Half { get { return Vector3.Scale(size, transform.lossyScale) * 0.5f; } }
		Vector3 ToLocal(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - transform.TransformPoint(center)); }

		internal override float Reach { get { return Half.magnitude; } }

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 l = ToLocal(point), h = Half;
			Vector3 c = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return transform.TransformPoint(center) + transform.rotation * c;
		}

		internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0; normal = Vector3.zero;
			Vector3 o = ToLocal(ray.origin), d = Quaternion.Inverse(transform.rotation) * ray.direction, h = Half;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -h[i] || o[i] > h[i]) return false;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin <= 0f) return false;
			distance = tmin;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1f : 1f;
			normal = transform.rotation * n;
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public JointSpring suspensionSpring;
		public float mass = 20f;
		/// <summary>
		/// None of motorTorque, brakeTorque, suspensionSpring or the wheel's mass is read in this
		/// stub, so unlike Unity they do not drive, brake or spring the body.
		/// </summary>
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm { get; internal set; }

		// A ray down the suspension, from the wheel's centre to the bottom of its travel.
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			Rigidbody own = attachedRigidbody;
			RaycastHit ray;
			Vector3 origin = transform.TransformPoint(center);
			if (!Physics.Cast(new Ray(origin, -transform.up), out ray, suspensionDistance + radius, Physics.AllLayers, c => !c.isTrigger && (own == null || c.attachedRigidbody != own))) return false;
			hit.point = ray.point;
			hit.normal = ray.normal;
			hit.collider = ray.collider;
			return true;
		}

		// A wheel on the ground carries its body: the body sinks no lower than the wheel's radius
		// over the ground and, where the wheel touches, keeps no speed into it.
		internal void Carry()
		{
			WheelHit hit;
			Rigidbody body = attachedRigidbody;
			if (body == null || body.isKinematic || !GetGroundHit(out hit)) return;
			float sink = radius - Vector3.Dot(transform.TransformPoint(center) - hit.point, hit.normal);
			if (sink < -0.001f) return;
			if (sink > 0f) body.transform.position += hit.normal * sink;
			body.StopAgainst(hit.point, hit.normal);
		}

		// The wheel rolls with the body's speed along it while it is on the ground.
		internal void Roll()
		{
			WheelHit hit;
			Rigidbody body = attachedRigidbody;
			if (body == null || !GetGroundHit(out hit)) return;
			Vector3 along = Quaternion.AngleAxis(steerAngle, transform.up) * transform.forward;
			rpm = Vector3.Dot(body.velocity, along) / (2f * Mathf.PI * radius) * 60f;
		}
	}

	public static class Physics
	{
		public const int AllLayers = -1;
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly HashSet<Tuple<Collider, Collider>> s_Ignored = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> s_Touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			s_Ignored.Clear();
			s_Touching.Clear();
		}

		static List<Collider> Colliders()
		{
			return Scene.LiveComponents.OfType<Collider>().Where(c => c.enabled && !(c is WheelCollider)).ToList();
		}

		static bool InMask(Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		public static void IgnoreCollision(Collider a, Collider b)
		{
			s_Ignored.Add(Tuple.Create(a, b));
			s_Ignored.Add(Tuple.Create(b, a));
		}

		internal static bool Cast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask, Func<Collider, bool> accept)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				float d;
				Vector3 n;
				if (!InMask(c, layerMask) || !accept(c) || !c.Raycast(ray, out d, out n) || d > maxDistance) continue;
				if (found && d >= hit.distance) continue;
				found = true;
				hit.distance = d;
				hit.point = ray.GetPoint(d);
				hit.normal = n;
				hit.collider = c;
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, c => true);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => (c.ClosestPoint(position) - position).magnitude <= radius).ToArray();
		}

		// One physics step: bodies move, wheels roll, and pairs that have just come to overlap are told.
		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = Scene.LiveComponents.OfType<Rigidbody>().ToList();
			Dictionary<Rigidbody, Vector3> start = bodies.ToDictionary(b => b, b => b.transform.position);
			foreach (Rigidbody b in bodies) b.Integrate(dt);
			List<WheelCollider> wheels = Scene.LiveComponents.OfType<WheelCollider>().ToList();
			for (int pass = 0; pass < 10; pass++) foreach (WheelCollider w in wheels) w.Carry();
			foreach (WheelCollider w in wheels) w.Roll();
			Contacts(start);
		}

		static void Contacts(Dictionary<Rigidbody, Vector3> start)
		{
			List<Collider> all = Colliders();
			HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
			List<Action> events = new List<Action>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || s_Ignored.Contains(Tuple.Create(a, b))) continue;
					Vector3 point, normal;
					if (!Overlap(a, b, start, out point, out normal)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					touching.Add(pair);
					if (s_Touching.Contains(pair)) continue;
					// Only the enter messages are sent, once per new overlap; unlike Unity, no
					// OnCollisionStay, OnCollisionExit, OnTriggerStay or OnTriggerExit is ever
					// sent.
					events.Add(() => Tell(a, b, point, normal));
				}
			}
			s_Touching = touching;
			foreach (Action e in events) e();
		}

		// A moving body's sphere is tested along its path, so a fast one does not pass through.
		static bool Overlap(Collider a, Collider b, Dictionary<Rigidbody, Vector3> start, out Vector3 point, out Vector3 normal)
		{
			point = normal = Vector3.zero;
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if (sa == null && sb == null)
			{
				Vector3 pa = b.ClosestPoint(a.transform.position);
				if ((a.ClosestPoint(pa) - pa).magnitude > 1e-4f) return false;
				point = pa;
				normal = (a.transform.position - b.transform.position).normalized;
				return true;
			}
			bool swap = sa == null || (sb != null && sa.attachedRigidbody == null);
			SphereCollider s = swap ? sb : sa;
			Collider other = swap ? a : b;
			Vector3 end = s.WorldCenter, from = end;
			Rigidbody body = s.attachedRigidbody;
			if (body != null && start.ContainsKey(body)) from = end + (start[body] - body.transform.position);
			float r = s.WorldRadius, length = (end - from).magnitude;
			int samples = Math.Max(1, (int)Math.Ceiling(length / Math.Max(r, 0.01f)));
			for (int k = 1; k <= samples; k++)
			{
				Vector3 c = Vector3.Lerp(from, end, k / (float)samples);
				Vector3 p = other.ClosestPoint(c);
				if ((p - c).magnitude > r) continue;
				point = p;
				normal = (c - p).normalized;
				if (normal == Vector3.zero) normal = (c - other.transform.position).normalized;
				if (swap) normal = -normal;
				return true;
			}
			return false;
		}

		// The normal handed to each side points from the other toward it.
		static void Tell(Collider a, Collider b, Vector3 point, Vector3 normal)
		{
			if (a.m_Destroyed || b.m_Destroyed) return;
			if (a.isTrigger || b.isTrigger)
			{
				Send(a, "OnTriggerEnter", b);
				Send(b, "OnTriggerEnter", a);
				return;
			}
			// A kinematic body still gets OnCollisionEnter here against a static collider or
			// another kinematic body, unlike Unity, where such pairs send no collision message.
			Send(a, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { point = point, normal = normal } } });
			Send(b, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { point = point, normal = -normal } } });
		}

		static void Send(Collider to, string message, object argument)
		{
			List<GameObject> receivers = new List<GameObject> { to.gameObject };
			Rigidbody body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) receivers.Add(body.gameObject);
			foreach (GameObject go in receivers)
			{
				foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList()) mb.Call(message, argument);
			}
		}
	}
}
