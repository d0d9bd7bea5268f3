// Stand-in for the Dialogue System's LuaWatchItem: calls its handler when its expression's value changes.
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem {
	public delegate void LuaChangedDelegate(LuaWatchItem luaWatchItem, Lua.Result newValue);

	public class LuaWatchItem {
		public string luaExpression;
		public LuaWatchFrequency frequency;
		LuaChangedDelegate handler;
		string currentValue;

		public LuaWatchItem(string luaExpression, LuaWatchFrequency frequency, LuaChangedDelegate handler) {
			this.luaExpression = luaExpression;
			this.frequency = frequency;
			this.handler = handler;
			currentValue = Lua.evaluate(luaExpression).ToDebugPrintString();
		}

		public void Check() {
			DynValue value = Lua.evaluate(luaExpression);
			if (value.ToDebugPrintString() == currentValue) return;
			currentValue = value.ToDebugPrintString();
			handler(this, new Lua.Result(value));
		}
	}
}
