// Stand-in for the Unity engine (not the real one): the components, physics queries, resources
// and GUI calls the game's scripts use. Nothing is rendered and physics is not simulated.
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public static Camera main => Host.Components<Camera>().FirstOrDefault(c => c.enabled);
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;
		public float mass = 1;
		// One fixed step (0.02 s) of a force, or a whole impulse.
		public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);
		public void AddForce(float x, float y, float z, ForceMode mode) =>
			velocity += new Vector3(x, y, z) * ((mode == ForceMode.Impulse ? 1 : 0.02f) / mass);
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class MeshCollider : Collider { }
	public class Collision { }

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		// Each collider is a box centred on its position and sized by its world scale.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Host.Components<Collider>().Where(c => c.enabled)) {
				Vector3 centre = c.transform.position, size = c.transform.lossyScale;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				float[] o = { ray.origin.x - centre.x, ray.origin.y - centre.y, ray.origin.z - centre.z };
				float[] d = { ray.direction.x, ray.direction.y, ray.direction.z }, h = { Mathf.Abs(size.x) / 2, Mathf.Abs(size.y) / 2, Mathf.Abs(size.z) / 2 };
				for (int i = 0; i < 3; i++) {
					if (Mathf.Abs(d[i]) < 1e-8f) {
						if (Mathf.Abs(o[i]) > h[i]) far = -1;
						continue;
					}
					float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= best) {
					best = near;
					hitInfo = new RaycastHit { collider = c, distance = near };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class Font : Object { }

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material { name = "Default-Material" };
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public static class Resources {
		// Art is looked up as Resources/<path>.png under the working folder.
		public static T Load<T>(string path) where T : Object =>
			typeof(T) == typeof(Sprite) && File.Exists(Path.Combine("Resources", path + ".png")) ? new Sprite { name = path } as T : null;
	}

	public class AudioSource : Component {
		public float time, volume = 1;
		public bool isPlaying { get; internal set; }
		public void Play() => isPlaying = true;
	}

	public class Light : Component { public float intensity = 1; }

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public float emissionRate = 10;
	}

	public enum TextAnchor { MiddleCenter, LowerCenter }

	public class GUIStyleState {
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin { public GUIStyle box = new GUIStyle(); }
	public class GUIContent { public static readonly GUIContent none = new GUIContent(); }

	public class Texture2D : Object {
		readonly Color[] pixels;
		readonly int width;
		public Texture2D(int width, int height) { this.width = width; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
		public void Apply() { }
	}

	// Records what each call draws in this frame's GUI pass, for the host to read.
	public static class GUI {
		public static GUISkin skin = new GUISkin();
		public static void Label(Rect position, string text, GUIStyle style) => Host.gui.Add(text);
		public static void Box(Rect position, GUIContent content) => Host.gui.Add("");
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }
}
