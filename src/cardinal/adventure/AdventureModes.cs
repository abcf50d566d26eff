/*
 * Adventure modes numbered 0 to 2; these are plain ordinals, not bits like DeckEditorModes.
 */
namespace cardinal.adventure{
	public enum AdventureModes
	{
		Quest = 0,
		Conquest = 1,
		Chaos = 2,
	}
}
