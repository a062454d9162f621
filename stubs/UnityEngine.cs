// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: the members that the scripts
// call, and the engine's own part of sending Awake, Start and Update and running coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = (object)a == null || a.destroyed;
			bool bGone = (object)b == null || b.destroyed;
			return (aGone && bGone) || (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
				foreach (MonoBehaviour component in gameObject.components)
					component.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (MonoBehaviour component in MonoBehaviour.scene)
				if (!component.destroyed && type.IsInstanceOfType(component))
					return component;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour.scene.Add(component);
			component.Send("Awake");
			return component;
		}
	}

	public class MonoBehaviour : Object
	{
		internal static readonly List<MonoBehaviour> scene = new List<MonoBehaviour>();

		bool started;

		public GameObject gameObject { get; internal set; }

		/// <summary>
		/// Runs the coroutine through to its end; what it yields is already done.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}

		/// <summary>
		/// Runs one frame: Start for each live component that has not had it, then Update for each.
		/// </summary>
		public static void RunFrame()
		{
			scene.RemoveAll(component => component.destroyed);
			foreach (MonoBehaviour component in scene.ToArray())
				if (component.isLive() && !component.started)
				{
					component.started = true;
					component.Send("Start");
				}
			foreach (MonoBehaviour component in scene.ToArray())
				if (component.isLive())
					component.Send("Update");
		}

		bool isLive()
		{
			return !destroyed && gameObject.activeSelf;
		}

		// Sends a message by name, private or public, to the most derived class that declares it.
		internal void Send(string message)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(this, null);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Kept in PlayerPrefs.json in the working folder and written on every Set, as a device keeps
	/// them across launches.
	/// </summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.json";

		static Dictionary<string, string> load()
		{
			if (!File.Exists(path))
				return new Dictionary<string, string>();
			return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
		}

		static void set(string key, string value)
		{
			Dictionary<string, string> prefs = load();
			prefs[key] = value;
			File.WriteAllText(path, JsonConvert.SerializeObject(prefs, Formatting.Indented));
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return load().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			set(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			set(key, value);
		}

		public static void Save()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public static class Time
	{
		public static float realtimeSinceStartup
		{
			get { return (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds; }
		}
	}

	public enum SystemLanguage
	{
		English
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = string.Empty;

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine("Application.LoadLevel " + name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL " + url);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// A TextAsset read from Resources/name.txt beside the build, or null when it is absent.
		/// </summary>
		public static Object Load(string name)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
			if (!File.Exists(file))
				return null;
			return new TextAsset { text = File.ReadAllText(file) };
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		// The width and height are read from the PNG's IHDR chunk.
		internal Texture2D(byte[] png)
		{
			width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
			height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, pixelsPerUnit = pixelsPerUnit };
		}
	}

	/// <summary>
	/// Downloads its URL at once, through the same WebClient stack that HTTPRequest uses.
	/// </summary>
	public class WWW : IDisposable
	{
		byte[] bytes;

		public string error { get; private set; }

		public WWW(string url)
		{
			try
			{
				using (WebClient client = new WebClient())
					bytes = client.DownloadData(url);
			}
			catch (WebException e)
			{
				error = e.Message;
			}
		}

		public Texture2D texture
		{
			get { return new Texture2D(bytes); }
		}

		public void Dispose()
		{
			bytes = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}
