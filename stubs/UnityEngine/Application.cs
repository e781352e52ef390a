// Stand-in for Unity's engine: Application, Time, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		// the folder named by GRAVITATION_DATA_PATH, or a folder in the user's local application data
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GRAVITATION_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Gravitation");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static bool isWebPlayer
		{
			get { return false; }
		}

		public static int targetFrameRate { get; set; }

		// as Unity does on quitting, the preferences are written out
		public static void Quit()
		{
			PlayerPrefs.Save();
			Host.ReportQuit();
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return 1f / 60f; }
		}

		public static float fixedTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.ReportLog(message?.ToString());
		}

		public static void LogError(object message)
		{
			Host.ReportLog("error: " + message);
		}

		public static void Break()
		{
		}
	}

	// kept in PlayerPrefs.txt in the persistent data path, read back by the next run
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 3)
							{
								string value = Unescape(parts[2]);
								prefs[Unescape(parts[0])] = parts[1] == "int" ? int.Parse(value) : (object)value;
							}
						}
					}
				}
				return prefs;
			}
		}

		internal static void Forget()
		{
			prefs = null;
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static string GetString(string key, string defaultValue) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Prefs)
			{
				text.Append(Escape(pair.Key)).Append('\t').Append(pair.Value is int ? "int" : "string").Append('\t').Append(Escape(pair.Value.ToString())).Append('\n');
			}
			File.WriteAllText(FilePath, text.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		}

		static string Unescape(string s)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					result.Append(c == 't' ? '\t' : (c == 'n' ? '\n' : c));
				}
				else
				{
					result.Append(s[i]);
				}
			}
			return result.ToString();
		}
	}
}
