// Stands in for the Unity engine's static services: time, screen, input, saved preferences, sound volume,
// the immediate-mode GUI, scene loading and the Resources folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Time
	{
		public static float time, deltaTime = 0.02f, timeScale = 1;
	}

	public class Screen
	{
		public static int width = 640, height = 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	// The start sets what the player holds, presses, tilts and touches.
	public class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> keysDown = new HashSet<string>();
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
	}

	// Kept in a small file, one key=value a line, so that values last from one run to the next.
	public class PlayerPrefs
	{
		const string file = "playerprefs.txt";

		static string[] Lines() { return File.Exists(file) ? File.ReadAllLines(file) : new string[0]; }

		public static int GetInt(string key, int defaultValue)
		{
			foreach (string line in Lines())
				if (line.StartsWith(key + "=")) return int.Parse(line.Substring(key.Length + 1));
			return defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			List<string> lines = new List<string>(Lines());
			lines.RemoveAll(line => line.StartsWith(key + "="));
			lines.Add(key + "=" + value);
			File.WriteAllLines(file, lines);
		}
	}

	public class AudioListener
	{
		public static float volume = 1;
	}

	// Keeps what OnGUI drew in the frame, in screen pixels from the top left clipped to its groups, so that the
	// start can print it; a button is pressed when the start's click lands on it.
	public class GUI
	{
		public static List<(Rect rect, Texture image, string text)> drawn = new List<(Rect, Texture, string)>();
		public static Vector2? click;
		static Stack<(Rect area, Rect clip)> groups = new Stack<(Rect, Rect)>();

		static (Rect area, Rect clip) Top()
		{
			Rect screen = new Rect(0, 0, Screen.width, Screen.height);
			return groups.Count > 0 ? groups.Peek() : (screen, screen);
		}

		// From the current group's corner to the screen's.
		static Rect Offset(Rect position)
		{
			Rect area = Top().area;
			return new Rect(area.x + position.x, area.y + position.y, position.width, position.height);
		}

		// Cut to what the current group shows.
		static Rect Clip(Rect r)
		{
			Rect c = Top().clip;
			float x = Math.Max(r.x, c.x), y = Math.Max(r.y, c.y);
			return new Rect(x, y, Math.Max(0, Math.Min(r.x + r.width, c.x + c.width) - x), Math.Max(0, Math.Min(r.y + r.height, c.y + c.height) - y));
		}

		public static void BeginGroup(Rect position)
		{
			Rect area = Offset(position);
			groups.Push((area, Clip(area)));
		}

		public static void EndGroup() { groups.Pop(); }

		public static void DrawTexture(Rect position, Texture image) { drawn.Add((Clip(Offset(position)), image, null)); }

		public static bool Button(Rect position, string text)
		{
			Rect r = Clip(Offset(position));
			drawn.Add((r, null, text));
			return click != null && r.Contains(click.Value);
		}
	}

	public class Application
	{
		internal static string loading;

		// The scene is swapped at the end of the frame.
		public static void LoadLevel(string name) { loading = name; }
	}

	public class Resources
	{
		// The prefabs the start registered, by name, as the engine's asset database holds them.
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static void Register(GameObject prefab)
		{
			Engine.MakeAsset(prefab);
			prefabs[prefab.name] = prefab;
		}

		// Reads Resources/<path>.txt beside the program, one object a line: a prefab's name, its position and its
		// Euler angles. Returns a prefab holding clones of those, or null when there is no such file.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			GameObject asset = new GameObject(path, true);
			foreach (string line in File.ReadAllLines(file))
			{
				string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length < 7) continue;
				float[] f = new float[6];
				for (int i = 0; i < 6; i++) f[i] = float.Parse(w[i + 1], CultureInfo.InvariantCulture);
				Transform part = Engine.Clone(prefabs[w[0]], true).transform;
				part.position = new Vector3(f[0], f[1], f[2]);
				part.rotation = Quaternion.Euler(f[3], f[4], f[5]);
				part.parent = asset.transform;
			}
			return asset;
		}
	}
}
