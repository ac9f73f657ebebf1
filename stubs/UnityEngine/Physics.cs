// Stand-in for Unity's physics, cameras, rendering and audio. Bodies move by their velocity and
// slow by their drag; a body that no board holds up falls under gravity until it lands on one.
// Pucks (bodies with a collider) that touch push apart, trading the velocity along the line
// between their centres by their masses, and each gets OnCollisionEnter. Pressing the left button
// sends OnMouseDown to the collider under the pointer. The host part sends the trigger messages.
// Nothing is drawn and nothing is heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 centerOfMass;

		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Time.fixedDeltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { }
		public void MovePosition(Vector3 position) { transform.position = position; }

		/// <summary>Moves the body; it falls unless it rests on the top of a board under it, and lands on the first it meets.</summary>
		internal void Step(float dt, List<Collider> boards)
		{
			Vector3 p = transform.position;
			float surface = float.NegativeInfinity;
			foreach (Collider board in boards)
			{
				Vector3 centre = board.transform.position, half = board.transform.localScale / 2f;
				float top = centre.y + half.y;
				if (Math.Abs(p.x - centre.x) <= half.x && Math.Abs(p.z - centre.z) <= half.z && top <= p.y + 0.01f) surface = Math.Max(surface, top);
			}
			bool resting = p.y <= surface + 0.01f;
			if (!resting) velocity.y -= 9.81f * dt;
			else if (velocity.y < 0f) velocity.y = 0f;
			p = p + velocity * dt;
			if (!resting && p.y < surface) { p.y = surface; velocity.y = 0f; }
			transform.position = p;
			velocity = velocity * Math.Max(0f, 1f - drag * dt);
		}
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public static class Physics
	{
		static HashSet<(Rigidbody, Rigidbody)> touching = new HashSet<(Rigidbody, Rigidbody)>();

		static bool On_Body(Component c)
		{
			for (Transform t = c.transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return true;
			return false;
		}

		/// <summary>One fixed step: every body moves, then touching pucks push apart and get OnCollisionEnter once a contact.</summary>
		internal static void Simulate(float dt)
		{
			List<Collider> boards = Object.FindObjectsOfType<Collider>().Where(c => !On_Body(c)).ToList();
			List<Rigidbody> bodies = Engine.scene.SelectMany(g => g.components).OfType<Rigidbody>().Where(r => !r.destroyed).ToList();
			foreach (Rigidbody r in bodies) r.Step(dt, boards);
			var pucks = bodies.Select(r => (body: r, collider: r.GetComponentInChildren<Collider>())).Where(p => p.collider != null && p.body.gameObject.activeInHierarchy).ToList();
			var now = new HashSet<(Rigidbody, Rigidbody)>();
			for (int i = 0; i < pucks.Count; i++)
			{
				for (int j = i + 1; j < pucks.Count; j++)
				{
					Rigidbody a = pucks[i].body, b = pucks[j].body;
					float reach = (pucks[i].collider.transform.localScale.x + pucks[j].collider.transform.localScale.x) / 2f;
					Vector3 apart = b.transform.position - a.transform.position;
					if (Math.Abs(apart.y) >= reach) continue;
					apart.y = 0f;
					if (apart.magnitude >= reach) continue;
					Vector3 n = apart.normalized, relative = a.velocity - b.velocity;
					float closing = relative.x * n.x + relative.z * n.z, share = 1f / a.mass + 1f / b.mass;
					if (closing > 0f)
					{
						a.velocity = a.velocity - n * (2f * closing / share / a.mass);
						b.velocity = b.velocity + n * (2f * closing / share / b.mass);
					}
					float overlap = reach - apart.magnitude;
					a.transform.position = a.transform.position - n * (overlap / a.mass / share);
					b.transform.position = b.transform.position + n * (overlap / b.mass / share);
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = relative });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = -relative });
				}
			}
			touching = now;
		}

		/// <summary>Sends OnMouseDown to the nearest collider that the main camera's ray through the pointer hits.</summary>
		internal static void Mouse_Down()
		{
			Camera camera = Camera.main;
			if (camera != null && Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, camera.farClipPlane)) hit.collider.gameObject.SendMessage("OnMouseDown");
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, -1);

		/// <summary>Hits the nearest collider on the masked layers, each taken as the box its transform spans.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 centre = c.transform.position, half = c.transform.localScale / 2f;
				float near = 0f, far = best;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
					float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
					float lo = (axis == 0 ? centre.x - half.x : axis == 1 ? centre.y - half.y : centre.z - half.z);
					float hi = (axis == 0 ? centre.x + half.x : axis == 1 ? centre.y + half.y : centre.z + half.z);
					if (Math.Abs(d) < 1e-7f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss) { best = near; found = true; hit.point = ray.origin + ray.direction * near; hit.collider = c; }
			}
			return found;
		}
	}

	/// <summary>A perspective camera: rays from its pose and vertical field of view through the fixed screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

		float Slope => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		float Aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 point)
		{
			float nx = 2f * point.x / Screen.width - 1f, ny = 2f * point.y / Screen.height - 1f;
			Vector3 local = new Vector3(nx * Slope * Aspect, ny * Slope, 1f);
			return new Ray(transform.position, Transform.Rotate(transform.eulerAngles, local));
		}

		/// <summary>The point at depth z in front of the camera under the screen point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Ray ray = ScreenPointToRay(point);
			Vector3 forward = Transform.Rotate(transform.eulerAngles, new Vector3(0, 0, 1));
			float along = point.z / Math.Max(1e-5f, ray.direction.x * forward.x + ray.direction.y * forward.y + ray.direction.z * forward.z);
			return ray.origin + ray.direction * along;
		}

		/// <summary>Where a world point shows on the screen; the host part uses it to place touches.</summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 local = Transform.Unrotate(transform.eulerAngles, point - transform.position);
			return new Vector3((local.x / local.z / (Slope * Aspect) + 1f) * Screen.width / 2f, (local.y / local.z / Slope + 1f) * Screen.height / 2f, local.z);
		}
	}

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>A texture of the given size; its pixels are kept once one is set.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			if (pixels == null) pixels = new Color[width * height];
			pixels[y * width + x] = color;
		}
		/// <summary>There is no renderer, so the screen read is blank.</summary>
		public void ReadPixels(Rect source, int x, int y) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class Material : Object
	{
		public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class MeshRenderer : Component
	{
		public Material sharedMaterial = new Material();
		bool own_material;
		/// <summary>Reading it gives this renderer its own copy of the shared material, as in Unity; copies of the object share it.</summary>
		public Material material
		{
			get
			{
				if (!own_material) { sharedMaterial = new Material { textures = new Dictionary<string, Texture>(sharedMaterial.textures) }; own_material = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own_material = true; }
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Font : Object { }

	public class Animation : Behaviour
	{
		public bool isPlaying;
	}

	public class Animator : Behaviour { }

	public enum AudioRolloffMode { Logarithmic, Linear }

	/// <summary>A placeholder clip has no length.</summary>
	public class AudioClip : Object { }

	/// <summary>Plays nothing and stops at once; each Play is kept in AudioSource.played for a run to read.</summary>
	public class AudioSource : Behaviour
	{
		public static List<string> played = new List<string>();
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying => false;
		public void Play() { played.Add(clip == null ? string.Empty : clip.name); }
		public void Stop() { }
	}
}
