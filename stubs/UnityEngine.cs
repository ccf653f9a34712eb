// A stand-in for the Unity engine: only the members that the scripts, the example and the tests call,
// and one frame of Unity's loop (Application.Frame). It is not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeFieldAttribute : Attribute { }

	public class Object
	{
		public string name;
		internal static List<GameObject> destroyed = new List<GameObject> ();

		// A copy of the GameObject (or of the component's GameObject) with all its components, live in the scene
		public static T Instantiate<T> (T original) where T : Object
		{
			var o = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copy = new GameObject (o.name + "(Clone)") { tag = o.tag };
			copy.components = o.components.ConvertAll (c => {
				// MemberwiseClone copies fields shallowly, so other references to the original's
				// objects stay on the original; Unity points references inside the copied object
				// at the copy.
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				return k;
			});
			return original is Component m ? (T)(Object)copy.components [o.components.IndexOf (m)] : (T)(Object)copy;
		}

		// The object leaves the scene at the end of the frame
		public static void Destroy (GameObject obj)
		{
			destroyed.Add (obj);
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject> ();
		public string tag;
		public List<Component> components = new List<Component> ();

		// A new live scene object with a Transform and the given components
		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			foreach (var t in types.Prepend (typeof (Transform))) {
				var c = (Component)Activator.CreateInstance (t);
				c.gameObject = this;
				components.Add (c);
			}
			scene.Add (this);
		}

		public GameObject gameObject => this;
		public Transform transform => GetComponent<Transform> ();
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public static GameObject Find (string name) => scene.Find (g => g.name == name);

		public void SendMessage (string methodName, params object[] args)
		{
			foreach (var b in components.OfType<MonoBehaviour> ())
				b.Send (methodName, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale, eulerAngles;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal void Send (string methodName, params object[] args)
		{
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		}
	}

	// A circle of radius 0.5 around its object
	public class Collider2D : Component { }

	// Plays length frames, then sends its event by name
	public class Animation : Component
	{
		public int length, played;
		public string message;
	}

	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public struct Color
	{
		public static Color clear => new Color ();
	}

	// An 800 x 600 screen, 100 pixels to a world unit, its centre at the camera at the origin
	public class Camera : Component
	{
		public static Camera main => GameObject.scene.SelectMany (g => g.components).OfType<Camera> ().First ();

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return new Vector3 ((position.x - 400f) / 100f, (position.y - 300f) / 100f, position.z);
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	// Set by the host each frame
	public static class Input
	{
		public static bool mouseButton0;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		/// <summary>
		/// Only button 0 can be held in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton (int button) => button == 0 && mouseButton0;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sqrt (float f) => (float)Math.Sqrt (f);
		public static float Pow (float f, float p) => (float)Math.Pow (f, p);
		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString () => FormattableString.Invariant ($"({x:F2}, {y:F2}, {z:F2})");
	}

	public static class Application
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		// Every object of the scene goes, and the scene registered under that name is built anew
		public static void LoadLevel (string name)
		{
			GameObject.scene.Clear ();
			scenes [name] ();
		}

		// One frame of Unity's loop: Start where it has not run, Update, 2D triggers, animations, then the destroyed objects go
		public static void Frame ()
		{
			var live = GameObject.scene.SelectMany (g => g.components).ToArray ();
			var behaviours = live.OfType<MonoBehaviour> ().ToArray ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				b.Send ("Start");
			}
			foreach (var b in behaviours)
				b.Send ("Update");
			var colliders = live.OfType<Collider2D> ();
			foreach (var a in colliders)
				foreach (var b in colliders) {
					var d = a.transform.localPosition - b.transform.localPosition;
					// Any two colliders closer than one unit meet here; Unity also needs a
					// Rigidbody2D and a trigger collider.
					if (a == b || d.x * d.x + d.y * d.y >= 1f)
						touching.Remove ((a, b));
					else if (touching.Add ((a, b)))
						a.gameObject.SendMessage ("OnTriggerEnter2D", b);
				}
			foreach (var a in live.OfType<Animation> ())
				if (++a.played == a.length)
					a.gameObject.SendMessage (a.message);
			GameObject.scene.RemoveAll (Object.destroyed.Contains);
			Object.destroyed.Clear ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.EventSystems { }

namespace UnityEngine.SceneManagement { }
