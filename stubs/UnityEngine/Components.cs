// Stands in for Unity's built-in components and assets (UnityEngine.dll, which cannot run here): plain state holders,
// but for the Rigidbody's plain motion step. No rendering, sound or collision detection happens.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal Texture(string name) { this.name = name; }
		/// <summary>
		/// Width and height are fixed at 64 in this stub, unlike Unity, where they give the real
		/// size of the texture.
		/// </summary>
		public int width { get { return 64; } }
		public int height { get { return 64; } }
	}

	public class Font : Object { }

	public class PhysicMaterial : Object
	{
		internal PhysicMaterial(string name) { this.name = name; }
	}

	public class Material : Object
	{
		readonly HashSet<string> m_properties = new HashSet<string> { "_Color" };
		public Color color = Color.white;
		public int renderQueue;

		internal Material(string name, params string[] properties)
		{
			this.name = name;
			m_properties.UnionWith(properties);
		}
		public bool HasProperty(string property) { return m_properties.Contains(property); }
		public void SetColor(string property, Color value)
		{
			if (property == "_Color") color = value;
			m_properties.Add(property);
		}
	}

	public class Renderer : Component
	{
		Material m_instance;
		public Material sharedMaterial;
		// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (m_instance == null && sharedMaterial != null)
				{
					m_instance = new Material(sharedMaterial.name + " (Instance)");
					m_instance.color = sharedMaterial.color;
					m_instance.renderQueue = sharedMaterial.renderQueue;
					sharedMaterial = m_instance;
				}
				return m_instance;
			}
			set { m_instance = value; sharedMaterial = value; }
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.camera;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.rotation.inverse * (position - transform.position);
			float scale = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float depth = Math.Abs(p.z) < 1e-5f ? 1e-5f : p.z;
			return new Vector3(Screen.width / 2f + p.x / depth * scale, Screen.height / 2f + p.y / depth * scale, p.z);
		}
	}

	public class Projector : Behaviour
	{
		public float orthographicSize = 1f;
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		float m_endTime;
		// How long its clip plays; zero for a clip that loops, as music does.
		internal float m_clipSeconds;

		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get { return m_playing && (m_clipSeconds <= 0f || Time.realtimeSinceStartup < m_endTime); } }
		public void Play() { m_playing = true; m_endTime = Time.realtimeSinceStartup + m_clipSeconds; }
		public void Stop() { m_playing = false; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		internal bool m_playing;
		internal float m_time;
		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
		public void Clear() { m_time = 0f; }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart) { m_time = restart ? t : m_time + t; }
	}

	public class Collider : Component
	{
		public PhysicMaterial sharedMaterial;
	}

	public struct ContactPoint
	{
		internal Collider m_otherCollider;
		internal Vector3 m_point;
		public Collider otherCollider { get { return m_otherCollider; } }
		public Vector3 point { get { return m_point; } }
	}

	public class Collision
	{
		internal ContactPoint[] m_contacts;
		public ContactPoint[] contacts { get { return m_contacts; } }
	}

	public class Rigidbody : Component
	{
		static readonly Vector3 s_gravity = new Vector3(0f, -9.81f, 0f);
		Vector3 m_force, m_torque;
		internal float m_mass = 1f, m_drag, m_angularDrag = 0.05f;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force) { m_force = m_force + force; }
		public void AddTorque(Vector3 torque) { m_torque = m_torque + torque; }

		// One plain physics step: forces, gravity and drag change the velocities, which move the transform.
		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity = velocity + (m_force / m_mass + (useGravity ? s_gravity : Vector3.zero)) * dt;
				velocity = velocity * (1f / (1f + m_drag * dt));
				angularVelocity = (angularVelocity + m_torque / m_mass * dt) * (1f / (1f + m_angularDrag * dt));
				transform.position = transform.position + velocity * dt;
				float radians = angularVelocity.magnitude * dt;
				if (radians > 0f)
					transform.rotation = Quaternion.AngleAxis(radians * 180f / (float)Math.PI, angularVelocity) * transform.rotation;
			}
			m_force = Vector3.zero;
			m_torque = Vector3.zero;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		// There are no colliders to hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			return false;
		}
	}

	public class AnimationCurve
	{
		readonly List<Vector2> m_keys = new List<Vector2>();

		internal void AddKey(float time, float value) { m_keys.Add(new Vector2(time, value)); m_keys.Sort((a, b) => a.x.CompareTo(b.x)); }

		public float Evaluate(float time)
		{
			if (m_keys.Count == 0) return 0f;
			if (time <= m_keys[0].x) return m_keys[0].y;
			for (int i = 1; i < m_keys.Count; i++)
				if (time <= m_keys[i].x)
					return Mathf.Lerp(m_keys[i - 1].y, m_keys[i].y, (time - m_keys[i - 1].x) / (m_keys[i].x - m_keys[i - 1].x));
			return m_keys[m_keys.Count - 1].y;
		}
	}

	public static class QualitySettings
	{
		public static int antiAliasing = 2;
	}
}
