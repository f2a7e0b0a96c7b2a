// Stands in for the Unity engine: only the members that the game's scripts call, and the host's part
// (Engine) that plays a scene. No rendering, physics, scenes or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) { return a is null || a.destroyed ? b is null || b.destroyed : (object)a == b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			// Unity delays destruction until the end of the frame; this stub destroys at once and
			// drops the object from the scene.
			GameObject.scene.Remove(obj as GameObject);
			Engine.routines.RemoveAll(r => r.owner.gameObject.destroyed);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public String name;
		public String tag = "Untagged";
		public bool active = true;
		public Transform transform;

		public GameObject (String name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>
		/// Unity's Find returns only active objects; this stub ignores active.
		/// </summary>
		public static GameObject Find (String name) { return scene.Find(o => o.name == name); }
		public static GameObject FindWithTag (String tag) { return scene.Find(o => o.tag == tag); }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)components.Find(c => c is T); }

		public void SendMessage (String methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c.GetType().GetMethod(methodName);
				if (m == null) continue;
				received = true;
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
			}
			if (!received) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Unity's StartCoroutine returns a Coroutine; here nothing is returned.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { Engine.Resume(new Routine { owner = this, body = routine }); }
	}

	class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator body;
		public float due;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class TextMesh : Component { public String text; }
	public class GUITexture : Component { public Color color; }
	public class Collider : Component { }
	public class Camera : Component
	{
		/// <summary>
		/// With no object tagged "MainCamera", Unity gives null, while this stub throws
		/// NullReferenceException.
		/// </summary>
		public static Camera main { get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); } }
	}

	// No sound or animation is played here.
	public class AudioSource : Component
	{
		public float volume = 1;
		public void Play () { }
	}

	public class Animation : Component
	{
		public WrapMode wrapMode;
		public void Play () { }
	}

	public class Material : Object { }
	public class Texture2D : Object { }
	public class GUIStyle { }
	public class AsyncOperation { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color black { get { return new Color { a = 1 }; } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum WrapMode { Default, Loop }
	public enum ScreenOrientation { Unknown, LandscapeLeft, LandscapeRight }
	public enum DeviceOrientation { Unknown, LandscapeLeft, LandscapeRight }
	public enum iPhoneMovieControlMode { Full, Hidden }

	public static class Mathf
	{
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Time { public static float timeScale = 1; }

	public static class Screen
	{
		public static int width, height;
		public static ScreenOrientation orientation;
	}

	public static class Input
	{
		public static DeviceOrientation deviceOrientation;
		public static bool anyKeyDown;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<String, object> prefs = new Dictionary<String, object>();
		public static int GetInt (String key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat (String key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static void SetInt (String key, int value) { prefs[key] = value; }
		public static void SetFloat (String key, float value) { prefs[key] = value; }
	}

	public static class GUI
	{
		// True when the host's tap lies inside the rect; the button that takes it uses it up.
		public static bool Button (Rect r, String text, GUIStyle style)
		{
			if (Engine.tap is not Vector3 t || t.x < r.x || t.y < r.y || t.x > r.x + r.width || t.y > r.y + r.height) return false;
			Engine.tap = null;
			return true;
		}
	}

	// No scene is loaded and no film is played: the host reads what was asked for.
	public static class Application
	{
		public static int loadedLevel;
		public static AsyncOperation LoadLevelAsync (int index) { loadedLevel = index; return new AsyncOperation(); }
	}

	public static class iPhoneUtils
	{
		public static String lastMovie;
		public static void PlayMovie (String path, Color bgColor, iPhoneMovieControlMode controlMode) { lastMovie = path; }
	}

	// The host's part: taps, frames and a clean start between tests.
	public static class Engine
	{
		internal static List<Routine> routines = new List<Routine>();
		internal static Vector3? tap;
		static float time;

		public static void Tap (float x, float y) { tap = new Vector3(x, y, 0); }

		// Advances scaled time and resumes the coroutines that are due; an unused tap is dropped.
		public static void Frame (float deltaTime)
		{
			tap = null;
			time += deltaTime * Time.timeScale;
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.due <= time) Resume(r);
		}

		// Runs a coroutine to its next yield; it waits there for a WaitForSeconds, else for the next frame.
		internal static void Resume (Routine r)
		{
			routines.Remove(r);
			if (!r.body.MoveNext() || r.owner.gameObject.destroyed) return;
			r.due = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}

		public static void Reset ()
		{
			GameObject.scene.Clear();
			PlayerPrefs.prefs.Clear();
			routines.Clear();
			tap = null;
			time = 0;
			Time.timeScale = 1;
			Screen.orientation = ScreenOrientation.Unknown;
			Input.deviceOrientation = DeviceOrientation.Unknown;
			Input.anyKeyDown = false;
			Application.loadedLevel = 0;
			iPhoneUtils.lastMovie = null;
		}
	}
}
