/*
 * Versioned filter that reports whether a given color is disabled.
 */
using hydra.enums;

namespace cardinal.src.deckEditor.composition.filters
{
	public interface IColorFilter : IVersionedModel
	{
		bool IsDisabled(Colors color);
	}
}
