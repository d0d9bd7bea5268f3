// Stand-in for NGUI's Localization: reads the TextAsset "Localization", a CSV with the header KEY,<language>,... and one line a key.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localization {
	static string[] languages;
	static Dictionary<string, string[]> texts;
	static string current;

	public static string[] knownLanguages {
		get {
			if (languages == null) load();
			return languages;
		}
	}

	public static string language {
		get => current ?? knownLanguages[0];
		set => current = value;
	}

	/// The key itself when it has no text in the language.
	public static string Get(string key) {
		int column = Array.IndexOf(knownLanguages, language);
		return texts.TryGetValue(key, out string[] line) && column >= 0 && column + 1 < line.Length ? line[column + 1] : key;
	}

	static void load() {
		string[] lines = ((TextAsset)Resources.Load("Localization")).text.Replace("\r", "").Split('\n', StringSplitOptions.RemoveEmptyEntries);
		languages = lines[0].Split(',')[1..];
		texts = new Dictionary<string, string[]>();
		foreach (string line in lines[1..]) texts[line.Split(',')[0]] = line.Split(',');
	}

	internal static void reset() {
		languages = null;
		current = null;
	}
}
