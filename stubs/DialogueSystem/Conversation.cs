// Stand-in for the Dialogue System's Conversation.
using System.Collections.Generic;

namespace PixelCrushers.DialogueSystem {
	public class Conversation {
		public string Title;
		public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();
		public DialogueEntry GetDialogueEntry(string title) => dialogueEntries.Find(e => e.Title == title);
	}
}
