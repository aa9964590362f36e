// Stand-in for the Unity engine's value types and static services, not the engine itself: only what
// the game's scripts call, plus the setters that the host in example/ needs to give a frame its input
// and screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 down = new Vector3(0, -1, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color black = new Color(0, 0, 0, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		/// <summary>
		/// 1 for zero and above, as the engine's Sign gives.
		/// </summary>
		public static float Sign(float f)
		{
			return f >= 0 ? 1 : -1;
		}
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Set by the host from its -screen-width and -screen-height.
	/// </summary>
	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// What the device reports for the current frame; the host sets it before a frame.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static KeyCode keyDown;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseButtonDown;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}

		public static void Clear()
		{
			touches = new Touch[0];
			mouseButtonDown = false;
			keyDown = KeyCode.None;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Raised by Quit, after OnApplicationQuit has gone to every behaviour; the host ends its run.
		/// </summary>
		public static event Action quitting;

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("application quits");
			foreach (MonoBehaviour b in Engine.Behaviours().ToArray()) {
				Engine.Call(b, "OnApplicationQuit");
			}
			quitting?.Invoke();
		}
	}

	public class WWW
	{
		/// <summary>
		/// Form URL encoding: all but letters, digits and -_.~ is escaped, and a space becomes +.
		/// </summary>
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}

	/// <summary>
	/// Kept as key, tab, value lines in a plain text file at the path in PLAYERPREFS_FILE (default
	/// playerprefs.txt in the working folder), read and written on each call, so values last from
	/// one start to the next.
	/// </summary>
	public static class PlayerPrefs
	{
		private static string FilePath {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		private static Dictionary<string, string> Load()
		{
			if (!File.Exists(FilePath)) {
				return new Dictionary<string, string>();
			}
			return File.ReadAllLines(FilePath).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		private static void Store(string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			if (value == null) {
				prefs.Remove(key);
			} else {
				prefs[key] = value;
			}
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static string GetString(string key)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetString(string key, string value)
		{
			Store(key, value);
		}

		public static void SetInt(string key, int value)
		{
			Store(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void DeleteKey(string key)
		{
			Store(key, null);
		}
	}
}
