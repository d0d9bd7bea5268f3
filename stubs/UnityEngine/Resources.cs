// Stand-in for UnityEngine.Resources: loads from the output's Resources/ folder.
using System;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		/// A .prefab gives a blank GameObject of that name (prefabs are art and layout); a .txt, .csv or .json file a TextAsset.
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".prefab")) {
				GameObject prefab = new GameObject(Path.GetFileName(path));
				prefab.SetActive(false);
				return prefab;
			}
			foreach (string extension in new[] { ".txt", ".csv", ".json" }) {
				if (File.Exists(file + extension)) return new TextAsset(File.ReadAllText(file + extension)) { name = Path.GetFileName(path) };
			}
			return null;
		}
	}
}
