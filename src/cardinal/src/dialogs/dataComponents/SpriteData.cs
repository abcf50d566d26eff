/*
 * Data component that carries a single sprite in a data composition.
 */
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.dialogs.dataComponents
{
	public class SpriteData : DataComponent
	{
		public readonly Sprite Sprite;

		public SpriteData(Sprite sprite)
		{
			Sprite = sprite;
		}
	}
}
