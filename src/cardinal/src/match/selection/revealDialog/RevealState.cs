/*
 * Reveal dialog states: off, minimized or open, with Off as 0.
 */
namespace cardinal.src.match.selection.revealDialog
{
	public enum RevealState
	{
		Off,
		Minimized,
		Open
	}
}
