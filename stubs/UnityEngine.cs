// Stand-in for the Unity engine, not the engine: only the members the game's scripts call, and the
// host's side (Engine) that the example uses: a frame loop, taps, level loading and PlayerPrefs kept
// in a file. It draws nothing; it prints a line for each sound played, animator value set and level
// loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Copies the prefab's components and their field values into a new object at the position.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name + "(Clone)");
			copy.tag = prefab.tag;
			copy.transform.position = position;
			copy.transform.localScale = prefab.transform.localScale;
			copy.renderer.material.color = prefab.renderer.material.color;
			foreach (Component c in prefab.components) {
				copy.Attach((Component)c.MemberwiseClone());
			}
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			Engine.doomed.Add(obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform = new Transform();
		// Every object is a sprite, so every object has a renderer.
		public Renderer renderer = new Renderer();
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			return (T)Attach(new T());
		}

		internal Component Attach (Component c) {
			c.gameObject = this;
			if (c is MonoBehaviour) {
				((MonoBehaviour)c).invokes = new List<Invoke>();
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal List<Invoke> invokes;

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			invokes.Add(new Invoke { method = methodName, left = time, rate = repeatRate });
		}

		public void CancelInvoke () {
			invokes.Clear();
		}

		// Messages are found by name, private ones too.
		internal void Send (string message) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(this, null);
			}
		}

		// Invokes count scaled time.
		internal void RunDueInvokes () {
			foreach (Invoke i in invokes.ToList()) {
				for (i.left -= Time.deltaTime; i.left <= 1e-6 && invokes.Contains(i); i.left += i.rate) {
					Send(i.method);
				}
			}
		}
	}

	class Invoke {
		public string method;
		public double left;
		public float rate;
	}

	public class Transform {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Translate (Vector3 translation) {
			position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}
	}

	public class Renderer {
		public Material material = new Material();
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class GUIText : Component {
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class Animator : Component {
		public void SetBool (string name, bool value) {
			Engine.Say("animator " + gameObject.name + ": " + name + " = " + value);
		}
	}

	public class AudioSource : Component {
		public void Play () {
			Engine.Say("sound: " + gameObject.name);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int index] {
			get { return index == 0 ? x : index == 1 ? y : z; }
			set { if (index == 0) x = value; else if (index == 1) y = value; else z = value; }
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs(f);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		// Setting a seed makes a run repeatable.
		public static int seed { set { generator = new System.Random(value); } }

		public static float value { get { return (float)generator.NextDouble(); } }

		public static int Range (int min, int max) {
			return generator.Next(min, max);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		// A frame is 1/60 s.
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class Screen {
		public static int width = 480, height = 800;
	}

	public class Camera {
		public static Camera main = new Camera();

		// Orthographic, size 5, at the origin: world y runs -5..5 over the screen's height.
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unit = 10f / Screen.height;
			return new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool tapped;

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && tapped;
		}

		// There is no keyboard here.
		public static float GetAxis (string axisName) {
			return 0;
		}
	}

	// Kept in a small text file in the working directory, a "key<tab>value" line each.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs () {
			if (prefs == null) {
				prefs = new Dictionary<string, string>();
				foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0]) {
					string[] pair = line.Split('\t', 2);
					prefs[pair[0]] = pair[1];
				}
			}
			return prefs;
		}

		public static string GetString (string key) {
			string value;
			return Prefs().TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt (string key) {
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetString (string key, string value) {
			Prefs()[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void SetInt (string key, int value) {
			SetString(key, value.ToString());
		}
	}

	public static class Application {
		public static int loadedLevel;

		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) {
			Engine.nextLevel = index;
		}
	}

	// The host's side, which the engine and its scenes would do: levels, frames and taps.
	public static class Engine {
		public static Action<int> buildLevel;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> log = new List<string>();
		public static int frames;
		internal static List<Object> doomed = new List<Object>();
		internal static int nextLevel = -1;

		public static void Say (string line) {
			log.Add(line);
			Console.WriteLine(line);
		}

		// A prefab is an object kept out of the level.
		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject(name);
			objects.Remove(prefab);
			return prefab;
		}

		// Drops every object and builds the level anew.
		public static void Load (int level) {
			objects.Clear();
			Application.loadedLevel = level;
			Say("level loaded: " + level);
			buildLevel(level);
		}

		// A tap at a world point, then one frame.
		public static void Tap (float x, float y) {
			Input.mousePosition = new Vector3(x * Screen.height / 10f + Screen.width / 2f, y * Screen.height / 10f + Screen.height / 2f, 0);
			Input.tapped = true;
			Frame();
		}

		public static void Frame () {
			frames++;
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started == false)) {
				b.started = true;
				b.Send("Start");
			}
			if (Input.tapped == true) {
				Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// A tap hits every object whose box, position +- |scale| / 2, holds it.
				foreach (MonoBehaviour b in Behaviours()) {
					Transform t = b.transform;
					if (Math.Abs(p.x - t.position.x) < Math.Abs(t.localScale.x) / 2 && Math.Abs(p.y - t.position.y) < Math.Abs(t.localScale.y) / 2) {
						b.Send("OnMouseDown");
					}
				}
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started == true)) {
				b.Send("Update");
			}
			foreach (MonoBehaviour b in Behaviours()) {
				b.RunDueInvokes();
			}
			Input.tapped = false;
			objects.RemoveAll(o => doomed.Contains(o));
			doomed.Clear();
			if (nextLevel >= 0) {
				int level = nextLevel;
				nextLevel = -1;
				Load(level);
			}
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}
