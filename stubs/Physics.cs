// Stand-in for Unity: plain physics (ground plane at y = 0, boxes without rotation) and the camera. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual Vector3 Center => transform.position;
		internal virtual Vector3 Extents => Vector3.zero;

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Vector3 center = Center, extents = Extents;
			return new Vector3(
				Math.Clamp(position.x, center.x - extents.x, center.x + extents.x),
				Math.Clamp(position.y, center.y - extents.y, center.y + extents.y),
				Math.Clamp(position.z, center.z - extents.z, center.z + extents.z));
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 distance = Center - other.Center, reach = Extents + other.Extents;
			return Math.Abs(distance.x) <= reach.x && Math.Abs(distance.y) <= reach.y && Math.Abs(distance.z) <= reach.z;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 Center => transform.position + center;
		internal override Vector3 Extents => size * 0.5f;
	}

	public sealed class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;

		public bool isGrounded { get; private set; }

		internal override Vector3 Center => transform.position + center;
		internal override Vector3 Extents => new Vector3(radius, height / 2f, radius);

		/// <summary>Moves, lands on the ground, and tells the scripts of each solid collider outside its own hierarchy that it touches.</summary>
		public void Move(Vector3 motion)
		{
			// Unlike Unity, other colliders never block or slide the controller; it passes through
			// them, and only the ground plane at y = 0 stops it and sets isGrounded.
			Vector3 target = transform.position + motion;
			float bottom = target.y + center.y - height / 2f;
			isGrounded = bottom <= 0f;
			if (isGrounded)
				target.y = height / 2f - center.y;
			transform.position = target;
			foreach (Collider other in Physics.Colliders().Where(c => !c.isTrigger && !c.transform.IsChildOf(transform) && Overlaps(c)))
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other });
		}
	}

	public sealed class ControllerColliderHit
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		/// <summary>
		/// The mode is ignored and the force is added to the velocity as it is, unlike Unity, where
		/// it is divided by the mass and, for ForceMode.Force, also scaled by the time step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
	}

	public enum ForceMode { Impulse = 1 }

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Rigidbody, Collider)> touching = new HashSet<(Rigidbody, Collider)>();
		private static readonly Vector3 _gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The nearest solid collider along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float nearest = float.PositiveInfinity;
			foreach (Collider collider in Colliders().Where(c => !c.isTrigger))
			{
				// The search starts at distance zero, so a ray that begins inside a box hits it at
				// its own origin, unlike Unity, whose raycasts do not detect colliders that
				// contain the ray's origin.
				float enter = 0f, exit = float.PositiveInfinity;
				Vector3 min = collider.Center - collider.Extents, max = collider.Center + collider.Extents;
				for (int axis = 0; axis < 3 && enter <= exit; ++axis)
				{
					float origin = ray.origin[axis], direction = ray.direction[axis];
					if (Math.Abs(direction) < 1e-8f)
					{
						if (origin < min[axis] || origin > max[axis])
							exit = -1f;
						continue;
					}
					float near = (min[axis] - origin) / direction, far = (max[axis] - origin) / direction;
					enter = Math.Max(enter, Math.Min(near, far));
					exit = Math.Min(exit, Math.Max(near, far));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, collider = collider };
				}
			}
			return hitInfo.collider != null;
		}

		internal static IEnumerable<Collider> Colliders()
			=> EngineLoop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).ToArray();

		/// <summary>Moves the rigidbodies and sends OnTriggerEnter once when one starts to overlap another collider.</summary>
		internal static void Simulate(float deltaTime)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				if (body.useGravity)
					body.velocity += _gravity * deltaTime;
				body.transform.position += body.velocity * deltaTime;
				Collider own = body.GetComponent<Collider>();
				foreach (Collider other in Colliders().Where(c => c.gameObject != body.gameObject))
				{
					bool overlapping = own != null && (own.isTrigger || other.isTrigger) && own.Overlaps(other);
					if (!overlapping)
						touching.Remove((body, other));
					else if (touching.Add((body, other)))
						body.gameObject.SendMessage("OnTriggerEnter", other);
				}
			}
		}
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;

		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float tanHalf = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float x = (2f * pos.x / Screen.width - 1f) * tanHalf * Screen.width / Screen.height;
			float y = (2f * pos.y / Screen.height - 1f) * tanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}
}
