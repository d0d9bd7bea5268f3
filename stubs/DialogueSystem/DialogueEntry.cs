// Stand-in for the Dialogue System's DialogueEntry.
namespace PixelCrushers.DialogueSystem {
	public class DialogueEntry {
		public string Title;
		public string DialogueText;
		public int ActorID;
		public int ConversantID;
		public string userScript;
	}
}
