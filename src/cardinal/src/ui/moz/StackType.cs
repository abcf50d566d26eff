/*
 * Serializable stack kinds, with Null as the default value (0).
 */
using System;

namespace cardinal.src.ui.moz
{
	[Serializable]
	public enum StackType
	{
		Null,
		CardStack,
		TileInDeck
	}
}
