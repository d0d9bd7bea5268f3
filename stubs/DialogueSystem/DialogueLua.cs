// Stand-in for the Dialogue System's DialogueLua: the actors' fields, Actor[name].field in Lua.
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem {
	public static class DialogueLua {
		public static void SetActorField(string actor, string field, object value) {
			Table actors = Lua.environment.Globals.Get("Actor").Table;
			if (actors.Get(actor).IsNil()) actors.Set(actor, DynValue.NewTable(Lua.environment));
			actors.Get(actor).Table.Set(field, DynValue.FromObject(Lua.environment, value));
		}

		public static Lua.Result GetActorField(string actor, string field) {
			DynValue table = Lua.environment.Globals.Get("Actor").Table.Get(actor);
			return new Lua.Result(table.IsNil() ? DynValue.Nil : table.Table.Get(field));
		}
	}
}
