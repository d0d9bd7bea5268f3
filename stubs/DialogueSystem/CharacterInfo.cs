// Stand-in for the Dialogue System's CharacterInfo.
namespace PixelCrushers.DialogueSystem {
	public class CharacterInfo {
		public bool IsPlayer;
	}
}
