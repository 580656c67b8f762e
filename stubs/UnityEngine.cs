// Stand-in for the Unity engine (UnityEngine), which is not on this machine and is not rebuilt here.
// It holds only what the game's scripts call, plus the plain static state through which a host
// feeds input (time, touches, mouse, keys, platform, screen size) and reads what the scripts did.
// Drawing, sound and level loads are printed as one line each instead of rendered or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject gameObject in GameObject.scene)
				if (gameObject.active)
					foreach (Component component in gameObject.components)
						if (type.IsInstanceOfType(component))
							return component;
			return null;
		}

		/// <summary>
		/// Removes at once; Unity destroys an object only after the current frame's Update loop, so
		/// code later in that frame still finds it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component component)
				component.gameObject.components.Remove(component);
			else
				GameObject.scene.Remove((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public int layer;
		public bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		/// <summary>Calls the named method, public or not, on every component that has it.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				if (method != null)
				{
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
					received = true;
				}
			}
			// Unity reports a missing receiver as an error by default; this stub prints it as an
			// ordinary log line.
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the coroutine through at once; waits are not waited for.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Positions without rotation of children: a child sits at its parent's position plus its local position.</summary>
	public class Transform : Component, IEnumerable
	{
		private readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Turns to face the point; yaw about y, pitch about x positive downward, in [0, 360).</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			if (flat == 0 && d.y == 0)
				return;
			float pitch = (float)(-Math.Atan2(d.y, flat) * 180 / Math.PI);
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			eulerAngles = new Vector3((pitch + 360) % 360, (yaw + 360) % 360, 0);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	/// <summary>A translation and a scale; rotation is not kept, as every caller passes the identity.</summary>
	public struct Matrix4x4
	{
		private Vector3 translation, scale;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { translation = pos, scale = s }; }

		internal Rect Apply(Rect r)
		{
			return new Rect(translation.x + r.x * scale.x, translation.y + r.y * scale.y, r.width * scale.x, r.height * scale.y);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return string.Format("[{0:0.#}, {1:0.#}, {2:0.#} x {3:0.#}]", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	/// <summary>Immediate-mode GUI: each drawn element prints one line in screen pixels, y down.</summary>
	public static class GUI
	{
		private static readonly GUISkin defaultSkin = new GUISkin();
		private static GUISkin currentSkin = defaultSkin;
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

		/// <summary>Setting null brings back the default skin.</summary>
		public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }

		public static void Box(Rect position, string text) { Draw("Box", position, text, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text, style); }
		public static void Label(Rect position, string text) { Draw("Label", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Draw("DrawTexture", position, image?.name, null); }

		/// <summary>True when the left mouse button is released inside the button as drawn on the screen.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect onScreen = Draw("Button", position, text, style);
			return Input.GetMouseButtonUp(0) && onScreen.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		private static Rect Draw(string kind, Rect position, string text, GUIStyle style)
		{
			Rect onScreen = matrix.Apply(position);
			Debug.Log("GUI." + kind + " " + onScreen + (style == null ? "" : " " + style.name) + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\""));
			return onScreen;
		}
	}

	public class GUISkin
	{
		private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle button { get { return GetStyle("button"); } }

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style))
				styles[styleName] = style = new GUIStyle { name = styleName };
			return style;
		}
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) { Debug.Log("AudioSource " + name + " plays " + clip?.name); }
	}

	/// <summary>A screen image placed by its transform's x and y (0 to 1 of the screen) plus pixelInset, y up.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector2 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
	}

	public class Material
	{
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.GetValueOrDefault(propertyName); }
		public Vector2 GetTextureScale(string propertyName) { return scales.GetValueOrDefault(propertyName, new Vector2(1, 1)); }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>The first camera in the scene is the main one.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera; this stub ignores tags and
		/// enabled and takes the first camera on an active object.
		/// </summary>
		public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Start values that a host may overwrite; Unity's Screen size is read-only and comes from
		/// the actual display.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	/// <summary>Level loads are recorded in loadedLevelName and printed; no scene is built from them.</summary>
	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName;

		public static void LoadLevel(string levelName)
		{
			loadedLevelName = levelName;
			Debug.Log("Application.LoadLevel " + levelName);
		}

		/// <summary>
		/// Unity starts a background load and returns an AsyncOperation; this stub returns nothing
		/// and records the level at once, as LoadLevel does.
		/// </summary>
		public static void LoadLevelAsync(string levelName) { LoadLevel(levelName); }
	}

	public enum TouchPhase
	{
		Began,
		Moved
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>Set by the host each frame: screen positions in pixels, y up.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static readonly HashSet<int> mouseButtonsHeld = new HashSet<int>();
		public static readonly HashSet<int> mouseButtonsReleased = new HashSet<int>();
		public static readonly HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButton(int button) { return mouseButtonsHeld.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseButtonsReleased.Contains(button); }
		public static bool GetKeyUp(KeyCode key) { return keysReleased.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { Log("Debug.DrawRay " + start + " " + dir); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("Gizmos.DrawLine " + from + " " + to + " " + color); }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
	}

	/// <summary>The only collider is a flat floor at y = 0.</summary>
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (direction.y >= 0 || origin.y < 0)
				return false;
			float t = origin.y / -direction.y;
			hitInfo.distance = t * direction.magnitude;
			hitInfo.point = origin + direction * t;
			return hitInfo.distance <= maxDistance;
		}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The seconds are ignored; in Unity the coroutine resumes only after that much scaled
		/// time.
		/// </summary>
		public WaitForSeconds(float seconds)
		{
		}
	}
}
