// Stands in for Unity's physics (UnityEngine), plainly: box-bounded colliders and a terrain height field, raycasts,
// triggers, collisions, the character controller, rigidbodies under gravity and wheels that drive and brake.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center;
		public virtual Bounds bounds => Box(center, Vector3.one);
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() is Rigidbody r) return r; return null; }
		}
		public Vector3 ClosestPointOnBounds(Vector3 p) => bounds.ClosestPoint(p);
		// The world bounds of a local box around c with size s.
		internal Bounds Box(Vector3 c, Vector3 s)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(c + Vector3.Scale(s / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return new Bounds((min + max) / 2, max - min);
		}
		// Ray against the local box; the hit distance and world normal.
		internal virtual bool Cast(Ray ray, float max, out float dist, out Vector3 normal)
		{
			Bounds b = bounds;
			dist = 0;
			normal = Vector3.up;
			float tmin = 0, tmax = max;
			for (int a = 0; a < 3; a++)
			{
				float o = ray.origin[a], d = ray.direction[a];
				if (Math.Abs(d) < 1e-8f) { if (o < b.min[a] || o > b.max[a]) return false; continue; }
				float t1 = (b.min[a] - o) / d, t2 = (b.max[a] - o) / d;
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[a] = -Math.Sign(d); }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			dist = tmin;
			// A ray that starts inside a collider does not hit it.
			return tmin > 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds => Box(center, size);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// Spheres and capsules are treated as their enclosing boxes for rays, overlaps and ground,
		/// unlike Unity, which tests the round shapes.
		/// </summary>
		public override Bounds bounds => Box(center, Vector3.one * radius * 2);
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		public override Bounds bounds => Box(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2));
	}

	public class MeshCollider : Collider
	{
		/// <summary>
		/// sharedMesh is never read: the collider acts as the base 1-unit box around center, unlike
		/// Unity, which collides with the mesh.
		/// </summary>
		public Mesh sharedMesh;
	}

	public class TerrainCollider : Collider
	{
		Terrain terrain => GetComponent<Terrain>();
		public override Bounds bounds
		{
			get
			{
				Vector3 s = terrain.terrainData.size;
				return new Bounds(transform.position + new Vector3(s.x / 2, s.y / 2 - 50, s.z / 2), new Vector3(s.x, s.y + 100, s.z));
			}
		}
		internal override bool Cast(Ray ray, float max, out float dist, out Vector3 normal)
		{
			normal = Vector3.up;
			float step = 0.25f;
			// The trees are part of the terrain's collider: upright boxes on the ground, 1 wide and 8 high by their scales.
			bool Under(Vector3 p) => p.y <= terrain.SampleHeight(p) + transform.position.y || terrain.terrainData.treeInstances.Any(t =>
			{
				Vector3 foot = transform.position + Vector3.Scale(t.position, terrain.terrainData.size);
				float ground = terrain.SampleHeight(foot) + transform.position.y;
				return Math.Abs(p.x - foot.x) <= t.widthScale / 2 && Math.Abs(p.z - foot.z) <= t.widthScale / 2 && p.y >= ground && p.y <= ground + 8 * t.heightScale;
			});
			// Past this distance the ray is out of the terrain's bounds (an endless ray that misses it ends).
			max = Math.Min(max, (ray.origin - bounds.center).magnitude + bounds.extents.magnitude);
			for (dist = 0; dist <= max; dist += step)
			{
				Vector3 p = ray.GetPoint(dist);
				if (terrain.Inside(p) && Under(p))
				{
					float lo = Math.Max(0, dist - step), hi = dist;
					for (int i = 0; i < 20; i++)
					{
						float mid = (lo + hi) / 2;
						if (Under(ray.GetPoint(mid))) hi = mid; else lo = mid;
					}
					dist = hi;
					return true;
				}
			}
			return false;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
	}

	public struct ControllerColliderHit
	{
		public Vector3 point, normal, moveDirection;
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public CharacterController controller;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2, slopeLimit = 45, stepOffset = 0.3f;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public override Bounds bounds => Box(center, new Vector3(radius * 2, height, radius * 2));

		/// <summary>
		/// Any sideways overlap cancels the whole horizontal move instead of sliding along it,
		/// Above is never set, slopeLimit is not read, and OnControllerColliderHit goes out only
		/// for ground contact, unlike Unity's controller.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			float foot = bounds.min.y;
			CollisionFlags flags = CollisionFlags.None;
			Vector3 flat = new Vector3(motion.x, 0, motion.z);
			transform.position = start + flat;
			Bounds b = bounds;
			foreach (Collider c in PhysicsWorld.Solid())
				if (c != this && !(c is TerrainCollider) && !c.transform.IsChildOf(transform) && c.bounds.Intersects(b) && c.bounds.max.y > foot + stepOffset)
				{
					transform.position = start;
					flags |= CollisionFlags.Sides;
					break;
				}
			transform.position += new Vector3(0, motion.y, 0);
			b = bounds;
			Collider under = null;
			float ground = PhysicsWorld.Ground(b.center, foot + stepOffset, this, ref under);
			if (under != null && b.min.y <= ground + 0.001f)
			{
				transform.position += new Vector3(0, ground - b.min.y, 0);
				flags |= CollisionFlags.Below;
				var hit = new ControllerColliderHit { point = new Vector3(b.center.x, ground, b.center.z), normal = Vector3.up, moveDirection = motion.normalized, collider = under, controller = this };
				SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			}
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			return flags;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public bool useGravity = true, isKinematic, freezeRotation;
		public RigidbodyConstraints constraints;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			velocity += mode switch { ForceMode.Force => force * dt / mass, ForceMode.Acceleration => force * dt, ForceMode.Impulse => force / mass, _ => force };
		}
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			// Acceleration adds the torque raw, as VelocityChange does, and Force and Impulse
			// divide by mass rather than by the inertia tensor as Unity does.
			angularVelocity += mode == ForceMode.Force ? torque * Time.fixedDeltaTime / mass : mode == ForceMode.Impulse ? torque / mass : torque;
		}
		public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force) / Math.Max(1, mass), mode);
		}
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
		{
			Vector3 d = transform.position - position;
			float dist = d.magnitude;
			if (dist > radius) return;
			// The upward modifier is added to the direction here, whereas Unity lowers the
			// apparent explosion point by upwardsModifier.
			Vector3 dir = (d.normalized + Vector3.up * upwardsModifier).normalized;
			AddForce(dir * force * (1 - dist / radius), mode);
		}
		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Collider c = GetComponentInChildren<Collider>();
			return c != null ? c.ClosestPointOnBounds(p) : transform.position;
		}
		/// <summary>
		/// Only zeroes the velocities; gravity applies again on the next step, unlike Unity, where
		/// a sleeping body stays still until woken.
		/// </summary>
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
	}

	public struct WheelHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public float force;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.1f, steerAngle, motorTorque, brakeTorque, mass = 1;
		public float rpm { get; internal set; }
		public bool isGrounded => GetGroundHit(out _);
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2);
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default;
			Vector3 top = transform.TransformPoint(center);
			Collider under = null;
			float ground = PhysicsWorld.Ground(top, top.y, attachedRigidbody, ref under);
			if (under == null || top.y - ground > radius + suspensionDistance) return false;
			hit = new WheelHit { point = new Vector3(top.x, ground, top.z), normal = Vector3.up, collider = under, force = mass * 9.81f };
			return true;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
		public float treeDistance = 2000, treeBillboardDistance = 50, detailObjectDistance = 80, detailObjectDensity = 1;
		public static Terrain activeTerrain => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Terrain>()).FirstOrDefault(t => t != null);
		internal bool Inside(Vector3 p)
		{
			Vector3 o = transform.position, s = terrainData.size;
			return p.x >= o.x && p.x <= o.x + s.x && p.z >= o.z && p.z <= o.z + s.z;
		}
		// The terrain's height at the world point, from the terrain's own height.
		public float SampleHeight(Vector3 p)
		{
			Vector3 o = transform.position, s = terrainData.size;
			return terrainData.GetInterpolatedHeight(Mathf.Clamp01((p.x - o.x) / s.x), Mathf.Clamp01((p.z - o.z) / s.z));
		}
	}

	public struct TreeInstance
	{
		public Vector3 position;
		public float widthScale, heightScale;
		public Color color, lightmapColor;
		public int prototypeIndex;
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(1000, 600, 1000);
		public int heightmapResolution = 33;
		float[,] heights;
		public TreeInstance[] treeInstances = new TreeInstance[0];
		float H(int x, int y) => heights == null ? 0 : heights[Mathf.Clamp(y, 0, heightmapResolution - 1), Mathf.Clamp(x, 0, heightmapResolution - 1)];
		public float GetInterpolatedHeight(float x, float y)
		{
			float fx = x * (heightmapResolution - 1), fy = y * (heightmapResolution - 1);
			int ix = (int)fx, iy = (int)fy;
			float tx = fx - ix, ty = fy - iy;
			float h = Mathf.Lerp(Mathf.Lerp(H(ix, iy), H(ix + 1, iy), tx), Mathf.Lerp(H(ix, iy + 1), H(ix + 1, iy + 1), tx), ty);
			return h * size.y;
		}
		public void SetHeights(int x, int y, float[,] values)
		{
			heights ??= new float[heightmapResolution, heightmapResolution];
			for (int j = 0; j < values.GetLength(0); j++)
				for (int i = 0; i < values.GetLength(1); i++)
					if (y + j < heightmapResolution && x + i < heightmapResolution) heights[y + j, x + i] = values[j, i];
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity) =>
			PhysicsWorld.Cast(new Ray(origin, direction), distance, null, out hit);
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity) => Raycast(origin, direction, out _, distance);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity) => PhysicsWorld.Cast(ray, distance, null, out hit);
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			PhysicsWorld.All().Where(c => (c.bounds.ClosestPoint(position) - position).magnitude <= radius).ToArray();
	}

	internal static class PhysicsWorld
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> colliding = new HashSet<(Collider, Collider)>();
		static GameObject hovered;

		internal static IEnumerable<Collider> All() =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed && !(c is WheelCollider));
		internal static IEnumerable<Collider> Solid() => All().Where(c => !c.isTrigger);

		internal static bool Cast(Ray ray, float max, Component ignore, out RaycastHit hit)
		{
			hit = default;
			float best = max;
			bool found = false;
			foreach (Collider c in All())
				if (c.gameObject.layer != 2 && (ignore == null || !c.transform.IsChildOf(ignore.transform)) && c.Cast(ray, best, out float d, out Vector3 n) && d <= best)
				{
					best = d;
					found = true;
					hit = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
				}
			return found;
		}

		// The highest solid surface under the point at or below maxY; under is what holds it (null: nothing).
		internal static float Ground(Vector3 p, float maxY, Component ignore, ref Collider under)
		{
			float best = float.NegativeInfinity;
			foreach (Collider c in Solid())
			{
				if (ignore != null && c.transform.IsChildOf(ignore.transform)) continue;
				float top;
				if (c is TerrainCollider)
				{
					Terrain t = c.GetComponent<Terrain>();
					if (!t.Inside(p)) continue;
					top = t.SampleHeight(p) + c.transform.position.y;
				}
				else
				{
					Bounds b = c.bounds;
					if (p.x < b.min.x || p.x > b.max.x || p.z < b.min.z || p.z > b.max.z || b.max.y > maxY + 0.001f) continue;
					top = b.max.y;
				}
				if (top > best) { best = top; under = c; }
			}
			return best;
		}

		static bool Frozen(Rigidbody r, RigidbodyConstraints c) => (r.constraints & c) != 0;

		/// <summary>
		/// Bodies move through walls and through each other here; only Land stops them from falling
		/// below what is under them, unlike Unity, which resolves contacts in every direction.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic).ToList())
			{
				Transform t = r.transform;
				if (r.useGravity) r.velocity += Physics.gravity * dt;
				Drive(r, dt);
				r.velocity *= 1 / (1 + r.drag * dt);
				r.angularVelocity *= 1 / (1 + r.angularDrag * dt);
				if (r.angularVelocity.magnitude > r.maxAngularVelocity) r.angularVelocity = r.angularVelocity.normalized * r.maxAngularVelocity;
				Vector3 v = r.velocity;
				if (Frozen(r, RigidbodyConstraints.FreezePositionX)) v.x = 0;
				if (Frozen(r, RigidbodyConstraints.FreezePositionY)) v.y = 0;
				if (Frozen(r, RigidbodyConstraints.FreezePositionZ)) v.z = 0;
				t.position += v * dt;
				if (!r.freezeRotation && !Frozen(r, RigidbodyConstraints.FreezeRotation) && r.angularVelocity.sqrMagnitude > 1e-8f)
					t.rotation = Quaternion.AngleAxis(r.angularVelocity.magnitude * dt * Mathf.Rad2Deg, r.angularVelocity) * t.rotation;
				Land(r);
			}
		}

		// Keeps a body on what is under it.
		static void Land(Rigidbody r)
		{
			Collider[] own = r.GetComponentsInChildren<Collider>().Where(c => c.enabled && !c.isTrigger && !(c is WheelCollider)).ToArray();
			if (own.Length == 0) return;
			Bounds b = own[0].bounds;
			float bottom = own.Min(c => c.bounds.min.y);
			Collider under = null;
			float ground = Ground(b.center, bottom + Math.Max(0.5f, -r.velocity.y * Time.fixedDeltaTime * 2), r, ref under);
			if (under != null && bottom < ground)
			{
				r.transform.position += new Vector3(0, ground - bottom, 0);
				if (r.velocity.y < 0) r.velocity = new Vector3(r.velocity.x * 0.9f, 0, r.velocity.z * 0.9f);
			}
		}

		// Wheels hold the body up, drive it by their motor torque, brake it and steer it.
		static void Drive(Rigidbody r, float dt)
		{
			WheelCollider[] wheels = r.GetComponentsInChildren<WheelCollider>().Where(w => w.enabled).ToArray();
			if (wheels.Length == 0) return;
			Vector3 forward = r.transform.forward;
			float speed = Vector3.Dot(r.velocity, forward);
			bool grounded = false;
			float steer = 0;
			foreach (WheelCollider w in wheels)
			{
				w.rpm = speed / (2 * Mathf.PI * w.radius) * 60;
				if (!w.GetGroundHit(out WheelHit hit)) continue;
				grounded = true;
				steer += w.steerAngle / wheels.Length;
				r.velocity += forward * (w.motorTorque / w.radius / Math.Max(1, r.mass) * dt);
				float brake = w.brakeTorque / w.radius / Math.Max(1, r.mass) * dt;
				float now = Vector3.Dot(r.velocity, forward);
				r.velocity -= forward * (Math.Abs(now) <= brake ? now : Math.Sign(now) * brake);
				float lift = hit.point.y + w.radius + w.suspensionDistance / 2 - w.transform.TransformPoint(w.center).y;
				if (lift > 0) r.transform.position += new Vector3(0, lift, 0);
			}
			if (!grounded) return;
			if (r.velocity.y < 0) r.velocity = new Vector3(r.velocity.x, 0, r.velocity.z);
			float along = Vector3.Dot(r.velocity, forward);
			r.velocity = forward * along + Vector3.up * r.velocity.y;
			r.transform.Rotate(0, along * Mathf.Sin(steer * Mathf.Deg2Rad) / 2.5f * Mathf.Rad2Deg * dt, 0, Space.World);
		}

		static Rigidbody Body(Collider c) => c.attachedRigidbody;
		static bool Mover(Collider c) => Body(c) != null || c is CharacterController;

		static void Tell(Collider c, string message, object arg)
		{
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = Body(c);
			if (r != null && r.gameObject != c.gameObject) r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Sends only OnTriggerEnter, OnTriggerExit and OnCollisionEnter, unlike Unity, which also
		/// sends OnTriggerStay, OnCollisionStay and OnCollisionExit.
		/// </summary>
		internal static void Events()
		{
			List<Collider> all = All().ToList();
			// Each collider's bounds once a frame, not once a pair.
			Dictionary<Collider, Bounds> bounds = all.ToDictionary(c => c, c => c.bounds);
			var now = new HashSet<(Collider, Collider)>();
			var hitsNow = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all.Where(Mover))
				foreach (Collider b in all)
				{
					if (a == b || b.transform.IsChildOf(a.transform.root) || (b.isTrigger && a.isTrigger) || !bounds[a].Intersects(bounds[b])) continue;
					if (a.isTrigger || b.isTrigger) now.Add(a.isTrigger ? (a, b) : (b, a));
					// One collision a pair, though both bodies move.
					else if (Body(a) != null && !Body(a).isKinematic && !(a is CharacterController) && !(b is CharacterController) && !hitsNow.Contains((b, a))) hitsNow.Add((a, b));
				}
			foreach (var (trigger, other) in now.Where(p => !touching.Contains(p)).ToList())
			{
				Tell(trigger, "OnTriggerEnter", other);
				Tell(other, "OnTriggerEnter", trigger);
			}
			foreach (var (trigger, other) in touching.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed && p.Item1.enabled && p.Item2.enabled && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy).ToList())
			{
				Tell(trigger, "OnTriggerExit", other);
				Tell(other, "OnTriggerExit", trigger);
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var (a, b) in hitsNow.Where(p => !colliding.Contains(p)).ToList())
			{
				Vector3 rel = Body(a).velocity - (Body(b)?.velocity ?? Vector3.zero);
				Tell(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = rel });
				Tell(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = -rel });
			}
			colliding.Clear();
			colliding.UnionWith(hitsNow);
			Hover();
		}

		/// <summary>
		/// The hovered object is the one hit by the first enabled camera's forward ray, not the
		/// mouse position, unlike Unity's OnMouseEnter and OnMouseExit.
		/// </summary>
		static void Hover()
		{
			Camera cam = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			GameObject now = cam != null && Cast(new Ray(cam.transform.position, cam.transform.forward), float.PositiveInfinity, null, out RaycastHit hit) ? hit.collider.gameObject : null;
			if (now == hovered) return;
			if (hovered != null && !hovered.destroyed) hovered.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
			hovered = now;
			now?.SendMessage("OnMouseEnter", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
