// A plain stand-in for the Unity engine: only the members that src/, example/ and tests/ call.
// The live GameObjects form one list, the loaded scene; there is no rendering and no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject can be passed, and its children are not copied, whereas Unity accepts
		/// components too and clones the whole hierarchy.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject, copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.components.Clear();
			foreach (Component component in source.components) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Transform transform)
					transform.children = new List<Transform>();
				copy.components.Add(clone);
			}
			return copy as T;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Instantiate((GameObject)original);
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			return copy;
		}

		/// <summary>
		/// The object leaves the scene at once and stays usable, and a component passed in is left
		/// in place; Unity destroys at the end of the frame and does remove components.
		/// </summary>
		public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);

		/// <summary>
		/// Inactive objects are returned too, while Unity's FindObjectsOfType skips them.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			if (type == typeof(GameObject))
				return GameObject.scene.ToArray();
			return GameObject.scene.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public string tag;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		// A RectTransform takes the place of the plain Transform.
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			if (component is Transform)
				components.Remove(transform);
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(o => o.tag == tag);

		/// <summary>
		/// A message with no receiver is skipped silently, while Unity's SendMessage reports an
		/// error by default.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				script.Invoke(methodName, 0);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();

		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale;

		/// <summary>
		/// Setting a parent only appends to its child list and never leaves an old parent, unlike
		/// Unity.
		/// </summary>
		public Transform parent { set { value.children.Add(this); } }

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class RectTransform : Transform { }

	public class MonoBehaviour : Component {
		// Calls the method at once, whatever the delay.
		public void Invoke(string methodName, float time) {
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		// Runs the routine to its end; each step is one frame.
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext())
				Application.NextFrame();
		}
	}

	public enum RenderingPath { VertexLit, Forward }

	public class Camera : Component {
		public RenderingPath renderingPath;
		public float farClipPlane = 1000;
		public bool layerCullSpherical;
		public float[] layerCullDistances;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity = velocity + force;
	}

	public class MeshCollider : Component { public bool smoothSphereCollisions; }

	public class Animator : Component {
		public string lastTrigger { get; private set; }
		public void SetTrigger(string name) => lastTrigger = name;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = new Vector3(), one = new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Quaternion { public static readonly Quaternion identity; }

	public struct Color32 {
		// Only the alpha is kept; nothing is drawn.
		public byte a;
		public Color32(byte r, byte g, byte b, byte a) { this.a = a; }
	}

	public class Sprite : Object { }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen { public static int sleepTimeout; }

	public static class Time { public static float timeScale = 1; }

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public class AsyncOperation {
		internal int level;
		public float progress { get; private set; }
		public bool isDone { get; private set; }
		public bool allowSceneActivation = true;

		// Progress grows to 0.9 while activation is held; once it is allowed the level becomes active.
		internal void Step() {
			if (allowSceneActivation) {
				isDone = true;
				Application.loadedLevel = level;
			} else
				progress = Math.Min(progress + 0.25f, 0.9f);
		}
	}

	public static class Application {
		static AsyncOperation loading;

		public static int loadedLevel { get; internal set; }

		public static AsyncOperation LoadLevelAsync(int index) => loading = new AsyncOperation { level = index };

		internal static void NextFrame() => loading?.Step();
	}

	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		// The first read loads the file.
		static Dictionary<string, int> Values => values ??= !File.Exists(FileName) ? new Dictionary<string, int>()
			: File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));

		public static int GetInt(string key) => Values.GetValueOrDefault(key);

		public static void SetInt(string key, int value) => Values[key] = value;

		public static void Save() => File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
	}
}
