// Stand-in for the Dialogue System's DialogueSystemController: loads the TextAsset "DialogueDatabase" and plays conversations, each entry 2 seconds.
using UnityEngine;

namespace PixelCrushers.DialogueSystem {
	public class DialogueSystemController : MonoBehaviour {
		internal Conversation conversation;
		Transform actor;
		int entryIndex;
		float lineTime;

		void Awake() {
			Lua.reset();
			DialogueManager.watchers.Clear();
			DialogueManager.controller = this;
			DialogueManager.databaseManager.MasterDatabase = DialogueDatabase.load(((TextAsset)Resources.Load("DialogueDatabase")).text);
		}

		void Update() {
			DialogueManager.check(LuaWatchFrequency.EveryUpdate);
			if (conversation != null) {
				lineTime += Time.deltaTime;
				if (lineTime >= 2) next();
			}
		}

		internal void startConversation(string title, Transform actor) {
			Conversation found = DialogueManager.DatabaseManager.MasterDatabase.GetConversation(title);
			if (found == null) {
				Debug.LogWarning("Dialogue System: no conversation titled '" + title + "'");
				return;
			}
			conversation = found;
			this.actor = actor;
			entryIndex = -1;
			actor.gameObject.SendMessage("OnConversationStart", actor);
			next();
		}

		void next() {
			lineTime = 0;
			if (++entryIndex >= conversation.dialogueEntries.Count) {
				conversation = null;
				actor.gameObject.SendMessage("OnConversationEnd", actor);
				return;
			}
			DialogueEntry entry = conversation.dialogueEntries[entryIndex];
			Actor speaker = DialogueManager.DatabaseManager.MasterDatabase.actors.Find(a => a.id == entry.ActorID);
			Debug.Log(speaker.Name + ": " + entry.DialogueText);
			Subtitle subtitle = new Subtitle();
			subtitle.formattedText.text = entry.DialogueText;
			subtitle.speakerInfo.IsPlayer = speaker.Name == actor.name;
			actor.gameObject.SendMessage("OnConversationLine", subtitle);
			if (!string.IsNullOrEmpty(entry.userScript)) Lua.environment.DoString(entry.userScript);
			DialogueManager.check(LuaWatchFrequency.EveryDialogueEntry);
		}
	}
}
