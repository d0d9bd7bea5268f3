// Stand-in for the Dialogue System's Actor.
namespace PixelCrushers.DialogueSystem {
	public class Actor {
		public int id;
		public string Name;
	}
}
