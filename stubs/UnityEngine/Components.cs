// Plain stand-in for Unity 4's UnityEngine: the camera, physics, rendering, audio and Game Center (Social)
// pieces that the game's scripts call, as plain state. Nothing is drawn or played: the example prints it.
using System.Collections.Generic;

namespace UnityEngine
{
	// an orthographic camera looking along +z
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Objects)
					if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>()) return go.GetComponent<Camera>();
				return null;
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		Vector3 ViewSize { get { Rect r = pixelRect; return new Vector3(2f * orthographicSize * r.width / r.height, 2f * orthographicSize, 0f); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 c = transform.position, size = ViewSize;
			return new Vector3(c.x + ((p.x - r.x) / r.width - 0.5f) * size.x, c.y + ((p.y - r.y) / r.height - 0.5f) * size.y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 c = transform.position, size = ViewSize;
			// This stub ignores the camera's rotation and projects as if it looked straight along
			// +z; Unity's WorldToScreenPoint takes the camera's rotation into account.
			return new Vector3(r.x + ((p.x - c.x) / size.x + 0.5f) * r.width, r.y + ((p.y - c.y) / size.y + 0.5f) * r.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		/// <summary>
		/// The direction is stored as given; Unity's Ray constructor normalizes it, so Raycast
		/// distances here are in units of the direction's length.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	internal struct Box
	{
		public Vector3 min, max;
		public bool Overlaps(Box o)
		{
			return min.x <= o.max.x && o.min.x <= max.x && min.y <= o.max.y && o.min.y <= max.y && min.z <= o.max.z && o.min.z <= max.z;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Box Bounds() { Vector3 p = transform.position; return new Box { min = p, max = p }; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// the world box around the turned and scaled one
		internal override Box Bounds()
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size / 2f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = transform.TransformPoint(corner);
				min = new Vector3(Mathf.Min(min.x, w.x), Mathf.Min(min.y, w.y), Mathf.Min(min.z, w.z));
				max = new Vector3(Mathf.Max(max.x, w.x), Mathf.Max(max.y, w.y), Mathf.Max(max.z, w.z));
			}
			return new Box { min = min, max = max };
		}
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public static class Physics
	{
		internal static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider) list.Add((Collider)c);
			return list;
		}

		// the nearest collider that the ray meets
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Live())
			{
				// The test uses the world-aligned box around each collider, so a turned box such
				// as the tilted wagon's can be hit near its corners where Unity's test on the
				// exact shape would miss.
				Box b = c.Bounds();
				float near = 0f, far = float.MaxValue;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (d[i] == 0f) { if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1f; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped here; Unity's Texture2D keeps them as its width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public sealed class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

		internal Material Clone()
		{
			Material m = (Material)MemberwiseClone();
			m.colors = new Dictionary<string, Color>(colors);
			return m;
		}
	}

	// a mesh renderer: one material of its own
	public sealed class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override void CopyFrom(Component source, System.Func<object, object> map)
		{
			base.CopyFrom(source, map);
			material = material.Clone();
		}
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public sealed class Mesh : Object
	{
		public Vector2[] uv;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public sealed class ParticleSystem : Component
	{
		public float startLifetime = 5f;
		public float playbackSpeed = 1f;
		public bool isPlaying = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// plays nothing; tells Host.Print what starts, and runs out with the clip's length unless it loops
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool playing;
		float startedAt, offset;

		public float time
		{
			// Time advances at game-time rate whatever the pitch; in Unity a pitch above 1 moves
			// through the clip faster, so a sound ends sooner there.
			get { return playing ? offset + Time.time - startedAt : offset; }
			set { offset = value; startedAt = Time.time; }
		}

		public bool isPlaying { get { return playing && !destroyed && clip != null && (loop || time < clip.length); } }

		public void Play()
		{
			if (clip == null) return;
			startedAt = Time.time;
			playing = true;
			Host.Print("music " + clip.name);
		}

		public void Stop()
		{
			playing = false;
			offset = 0f;
		}

		public void PlayOneShot(AudioClip oneShot) { Host.Print("sound " + oneShot.name); }
	}

	public sealed class AudioListener : Behaviour { }

	public sealed class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
	}

	// Game Center: nobody is signed in, so sign-in and score reports fail, unless a test's own call signs in
	public static class Social
	{
		internal static bool signedIn;
		public static readonly LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, System.Action<bool> callback)
		{
			if (signedIn) Host.Print("Game Center: " + score + " reported to " + board);
			callback(signedIn);
		}

		public static void ShowLeaderboardUI() { Host.Print("Game Center leaderboard shown"); }
	}

	public sealed class LocalUser
	{
		public void Authenticate(System.Action<bool> callback) { callback(Social.signedIn); }
	}
}
