// Stand-in for the Unity engine (4.x API): only the members the game and its start program call,
// and Engine, the engine's own loop kept small: levels built in code, their loading and a clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		// As Unity does, calls the method of that name, public or private, on every component.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(routine);
		}
	}

	public class WaitForSeconds
	{
		public int milliseconds;

		public WaitForSeconds(float seconds)
		{
			milliseconds = (int)Math.Round(seconds * 1000);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Component
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Vector2 relativeVelocity;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public AudioClip played;

		public void Play()
		{
			played = clip;
		}
	}

	public class Animator : Component
	{
		public float speed = 1;
		public SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}
	}

	public class Camera : Component
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		// Unity finds the camera tagged MainCamera; here, the one named as Unity names it.
		public static Camera main { get { return GameObject.Find("Main Camera").GetComponent<Camera>(); } }

		// An orthographic camera: the view's height is twice orthographicSize world units.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixels = Screen.height * rect.height / (2 * orthographicSize);
			return new Vector3(Screen.width * (rect.x + rect.width / 2) + (position.x - transform.position.x) * pixels,
				Screen.height * (rect.y + rect.height / 2) + (position.y - transform.position.y) * pixels, position.z - transform.position.z);
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z);

	public record struct Rect(float x, float y, float width, float height);

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class LayerMask
	{
		// Unity's built-in layers, then the project's own from 8.
		static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Wall", "RightDirection" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(layers, layerName);
		}
	}

	// Kept in a file as key=value lines, so the values last from one start of the game to the next.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key)
		{
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Read();
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static string openedURL;
		internal static string pendingLevel;

		// As in Unity, the level changes at the end of the frame.
		public static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	// The engine's part of the loop, for the host: the levels it fills in code, and a clock of fixed frames.
	public static class Engine
	{
		const int step = 20;
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static int time;
		public static List<GameObject> objects = new List<GameObject>();
		static Dictionary<IEnumerator, int> routines = new Dictionary<IEnumerator, int>();

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext()) routines[routine] = time + ((WaitForSeconds)routine.Current).milliseconds;
		}

		static void Send(string message)
		{
			foreach (GameObject g in objects.ToArray()) if (g.activeSelf) g.SendMessage(message);
		}

		public static void Frame()
		{
			Send("FixedUpdate");
			Send("Update");
			Send("LateUpdate");
			time += step;
			foreach (IEnumerator routine in routines.Where(r => r.Value <= time).Select(r => r.Key).ToArray()) {
				routines.Remove(routine);
				Resume(routine);
			}
			if (Application.pendingLevel == null) return;
			// The old level's objects go with their coroutines; the new level's wake up.
			Send("OnDisable");
			objects.Clear();
			routines.Clear();
			Application.loadedLevelName = Application.pendingLevel;
			Application.pendingLevel = null;
			levels[Application.loadedLevelName]();
			Send("Awake");
			Send("OnEnable");
			Send("Start");
		}

		public static void Play(float seconds)
		{
			for (int end = time + new WaitForSeconds(seconds).milliseconds; time < end; ) Frame();
		}
	}
}
