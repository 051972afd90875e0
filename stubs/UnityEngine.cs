// Stand-in for the Unity engine (not rebuilt here): objects, components, the frame loop that Unity
// runs, PlayerPrefs, and the screen, which is the console: a changed text, colour, scale or active
// state prints one line with the object's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T FindObjectOfType<T>() where T : class
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// This removes a GameObject at once and prints a line, whereas Unity destroys it silently
		/// at the end of the frame and also accepts components, which this cast refuses.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Its children go with it: they are no longer active in the hierarchy.
			GameObject.all.Remove((GameObject)obj);
			Debug.Log(obj.name + " destroyed");
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var clone = Copy((GameObject)(Object)original, map);
			foreach (var pair in map.Where(p => p.Key is Component))
			{
				for (var type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var value = field.GetValue(pair.Key);
						field.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
					}
				}
			}
			clone.SetActive(true);
			foreach (var c in map.Values.OfType<Component>())
			{
				Engine.Call(c, "Awake");
			}
			return (T)(Object)clone;
		}

		private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			// The clone keeps the original name, whereas Unity adds (Clone) to it.
			var clone = new GameObject(original.name) { active = original.active };
			map[original] = clone;
			map[original.transform] = clone.transform;
			foreach (var c in original.components.Skip(1))
			{
				map[c] = clone.Attach((Component)Activator.CreateInstance(c.GetType()));
			}
			foreach (var child in GameObject.all.Where(g => g.transform.parent == original.transform).ToList())
			{
				Copy(child, map);
			}
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			Attach(new Transform());
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && all.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			Engine.Change(ref active, value, name, "active ");
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = Attach(new T());
			if (!Engine.building)
			{
				Engine.Call(c, "Awake");
			}
			return (T)c;
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string method, object arg)
		{
			// A message with no receiver is silent here, whereas Unity by default logs an error.
			foreach (var c in components.ToList())
			{
				Engine.Call(c, method, arg);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		private Vector3 scale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			// worldPositionStays is ignored here, whereas Unity, given true, changes the local
			// transform to keep the world position.
			this.parent = parent;
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { Engine.Change(ref scale, value, gameObject.name, "scale "); }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public record struct Vector3(float x, float y, float z)
	{
		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() => FormattableString.Invariant($"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})");
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		/// <summary>
		/// The language is taken from LANG here, whereas Unity asks the operating system.
		/// </summary>
		public static SystemLanguage systemLanguage => (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
		public static int targetFrameRate;
		/// <summary>
		/// This is always 0 here, whereas Unity gives the index of the loaded level.
		/// </summary>
		public static int loadedLevel => 0;
		public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "save").FullName;

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			Debug.Log("Quit");
			Engine.quit = true;
		}

		public static void LoadLevel(int level)
		{
			// The level is ignored and the scene is rebuilt at once, whereas Unity loads the given
			// level.
			Engine.Load(Engine.scene);
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 1/60 s here, whereas Unity gives the real duration of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store store;
		private static string path => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		private static Store Data => store ??= File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => Data.ints[key] = value;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Data.strings.GetValueOrDefault(key, defaultValue);
		public static void SetString(string key, string value) => Data.strings[key] = value;
		public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);

		public static void DeleteAll()
		{
			Data.ints.Clear();
			Data.strings.Clear();
		}

		public static void Save()
		{
			File.WriteAllText(path, JsonSerializer.Serialize(Data));
		}
	}

	// The loop that Unity runs, for the example and the tests.
	public static class Engine
	{
		internal static Action scene;
		internal static bool building;
		public static bool quit;
		private static List<(MonoBehaviour owner, IEnumerator routine, float wait)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		// Builds the scene (and builds it again at LoadLevel), then wakes every component.
		public static void Load(Action build)
		{
			scene = build;
			GameObject.all.Clear();
			routines.Clear();
			building = true;
			build();
			building = false;
			foreach (var c in GameObject.all.SelectMany(g => g.components).ToList())
			{
				Call(c, "Awake");
			}
		}

		public static void Run(float seconds)
		{
			for (var frame = 0; frame < seconds / Time.deltaTime && !quit; frame++)
			{
				var live = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
				foreach (var c in live.Where(c => !c.started))
				{
					if (c.gameObject.activeInHierarchy)
					{
						c.started = true;
						Call(c, "Start");
					}
				}
				foreach (var c in live)
				{
					if (c.started && c.gameObject.activeInHierarchy)
					{
						Call(c, "Update");
					}
				}
				var waiting = routines.ToList();
				routines.Clear();
				foreach (var (owner, routine, wait) in waiting)
				{
					if (wait > 0)
					{
						routines.Add((owner, routine, wait - Time.deltaTime));
					}
					else if (owner.gameObject.activeInHierarchy)
					{
						Step(owner, routine);
					}
				}
			}
		}

		public static void Broadcast(string method, object arg)
		{
			foreach (var c in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
			{
				Call(c, method, arg);
			}
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				routines.Add((owner, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
			}
		}

		internal static void Call(Component c, string method, params object[] args)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : args);
		}

		// The screen: a changed value prints one line with the object's name.
		internal static void Change<T>(ref T field, T value, string name, string what)
		{
			if (!building && !Equals(field, value))
			{
				Debug.Log("[" + name + "] " + what + value);
			}
			field = value;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		private string value = "";

		public string text
		{
			get { return value; }
			set { Engine.Change(ref this.value, value, gameObject.name, ""); }
		}
	}

	public class InputField : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		private Color value;

		public Color color
		{
			get { return value; }
			set { Engine.Change(ref this.value, value, gameObject.name, "color "); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
}
