// Stand-in for the Unity engine: only the members the game's scripts call, plus Engine, a fixed-step
// frame loop that does the player's part (Invokes, Start and Update). It draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies a GameObject with its components; the copy is active even when the prefab is not.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			// Only a GameObject original works here, because of the cast; Unity's Instantiate
			// accepts any Object.
			GameObject prefab = (GameObject)original;
			GameObject go = new GameObject (prefab.name);
			go.transform.position = prefab.transform.position;
			foreach (Component c in prefab.components) {
				Component copy = (Component)c.MemberwiseClone ();
				copy.gameObject = go;
				go.components.Add (copy);
			}
			return go;
		}

		/// <summary>
		/// Removal happens at once in this stub; Unity destroys objects at the end of the current
		/// frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) {
				Engine.objects.Remove (go);
				foreach (Component c in go.components)
					Engine.invokes.RemoveAll (i => i.target == c);
			} else {
				((Component)obj).gameObject.components.Remove ((Component)obj);
				Engine.invokes.RemoveAll (i => i.target == obj);
			}
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (go => go.activeSelf).SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public Transform transform = new Transform ();
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.Find (go => go.activeSelf && go.name == name);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer> (); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, time = Engine.now + time, repeat = repeatRate });
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (i => i.target == this);
		}
	}

	/// <summary>
	/// One position only: there is no hierarchy, parent is kept but moves nothing.
	/// </summary>
	public class Transform
	{
		public Vector3 position;
		public Transform parent;

		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static bool operator == (Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals (object obj)
		{
			return obj is Vector3 && this == (Vector3)obj;
		}

		public override int GetHashCode ()
		{
			return (x, y, z).GetHashCode ();
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object
	{
	}

	public class Material
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public void SetColor (string name, Color color)
		{
			colors [name] = color;
		}

		public Color GetColor (string name)
		{
			return colors.ContainsKey (name) ? colors [name] : new Color (1, 1, 1, 1);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		private Material _material;

		/// <summary>
		/// Made on first use, so each copy of a prefab gets its own.
		/// </summary>
		public Material material {
			get { return _material ?? (_material = new Material ()); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Text assets only: Resources/&lt;path&gt;.txt beside the program.
		/// </summary>
		public static T Load<T> (string path) where T : Object
		{
			TextAsset asset = new TextAsset ();
			// A missing file throws from File.ReadAllText, and any T other than TextAsset gives
			// null; in Unity, Load returns null for a path that is not found.
			asset.text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt"));
			return asset as T;
		}
	}

	public static class Mathf
	{
		public static int Abs (int value)
		{
			return Math.Abs (value);
		}

		public static int RoundToInt (float f)
		{
			return (int)Math.Round (f);
		}
	}

	public static class Time
	{
		/// <summary>
		/// This is fixed at 0.02 s, whereas in Unity it is the measured duration of the last frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	/// <summary>
	/// Not a Unity API: the frame loop of the stand-in. Each step fires the due Invokes (also on
	/// inactive objects), then calls Start once and Update on the enabled behaviours of active objects.
	/// </summary>
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double time;
			public float repeat;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static double now;

		public static void Reset ()
		{
			objects.Clear ();
			invokes.Clear ();
			now = 0;
		}

		public static void Run (float seconds)
		{
			for (int n = (int)Math.Round (seconds / Time.deltaTime); n > 0; n--)
				Step ();
		}

		private static void Step ()
		{
			now += Time.deltaTime;
			List<Invocation> due = invokes.FindAll (i => i.time <= now + 1e-4);
			due.Sort ((a, b) => a.time.CompareTo (b.time));
			foreach (Invocation i in due) {
				if (!invokes.Contains (i))
					continue;
				if (i.repeat > 0)
					i.time += i.repeat;
				else
					invokes.Remove (i);
				Call (i.target, i.method);
			}
			foreach (GameObject go in objects.ToArray ())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ()) {
					if (!go.activeSelf || !b.enabled || !go.components.Contains (b) || !objects.Contains (go))
						continue;
					if (!b.started) {
						b.started = true;
						Call (b, "Start");
					}
					if (go.activeSelf)
						Call (b, "Update");
				}
		}

		private static void Call (MonoBehaviour b, string name)
		{
			MethodInfo m = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
				m.Invoke (b, null);
		}
	}
}
