// Stand-in for the Unity engine's input, time, application, log and PlayerPrefs services. The
// host feeds the input; PlayerPrefs are kept in PlayerPrefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Ended, Canceled }

	public enum RuntimePlatform { Android, OSXEditor }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>A key release or a touch phase lasts one frame.</summary>
	public static class Input
	{
		internal static KeyCode? keyUp;
		internal static Touch[] current = new Touch[0];

		public static bool GetKeyUp(KeyCode key)
		{
			return keyUp == key;
		}

		public static int touchCount
		{
			get { return current.Length; }
		}

		public static Touch[] touches
		{
			get { return current; }
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime
		{
			get { return timeScale / 60f; }
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		/// <summary>Ends the host after the current frame.</summary>
		public static void Quit()
		{
			Console.WriteLine("[Application] quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] open " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>Written to the file on every change, so values last from one run to the next.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue)
		{
			return HasKey(key) ? int.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return HasKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			Save();
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, values.Select(v => v.Key + "=" + v.Value));
		}
	}
}
