// Part of the plain stand-in for the Unity engine: renderers, materials, shaders, textures, text assets,
// sprites, the camera (plain projection maths), immediate-mode GUI (draws nothing) and the Android Java
// bridge (a device with no apps installed). Nothing is drawn; what scripts set is kept for them to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		// The same Shader object for the same name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s))
			{
				s = new Shader { name = name };
				found[name] = s;
			}
			return s;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			floats = new Dictionary<string, float>(source.floats);
		}

		public Texture mainTexture { set { SetTexture("_MainTex", value); } }

		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class Renderer : Component
	{
		// Whether this renderer has its own material copies yet; not copied by Instantiate, so a copy makes its own.
		[System.NonSerialized] bool instanced;

		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];

		// Like Unity: the first use gives this renderer its own copies of the shared materials.
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					Material[] own = new Material[sharedMaterials.Length];
					for (int i = 0; i < own.Length; i++)
						if (sharedMaterials[i] != null)
							own[i] = new Material(sharedMaterials[i]) { name = sharedMaterials[i].name + " (Instance)" };
					sharedMaterials = own;
					instanced = true;
				}
				return (Material[])sharedMaterials.Clone();
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class MeshFilter : Component { }

	public class Sprite : Object
	{
		public Bounds bounds { get; internal set; }

		// A sprite of the rect's size in world units (pixels / pixelsPerUnit), centred on its pivot (0..1).
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
			return new Sprite { bounds = new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f), size) };
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		// The first enabled Camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

		// Screen pixels from the bottom left; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = Screen.height / 2f, halfW = Screen.width / 2f;
			float scale = orthographic
				? halfH / orthographicSize
				: halfH / (Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z);
			return new Vector3(halfW + p.x * scale, halfH + p.y * scale, p.z);
		}
	}

	// Immediate-mode GUI: nothing is drawn and no button is ever pressed; the host can read the text of
	// the last label drawn.
	public static class GUI
	{
		public static string lastLabel;
		public static void Label(Rect position, string text) { lastLabel = text; }
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) { return false; }
	}

	// The Java bridge of a device with no apps installed: objects answer with empty values.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }

		static T Empty<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
			return default(T);
		}

		public T Call<T>(string methodName, params object[] args) { return Empty<T>(); }
		public T Get<T>(string fieldName) { return Empty<T>(); }
		public T GetStatic<T>(string fieldName) { return Empty<T>(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
