// Stand-in for the Unity engine (Unity 4 API), which is the game's host and cannot run here: only the
// members that the scripts, the start and the tests call, plus Engine, which runs Unity's player loop.
// Cameras are orthographic, look along +z, and map one screen pixel to one world unit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The player loop: frames, level loads through the start's scene callback, and reset.</summary>
	public static class Engine
	{
		public static string[] levels = new string[0];
		public static Action<string> buildScene;
		internal const float frameTime = 0.02f;
		public static bool quit;
		internal static string pending;
		internal static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>Start for each enabled behaviour not yet started, then Update for each; then the input
		/// of the frame ends, and a level asked for loads.</summary>
		public static void Frame()
		{
			MonoBehaviour[] behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Runs(b)) Call(b, "Update");
			Input.Clear();
			if (pending == null) return;
			string name = pending;
			pending = null;
			foreach (GameObject o in objects.ToArray())
				if (!o.kept) Object.Destroy(o);
			Application.loadedLevel = Array.IndexOf(levels, name);
			Application.loadedLevelName = name;
			buildScene(name);
		}

		/// <summary>A clean engine: no objects, prefs or input, time running.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
			PlayerPrefs.ints.Clear();
			Input.Clear();
			pending = null;
			quit = false;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeSelf;
		}

		internal static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		internal static Type TypeNamed(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
		}
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>False once destroyed, as in Unity.</summary>
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// Takes effect at once here, so the object reads as false and leaves the finds
		/// immediately; Unity delays destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g != null)
			{
				Engine.objects.Remove(g);
				foreach (Component c in g.components) c.destroyed = true;
			}
			else ((Component)o).gameObject.components.Remove((Component)o);
		}

		/// <summary>
		/// The cast means a component passed here throws InvalidCastException; Unity accepts a
		/// component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).kept = true;
		}

		/// <summary>The active objects, or the components of active objects, of a type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> active = Engine.objects.Where(o => o.activeSelf);
			if (type == typeof(GameObject)) return active.ToArray();
			return active.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Only sets the flag: activating runs neither OnEnable nor a pending Awake, while Unity
		/// runs both.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Awake runs at once when the object is active.</summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeSelf) Engine.Call(c, "Awake");
			return c;
		}

		public Component AddComponent(string className)
		{
			return AddComponent(Engine.TypeNamed(className));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(string className)
		{
			Type type = Engine.TypeNamed(className);
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		/// <summary>
		/// Any tag string is accepted here and an unmatched one gives null; Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
		}

		/// <summary>
		/// A method that no component has is silently skipped; Unity's default SendMessage logs an
		/// error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field, so toggling it runs no OnEnable or OnDisable, as Unity's property would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		public void Translate(float x, float y, float z)
		{
			position = position + new Vector3(x, y, z);
		}

		public void Rotate(float x, float y, float z)
		{
			eulerAngles = eulerAngles + new Vector3(x, y, z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		/// <summary>Equal within a tiny epsilon, as in Unity.</summary>
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1})", x, y);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>Kept in memory.</summary>
		public static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 seconds scaled by timeScale, so 50 frames make one second; Unity measures
		/// real frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Moved, Ended }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	/// <summary>Set by the start for one frame; the frame clears it.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static KeyCode keyDown;
		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }

		internal static void Clear()
		{
			touches = new Touch[0];
			mouseDown = mouseUp = false;
			keyDown = KeyCode.None;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject o = GameObject.FindWithTag("MainCamera");
				return o ? o.GetComponent<Camera>() : null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
		}
	}

	public class Collider : Behaviour
	{
	}

	/// <summary>A 1x1 box around its object's position.</summary>
	public class BoxCollider : Collider
	{
	}

	public static class Physics
	{
		/// <summary>The nearest enabled BoxCollider of an active object in front of the ray's origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (BoxCollider c in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				Vector3 p = c.transform.position;
				float distance = p.z - ray.origin.z;
				if (c.enabled && distance >= 0 && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f
					&& (hit.collider == null || distance < hit.distance))
					hit = new RaycastHit { collider = c, distance = distance };
			}
			return hit.collider != null;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (Array.IndexOf(Engine.levels, name) < 0) Console.WriteLine("level " + name + " is not in the build");
			else Engine.pending = name;
		}

		/// <summary>
		/// Only raises Engine.quit; Unity would close the player.
		/// </summary>
		public static void Quit()
		{
			Engine.quit = true;
		}

		/// <summary>
		/// Prints the URL where Unity would open it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioClip : Object
	{
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	/// <summary>Plays nothing: there is no sound device.</summary>
	public class AudioSource : Behaviour
	{
		public AudioRolloffMode rolloffMode;

		public void Play()
		{
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
