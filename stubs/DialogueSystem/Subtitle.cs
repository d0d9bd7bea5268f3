// Stand-in for the Dialogue System's Subtitle: the line shown and who says it.
namespace PixelCrushers.DialogueSystem {
	public class Subtitle {
		public FormattedText formattedText = new FormattedText();
		public CharacterInfo speakerInfo = new CharacterInfo();
	}
}
