/*
 * An event type derived from BubbleEvent that carries no data beyond its type.
 */
namespace cardinal.src.dialogs
{
	public class CloseDialogRequest : BubbleEvent
	{
	}
}
