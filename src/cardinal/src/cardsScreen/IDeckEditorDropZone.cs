/*
 * Drop target in the deck editor that says whether it is the deck.
 */
namespace cardinal.src.cardsScreen
{
	public interface IDeckEditorDropZone
	{
		bool IsDeck{ get; }
	}
}
