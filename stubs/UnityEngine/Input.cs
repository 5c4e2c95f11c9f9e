// Stand-in for the Unity engine: input, time, the application, player prefs, WWW and the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Fed by the host's commands.
	public static class Input
	{
		internal static bool held;
		internal static bool pressed;
		internal static bool released;
		internal static float horizontal;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return pressed; }
		public static bool GetMouseButtonUp(int button) { return released; }

		public static float GetAxis(string axisName)
		{
			return axisName == "Horizontal" ? horizontal : 0;
		}

		internal static void Release()
		{
			held = pressed = released = false;
			horizontal = 0;
			touches = new Touch[0];
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Scene.time; } }
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 768; } }
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		// Destroys every object, at the end of the frame when called during one, and ends the run.
		public static void Quit()
		{
			Scene.quitting = true;
			if (!Scene.inFrame)
			{
				Scene.End();
			}
		}

		// This build holds scene 0 alone.
		public static void LoadLevel(int index)
		{
			Scene.missingLevel = index;
			Quit();
		}
	}

	// Kept in a file, its path the GAME_PREFS setting or PlayerPrefs.txt in the build's folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		internal static void Load()
		{
			values.Clear();
			if (File.Exists(FilePath))
			{
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
					{
						values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				}
			}
		}

		public static int GetInt(string key)
		{
			string v;
			return values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			return values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	// Reads the file behind its file:/// URL at once; the text keeps a leading byte-order mark.
	public class WWW
	{
		public bool isDone;
		public string text;

		public WWW(string url)
		{
			string path = url.StartsWith("file:///") ? url.Substring("file:///".Length) : url;
			if (!Path.IsPathRooted(path))
			{
				path = "/" + path;
			}
			text = new UTF8Encoding(false).GetString(File.ReadAllBytes(path));
			isDone = true;
		}
	}
}
