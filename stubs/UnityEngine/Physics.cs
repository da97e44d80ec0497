// Stand-in for the Unity engine's camera and physics: an orthographic camera looking along +z,
// sphere colliders for ray hits, rigid bodies with gravity. No rotation, no collisions between bodies.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		/// <summary>
		/// Gives the first Camera found, unlike Unity, which gives the enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

		private float unit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / unit, c.y + (p.y - Screen.height / 2f) / unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * unit, Screen.height / 2f + (p.y - c.y) * unit, p.z - c.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(p);
			return new Ray(new Vector3(w.x, w.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest active sphere collider that the ray meets within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in EngineHost.s_scene.ToArray())
			{
				SphereCollider s = go.activeInHierarchy ? go.GetComponent<SphereCollider>() : null;
				if (s == null || !s.enabled) continue;
				Vector3 to = go.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				float d2 = Vector3.Dot(to, to) - along * along;
				// Only the x of the local scale sizes the sphere here, where Unity uses the
				// largest axis of the world scale.
				float r = s.radius * go.transform.localScale.x;
				if (d2 > r * r) continue;
				float t = along - (float)Math.Sqrt(r * r - d2);
				if (t < 0 || t > maxDistance || t >= best) continue;
				best = t;
				hit.point = ray.origin + ray.direction * t;
				hit.distance = t;
				hit.collider = s;
			}
			return hit.collider != null;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public sealed class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true;
		public Vector3 velocity;
		private bool m_sleeping;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			m_sleeping = false;
			// The force changes the velocity at once using Time.fixedDeltaTime, whereas Unity
			// collects it and applies it at the next physics step.
			if (mode == ForceMode.Force) velocity += force * Time.fixedDeltaTime / mass;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}

		// Stops the body until the next force.
		public void Sleep()
		{
			m_sleeping = true;
			velocity = Vector3.zero;
		}
		public bool IsSleeping() { return m_sleeping; }

		internal void Step(float dt)
		{
			if (m_sleeping) return;
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}
}
