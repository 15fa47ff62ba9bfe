// Stand-in for Unity's static services the scripts call: Time, Debug, Random, PlayerPrefs (kept in a
// file the host names), Resources (text files beside the program), Application, Screen, Input and the
// on-screen keyboard. Members marked "host" are not Unity API: the start program drives them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal const float m_fFrameTime = 1f / 30f;

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("[Error] " + message);
	}

	public static class Random
	{
		// Seeded from the environment's RANDOM_SEED when set, else from the clock, as each launch is.
		static System.Random m_random = new System.Random(int.TryParse(Environment.GetEnvironmentVariable("RANDOM_SEED"), out int n) ? n : Environment.TickCount);

		public static int Range(int min, int max) => max <= min ? min : m_random.Next(min, max);
		public static float Range(float min, float max) => min + (float)m_random.NextDouble() * (max - min);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> m_values = new Dictionary<string, string>();
		static string m_strFile;

		// The prefs file, beside which other stand-ins keep what a server would keep.
		internal static string FilePath => m_strFile;

		// host: the file that keeps the prefs between launches.
		public static void UseFile(string path)
		{
			m_strFile = path;
			m_values.Clear();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('\t')))
				{
					int n = line.IndexOf('\t');
					m_values[line.Substring(0, n)] = line.Substring(n + 1).Replace("\\n", "\n");
				}
			}
		}

		public static void Save()
		{
			if (m_strFile != null)
			{
				File.WriteAllLines(m_strFile, m_values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
			}
		}

		public static void DeleteAll() => m_values.Clear();

		public static void SetInt(string key, int value) => m_values[key] = value.ToString();
		public static int GetInt(string key, int defaultValue = 0) => m_values.TryGetValue(key, out string v) && int.TryParse(v, out int n) ? n : defaultValue;
		public static void SetString(string key, string value) => m_values[key] = value;
		public static string GetString(string key, string defaultValue = "") => m_values.TryGetValue(key, out string v) ? v : defaultValue;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
			{
				return null;
			}
			return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		// host: set by Quit; the start program then ends the frame loop.
		public static bool isQuitting { get; private set; }

		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void Quit()
		{
			Console.WriteLine("[App] Quit");
			isQuitting = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[OpenURL] " + url);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 1136;
		public static int sleepTimeout { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public enum SystemLanguage
	{
		Chinese = 6
	}

	public static class Input
	{
		static bool m_bMouseUp;
		static readonly HashSet<KeyCode> m_keysDown = new HashSet<KeyCode>();

		public static bool GetMouseButtonUp(int button) => button == 0 && m_bMouseUp;
		public static bool GetKeyDown(KeyCode key) => m_keysDown.Contains(key);

		// host: true in the next frame only.
		public static void MouseUp() => m_bMouseUp = true;
		public static void KeyDown(KeyCode key) => m_keysDown.Add(key);

		internal static void EndFrame()
		{
			m_bMouseUp = false;
			m_keysDown.Clear();
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default
	}

	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard m_open;

		public string text { get; set; }
		public bool done { get; private set; }

		public static bool visible => m_open != null;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			Console.WriteLine("[Keyboard] open " + textPlaceholder);
			m_open = new TouchScreenKeyboard { text = text };
			return m_open;
		}

		// host: the player types the text and closes the keyboard.
		public static bool Finish(string text)
		{
			if (m_open == null)
			{
				return false;
			}
			m_open.text = text;
			m_open.done = true;
			m_open = null;
			return true;
		}
	}
}
