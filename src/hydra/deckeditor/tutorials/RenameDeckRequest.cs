namespace hydra.deckeditor.tutorials {

	/// <summary>
	/// Asks the tutorial whether the deck's info dialog, where the deck is renamed, may open.
	/// </summary>
	public class RenameDeckRequest : DeckEditorRequest {
	}
}
