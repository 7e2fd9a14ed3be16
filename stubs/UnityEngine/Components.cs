// Stand-in for the Unity engine (no Unity here): bodies, colliders, renderers, sound, camera and
// animation hold the values the scripts set and read. Nothing is drawn or heard; there is no physics
// solver: a body's velocity moves it, CharacterController.Move moves it, and a host delivers contacts.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float motorTorque;
		public float steerAngle;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;

		// A body of mass 1: a force changes the velocity by force x time.
		public void AddForce(Vector3 force) { velocity = velocity + force * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
		public void AddTorque(Vector3 torque) { angularVelocity = angularVelocity + torque * Time.fixedDeltaTime; }

		// One fixed step of motion: drag, then velocity moves the body and angular velocity turns it.
		internal void Step()
		{
			float dt = Time.fixedDeltaTime;
			velocity = velocity * System.Math.Max(0f, 1f - drag * dt);
			transform.position = transform.position + velocity * dt;
			float rad = angularVelocity.magnitude * dt;
			if (rad > 0) transform.rotation = Quaternion.AngleAxis(rad * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 offset) { _offsets[name] = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 1f;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public string playing;

		public bool Play(string animation) { playing = animation; return true; }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		// Without a renderer there is no projection: the world point maps to itself.
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}
}
