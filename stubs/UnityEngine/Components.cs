// Stand-in for Unity's built-in components (GUITexture, GUIText, Texture, Renderer, Material, Camera, AudioSource,
// Rigidbody, colliders): the engine is not here, so there is no drawing and no sound, only the state the scripts
// read and write. GUITexture.HitTest tests its screen rectangle, and the physics step (Engine) moves rigidbodies.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material
	{
		public Color color;
	}

	public class GUITexture : Component
	{
		public Texture texture;

		public Rect pixelInset;

		// The rectangle starts at transform.position (0..1 of the screen) moved by pixelInset; only an object
		// that is on screen (active) is hit.
		public bool HitTest(Vector2 screenPosition)
		{
			Rect rect = new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return gameObject.active && rect.Contains(screenPosition);
		}
	}

	public class GUIText : Component
	{
		public string text = string.Empty;

		public Material material = new Material();
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				GameObject camera = Engine.scene.Find(o => o.active && o.GetComponent<Camera>());
				return camera ? camera.GetComponent<Camera>() : null;
			}
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public bool mute;

		public float volume = 1f;

		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public float mass = 1f;

		public float drag;

		public bool isKinematic;

		public bool freezeRotation;

		public bool useConeFriction;

		// A force along the body's own rotation for one physics step.
		public void AddRelativeForce(float x, float y, float z)
		{
			if (!isKinematic)
			{
				velocity += transform.rotation * new Vector3(x, y, z) * (Time.deltaTime / mass);
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	// Axis-aligned around the object's position.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}
}
