// Stand-in for the Unity engine's physics: sphere colliders, rigid bodies falling to a floor at
// y = 0, trigger and collision messages sent once when two enabled colliders start to overlap,
// raycasts against a layer mask, and the cameras that cast the rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal virtual float worldRadius { get { return 0.5f; } }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float worldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>Unity applies a force over one physics step.</summary>
		private const float PhysicsStep = 0.02f;

		public void AddForce(Vector3 force)
		{
			if (isKinematic) return;
			velocity += force * PhysicsStep;
		}

		internal override void engineStep()
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * Time.deltaTime;
			Vector3 p = transform.position + velocity * Time.deltaTime;
			if (p.y < 0.0f)
			{
				p.y = 0.0f;
				velocity = new Vector3(velocity.x * 0.8f, 0.0f, velocity.z * 0.8f);
			}
			transform.position = p;
			if (angularVelocity != Vector3.zero) transform.Rotate(angularVelocity * Mathf.Rad2Deg * Time.deltaTime);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct LayerMask
	{
		/// <summary>The layers that the game names.</summary>
		private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GUI", "Player", "Enemy", "Dead", "Item", "Weapon", "Stage" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		private static List<Collider> enabledColliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Engine.liveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is Collider col && col.enabled) found.Add(col);
			}
			return found;
		}

		private static bool overlap(Collider a, Collider b)
		{
			return Vector3.Distance(a.transform.TransformPoint(a.center), b.transform.TransformPoint(b.center)) <= a.worldRadius + b.worldRadius;
		}

		/// <summary>Sends OnTriggerEnter or OnCollisionEnter once to both sides when two colliders of different objects start to overlap.</summary>
		internal static void step()
		{
			List<Collider> all = enabledColliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root || !overlap(a, b)) continue;
					// Here a trigger overlap is reported even when neither side has a Rigidbody,
					// while Unity sends trigger messages only when at least one side has one.
					if (a.attachedRigidbody == null && b.attachedRigidbody == null && !a.isTrigger && !b.isTrigger) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			touching = now;
		}

		/// <summary>
		/// A layerMask of -1 includes the Ignore Raycast layer here, while Unity's default mask
		/// leaves that layer out.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in enabledColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 centre = c.transform.TransformPoint(c.center);
				float along = Vector3.Dot(centre - ray.origin, ray.direction);
				if (along < 0.0f || along > maxDistance) continue;
				float miss = Vector3.Distance(ray.GetPoint(along), centre);
				if (miss > c.worldRadius || along >= best) continue;
				best = along;
				// Distance and point are where the ray passes nearest the sphere's centre, not
				// where it enters the sphere's surface as in Unity.
				hitInfo = new RaycastHit { collider = c, distance = along, point = ray.GetPoint(along) };
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60.0f;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>The game casts from its orthographic GUI cameras: one unit of the world per screen point, down the camera's forward axis.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float dx = position.x - Screen.width / 2.0f;
			float dy = position.y - Screen.height / 2.0f;
			return new Ray(transform.position + transform.right * dx + transform.up * dy, transform.forward);
		}
	}

	public class Light : Behaviour
	{
	}
}
