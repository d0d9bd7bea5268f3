// Stand-in for the Dialogue System's DialogueDatabase, read from JSON: actors with their starting Lua fields, and conversations.
using System.Collections.Generic;
using System.Text.Json;

namespace PixelCrushers.DialogueSystem {
	public class DialogueDatabase {
		public List<Actor> actors = new List<Actor>();
		public List<Conversation> conversations = new List<Conversation>();

		public Actor GetActor(string name) => actors.Find(a => a.Name == name);
		public Conversation GetConversation(string title) => conversations.Find(c => c.Title == title);

		/// Also sets the actors' starting fields in Lua.
		public static DialogueDatabase load(string json) {
			DialogueDatabase database = new DialogueDatabase();
			JsonElement root = JsonDocument.Parse(json).RootElement;
			foreach (JsonElement a in root.GetProperty("actors").EnumerateArray()) {
				Actor actor = new Actor { id = database.actors.Count + 1, Name = a.GetProperty("name").GetString() };
				database.actors.Add(actor);
				foreach (JsonProperty field in a.GetProperty("fields").EnumerateObject()) {
					JsonElement v = field.Value;
					DialogueLua.SetActorField(actor.Name, field.Name, v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Number ? v.GetDouble() : v.GetBoolean());
				}
			}
			foreach (JsonElement c in root.GetProperty("conversations").EnumerateArray()) {
				Conversation conversation = new Conversation { Title = c.GetProperty("title").GetString() };
				database.conversations.Add(conversation);
				foreach (JsonElement e in c.GetProperty("entries").EnumerateArray()) {
					int id = database.GetActor(e.GetProperty("actor").GetString()).id;
					conversation.dialogueEntries.Add(new DialogueEntry {
						Title = e.GetProperty("title").GetString(),
						DialogueText = e.GetProperty("text").GetString(),
						ActorID = id,
						ConversantID = id,
						userScript = e.TryGetProperty("script", out JsonElement script) ? script.GetString() : null
					});
				}
			}
			return database;
		}
	}
}
