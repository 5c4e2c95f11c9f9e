// Stand-in for the Unity engine: rendering, audio, particles, colliders, the camera and physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}
	}

	// Draws nothing: the host lists what is shown.
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		/// <summary>
		/// This returns the first material itself. Unity instead hands each renderer its own copy
		/// on first access, so a change here reaches every user of that Material object.
		/// </summary>
		public Material material { get { return materials[0]; } }
	}

	public static class Resources
	{
		static Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

		// A texture named after the path, sized as the PNG in the build's Resources folder, or null.
		public static Object Load(string path)
		{
			Texture2D texture;
			if (!loaded.TryGetValue(path, out texture))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
				if (File.Exists(file))
				{
					byte[] png = File.ReadAllBytes(file);
					texture = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = path };
				}
				loaded[path] = texture;
			}
			return texture;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			// The type argument is ignored here, whereas Unity returns only an asset of the
			// requested type.
			return Load(path);
		}

		static int BigEndian(byte[] b, int i)
		{
			return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Plays no sound: a line goes out when a source starts playing.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake;
		public float volume = 1;
		bool playing;
		double end;

		public bool isPlaying { get { return playing && (loop || Scene.time < end); } }

		public void Play()
		{
			playing = true;
			end = Scene.time + (clip == null ? 0 : clip.length);
			Console.WriteLine("audio: " + (clip == null ? gameObject.name : clip.name) + " plays");
		}

		public void Stop()
		{
			playing = false;
		}

		public void Pause()
		{
			playing = false;
		}

		internal override void Wake()
		{
			if (playOnAwake)
			{
				Play();
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		double born;

		public bool IsAlive()
		{
			return Scene.time - born < duration;
		}

		internal override void Wake()
		{
			born = Scene.time;
		}
	}

	public class Rigidbody : Component
	{
	}

	public class Collider : Component
	{
	}

	// A box of this size around its object's position; depth is not compared.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}

		internal bool Contains(Vector3 p)
		{
			Vector3 a = transform.position;
			return Math.Abs(a.x - p.x) * 2 <= size.x && Math.Abs(a.y - p.y) * 2 <= size.y;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// Orthographic, looking along +z.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public Ray ScreenPointToRay(Vector3 position)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z), new Vector3(0, 0, 1));
		}

		// The scene's camera, if it has one
		internal static Camera Find()
		{
			return Scene.Live().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		}

		internal bool InView(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return p.x >= c.x - w && p.x <= c.x + w && p.y >= c.y - h && p.y <= c.y + h;
		}
	}

	public static class Physics
	{
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> Colliders()
		{
			return Scene.Live().SelectMany(go => go.components.OfType<BoxCollider>()).ToList();
		}

		// Trigger enter, stay and exit for each overlapping pair in which one object has a Rigidbody.
		internal static void Step()
		{
			List<BoxCollider> all = Colliders();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					BoxCollider a = all[i], b = all[j];
					if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Overlaps(b))
					{
						now.Add((a, b));
					}
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in now)
			{
				Trigger(touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
			}
			foreach ((BoxCollider a, BoxCollider b) in touching)
			{
				if (!now.Contains((a, b)) && Scene.Objects.Contains(a.gameObject) && Scene.Objects.Contains(b.gameObject))
				{
					Trigger("OnTriggerExit", a, b);
				}
			}
			touching = now;
		}

		static void Trigger(string message, Collider a, Collider b)
		{
			foreach (Component c in a.gameObject.components.ToArray())
			{
				Scene.Send(c, message, b);
			}
			foreach (Component c in b.gameObject.components.ToArray())
			{
				Scene.Send(c, message, a);
			}
		}

		internal static Ray Pick(Vector3 screenPoint)
		{
			return Camera.Find().ScreenPointToRay(screenPoint);
		}

		// The nearest collider under the ray whose object's layer is in the mask.
		internal static BoxCollider Nearest(Ray ray, int layerMask)
		{
			return Colliders()
				.Where(c => (1 << c.gameObject.layer & layerMask) != 0 && c.Contains(ray.origin) && c.transform.position.z >= ray.origin.z)
				.OrderBy(c => c.transform.position.z)
				.FirstOrDefault();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			// The distance argument is ignored, unlike Unity, which stops the ray at that length.
			BoxCollider c = Nearest(ray, layerMask);
			hitInfo = new RaycastHit();
			if (c == null)
			{
				return false;
			}
			hitInfo.transform = c.transform;
			hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, c.transform.position.z);
			return true;
		}
	}
}
