// Stand-in for the Dialogue System's FormattedText.
namespace PixelCrushers.DialogueSystem {
	public class FormattedText {
		public string text;
	}
}
