// Stand-in for the Unity engine: scenes, quitting, addresses and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Clears the scene at the end of the frame and builds the one the host registered.</summary>
		public static void LoadLevel(int index) => Engine.LoadLevel(index);

		public static void Quit()
		{
			Engine.Out.WriteLine("quit");
			Engine.quit = true;
		}

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) => Engine.Out.WriteLine("open " + url);
	}

	public class WWW
	{
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	/// <summary>
	/// Saved in the file that PLAYERPREFS_FILE names (playerprefs.json in the working folder without it),
	/// read back on first use.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string loadedFrom;

		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

		// Each value is kept with its type's letter first: "i" for an int, "s" for a string.
		static Dictionary<string, string> All
		{
			get
			{
				if (prefs == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					prefs = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => All.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => All.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
		public static void SetInt(string key, int value) => All[key] = "i" + value;
		public static void SetString(string key, string value) => All[key] = "s" + value;
		public static bool HasKey(string key) => All.ContainsKey(key);
		public static void DeleteKey(string key) => All.Remove(key);
		public static void DeleteAll() => All.Clear();
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(All));
	}
}
