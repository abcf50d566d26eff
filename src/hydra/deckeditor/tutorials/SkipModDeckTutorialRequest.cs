namespace hydra.deckeditor.tutorials {

	/// <summary>
	/// Asks to skip the deck modification tutorial from its click shield; carries no data.
	/// </summary>
	public class SkipModDeckTutorialRequest : DeckEditorRequest {
	}
}
