// Stand-in for the Unity engine's runtime services: Application, Time, Screen, Input,
// SystemInfo, PlayerPrefs (kept in a file that the next launch reads), Debug, GUI, Gizmos and
// RenderSettings. Device state is what the host sets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static int loadedLevel;
		/// <summary>This is the Android build.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel(string name)
		{
			EngineHost.LoadScene(name);
		}

		/// <summary>
		/// Nothing is opened here: the address is printed and recorded in EngineHost.OpenedUrls,
		/// where Unity hands it to the device.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("[device] open url " + url);
			EngineHost.OpenedUrls.Add(url);
		}

		/// <summary>
		/// This only saves PlayerPrefs and sets EngineHost.QuitRequested, rather than ending the
		/// application as Unity does on a device.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("[device] quit");
			PlayerPrefs.Save();
			EngineHost.QuitRequested = true;
		}
	}

	/// <summary>
	/// Unity's time and deltaTime are read-only and advanced by the engine. Here they are plain
	/// fields that the host writes.
	/// </summary>
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static float dpi = 320;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return EngineHost.KeysDown.Contains(key);
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "0123456789abcdef";
		public static string deviceName = "host";
		public static string deviceModel = "Host Device";
		public static string operatingSystem = "Android OS (host)";
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string path;

		internal static void Open(string file)
		{
			values.Clear();
			path = file;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Uri.UnescapeDataString(parts[1]);
				string text = Uri.UnescapeDataString(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(text);
				else if (parts[0] == "f") values[key] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
				else values[key] = text;
			}
		}

		public static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string text = pair.Value is float ? ((float)pair.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
				lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
			}
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			EngineHost.Errors.Add(message + string.Empty);
		}

		public static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e);
			EngineHost.Errors.Add(e.ToString());
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	/// <summary>There is no keyboard here: a text area returns the text it is given.</summary>
	public static class GUI
	{
		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			return text;
		}

		public static void FocusControl(string name)
		{
		}
	}

	/// <summary>Keeps values and draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
	}
}
