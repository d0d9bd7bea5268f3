// Stand-in for the Dialogue System's DialogueManager: the static front of the scene's DialogueSystemController.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem {
	public static class DialogueManager {
		internal static DialogueSystemController controller;
		internal static List<LuaWatchItem> watchers = new List<LuaWatchItem>();
		internal static DatabaseManager databaseManager = new DatabaseManager();

		public static DatabaseManager DatabaseManager => databaseManager;
		public static bool IsConversationActive => controller && controller.conversation != null;

		public static void StartConversation(string title, Transform actor) => controller.startConversation(title, actor);

		public static void AddLuaObserver(string luaExpression, LuaWatchFrequency frequency, LuaChangedDelegate luaChangedHandler) {
			watchers.Add(new LuaWatchItem(luaExpression, frequency, luaChangedHandler));
		}

		internal static void check(LuaWatchFrequency frequency) {
			foreach (LuaWatchItem item in watchers.ToArray()) {
				if (item.frequency == frequency) item.Check();
			}
		}
	}
}
