// Stand-in for UnityEngine.PlayerPrefs: kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine {
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
		public static void SetFloat(string key, float value) => values[key] = value;
		/// <summary>
		/// Only logs the line; Unity's Save writes the prefs to disk.
		/// </summary>
		public static void Save() => Debug.Log("PlayerPrefs saved");
	}
}
