// Stand-in for UnityEngine (the Unity engine): camera, renderers, GUI elements, audio, animation, particles. Nothing is drawn or played.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public bool orthographic { get; set; } = true;
		internal float aspect { get { return (float)Screen.width / Screen.height; } }

		// The enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
					{
						var c = g.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		// Looks along +z whatever its rotation.
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray { origin = new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z), direction = Vector3.forward };
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		// The game sets only "_TintColor", a shader property that nothing here reads.
		public void SetColor(string propertyName, Color c) { }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public Material material { get { return mat ?? (mat = new Material()); } }
		internal override Component Copy()
		{
			var r = (Renderer)base.Copy();
			if (mat != null) r.mat = new Material { color = mat.color };
			return r;
		}

		// Enabled, active and overlapping the main camera's view; the box is the object's position and lossy scale.
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 s = transform.lossyScale, p = transform.position, c = cam.transform.position;
				float h = cam.orthographicSize;
				return System.Math.Abs(p.x - c.x) < System.Math.Abs(s.x) / 2 + h * cam.aspect && System.Math.Abs(p.y - c.y) < System.Math.Abs(s.y) / 2 + h;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		// The screen rectangle: position (a fraction of the screen) plus pixelInset.
		public bool HitTest(Vector3 p)
		{
			Vector3 o = transform.position;
			Rect i = pixelInset;
			float x = o.x * Screen.width + i.x, y = o.y * Screen.height + i.y;
			return enabled && gameObject.activeInHierarchy && p.x >= x && p.x < x + i.width && p.y >= y && p.y < y + i.height;
		}
	}

	public class GUIText : GUIElement
	{
		Material mat;
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Vector2 pixelOffset { get; set; }
		public int fontSize { get; set; }
		public Material material { get { return mat ?? (mat = new Material()); } }
		internal override Component Copy()
		{
			var t = (GUIText)base.Copy();
			if (mat != null) t.mat = new Material { color = mat.color };
			return t;
		}
	}

	public class GUILayer : Behaviour
	{
		// The topmost (highest z) enabled GUITexture under the point.
		public GUIElement HitTest(Vector3 screenPosition) { return Topmost(screenPosition); }

		internal static GUITexture Topmost(Vector3 p)
		{
			return Engine.objects.ToArray().SelectMany(g => g.components.OfType<GUITexture>())
				.Where(t => t.HitTest(p)).OrderByDescending(t => t.transform.position.z).FirstOrDefault();
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying never returns to false, unlike Unity, where it clears when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}

	public enum PlayMode { StopAll }

	public class Animation : Behaviour
	{
		public void Play(string animation, PlayMode mode) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public void Emit() { }
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation { get; set; } = new Color[5];
	}
}
