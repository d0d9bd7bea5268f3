// Stand-in for the Dialogue System's LuaWatchFrequency.
namespace PixelCrushers.DialogueSystem {
	public enum LuaWatchFrequency { EveryUpdate, EveryDialogueEntry }
}
