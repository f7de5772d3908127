// Stand-in for the Unity engine's services and built-in components: time, screen, application, input,
// camera, 2D physics, resources, rendering, animation, audio and the inspector attributes. The host
// (Host.cs) sets what a device would give.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
	public static class Time
	{
		internal static float scaledDelta;
		public static float timeScale = 1f;
		public static float deltaTime { get { return scaledDelta; } }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static bool fullScreen { get; set; }
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	public enum SystemLanguage { Dutch, English, Finnish, French, German, Greek, Italian, Japanese, Latvian, Lithuanian, Portuguese, Slovak, Slovenian, Spanish, Unknown }

	public enum RuntimePlatform { LinuxEditor, Android }

	public static class Application
	{
		public static string version { get; internal set; } = "1.0";
		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static string persistentDataPath { get; internal set; } = Path.GetTempPath();
		public static void Quit() { Host.quitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.log.Add(message == null ? "Null" : message.ToString()); }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	// The device's activity indicator: only its state is kept.
	public static class Handheld
	{
		internal static AndroidActivityIndicatorStyle style = AndroidActivityIndicatorStyle.DontShow;
		public static bool activityIndicatorShown { get; internal set; }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle s) { style = s; }
		public static void StartActivityIndicator() { activityIndicatorShown = style != AndroidActivityIndicatorStyle.DontShow; }
		public static void StopActivityIndicator() { activityIndicatorShown = false; }
	}

	public enum KeyCode { Escape, Menu, Home }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static bool mouseDown, mouseUp;
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 can report a press in this stub, unlike Unity, which tracks the other
		/// buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static Vector3 mousePosition { get; internal set; }
	}

	// An orthographic camera: the screen's height spans twice orthographicSize world units.
	public sealed class Camera : Behaviour
	{
		readonly float orthographicSize = 5f;

		public static Camera main
		{
			get {
				foreach (GameObject go in Host.ActiveObjects()) {
					Camera c = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && c != null && c.enabled) { return c; }
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	// A box around the object's position, size in world units; contacts are delivered by the host.
	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(Vector2 point)
		{
			Vector3 c = transform.position + (Vector3)offset;
			return Math.Abs(point.x - c.x) <= size.x / 2 && Math.Abs(point.y - c.y) <= size.y / 2;
		}
	}

	// Moved by its velocity each frame; no gravity and no collisions.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			foreach (GameObject go in Host.ActiveObjects()) {
				if ((layerMask & (1 << go.layer)) == 0) { continue; }
				foreach (Collider2D c in go.GetComponents<Collider2D>()) {
					if (c.enabled && c.Overlaps(point)) { return c; }
				}
			}
			return null;
		}
	}

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(builtIn, layerName); }
	}

	// What the host registered under a path, and ScriptableObject data read from Resources/<path>.json
	// beside the program.
	public static class Resources
	{
		internal static readonly Dictionary<string, List<Object>> registered = new Dictionary<string, List<Object>>();

		public static Object Load(string path)
		{
			List<Object> list;
			return registered.TryGetValue(path, out list) ? list[0] : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			T found = Load(path) as T;
			if (found != null || !typeof(ScriptableObject).IsAssignableFrom(typeof(T))) { return found; }
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) { return null; }
			T data = JsonMapper.ToObject<T>(File.ReadAllText(file));
			data.name = Path.GetFileName(path);
			return data;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> all = new List<T>();
			List<Object> list;
			if (registered.TryGetValue(path, out list)) {
				foreach (Object o in list) {
					if (o is T t) { all.Add(t); }
				}
			}
			return all.ToArray();
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class Canvas : Behaviour { }

	public class Sprite : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which uploads the set pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	// Keeps the parameters it is given; there is no animation.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool isInitialized { get { return runtimeAnimatorController != null && isActiveAndEnabled; } }

		public static int StringToHash(string name)
		{
			int hash = 17;
			// This stub's hash is not Unity's, so its values differ from those Unity returns for
			// the same name.
			foreach (char c in name) { hash = hash * 31 + c; }
			return hash;
		}
		// A trigger named after a child plays the tab contents' animation: that child shows, its
		// siblings hide.
		public void SetTrigger(string name)
		{
			// This stub shows the named child and hides its siblings directly, while Unity only
			// sets the trigger for the animator's controller.
			if (transform.children.Exists(t => t.name == name)) {
				foreach (Transform child in transform) { child.gameObject.SetActive(child.name == name); }
			}
		}
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		public float length { get; set; }
		public AnimationEvent[] events { get { return eventList.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	public class AnimationEvent
	{
		public string functionName { get; set; }
		public int intParameter { get; set; }
		public float time { get; set; }
	}

	// Keeps its settings and whether it plays, and logs what it plays and stops; there is no sound
	// device.
	public class AudioSource : Behaviour
	{
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public float spatialBlend { get; set; }
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying) { Debug.Log("AudioSource.Play " + clip.name); }
		}
		public void Stop()
		{
			if (isPlaying) { Debug.Log("AudioSource.Stop " + clip.name); }
			isPlaying = false;
		}
		/// <summary>
		/// This stub only logs and ignores volumeScale, while Unity plays the clip at that scaled
		/// volume.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { Debug.Log("AudioSource.PlayOneShot " + oneShot.name); }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
}
