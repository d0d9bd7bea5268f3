// Stand-in for the Dialogue System's Lua, run by MoonSharp.
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem {
	public static class Lua {
		internal static Script environment;

		/// A new Lua state with an empty Actor table. MoonSharp takes this engine stand-in's UnityEngine types for the engine and logs that it cannot load scripts from its assets; that message is kept out of the game's log.
		internal static void reset() {
			System.IO.TextWriter log = System.Console.Out;
			System.Console.SetOut(System.IO.TextWriter.Null);
			environment = new Script();
			System.Console.SetOut(log);
			environment.Globals["Actor"] = new Table(environment);
		}

		/// A Lua value as the game reads it.
		public class Result {
			DynValue value;
			internal Result(DynValue value) { this.value = value ?? DynValue.Nil; }

			public bool HasReturnValue => !value.IsNil();
			public string AsString => value.IsNil() ? "" : value.CastToString() ?? value.ToPrintString();
			public bool AsBool => value.Type == DataType.Boolean ? value.Boolean : value.Type == DataType.String ? value.String.ToLower() == "true" : value.Type == DataType.Number && value.Number != 0;
		}

		internal static DynValue evaluate(string expression) {
			try {
				return environment.DoString("return " + expression);
			} catch (InterpreterException) {
				return DynValue.Nil;
			}
		}
	}
}
