// Stand-in for the Dialogue System's DatabaseManager.
namespace PixelCrushers.DialogueSystem {
	public class DatabaseManager {
		public DialogueDatabase MasterDatabase;
	}
}
