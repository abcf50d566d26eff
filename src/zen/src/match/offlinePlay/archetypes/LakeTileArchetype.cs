/*
 * Archetype for lake tiles holding colors, platform image and pavilion orientation; the image-less
 * overload passes null, giving no platform.
 */
using offlinePlay.offlineEntities;
using zen.enums;
using zen.attributes;

namespace zen.src.match.offlinePlay.archetypes
{
	public class LakeTileArchetype : OfflineArchetype
	{
		public LakeTileArchetype(params Colors[] colors) : this(null, colors){
		}
		public LakeTileArchetype(string platformImage, params Colors[] colors)
		{
 			// goldPavilion stores no image and no platform, with orientation 4; other tiles get
 			// orientation -1 and a platform unless the image is null or "boat".
 			if (platformImage == "goldPavilion") {
				Has (ZenAttributes.CardType, CardTypes.LakeTile);
				Has (ZenAttributes.PlatformImage, null);
				Has (ZenAttributes.HasPlatform, false);
				Has (ZenAttributes.ColorList, colors);
				Has (ZenAttributes.PavilionPlayerOrientation, 4);
			} else {
				Has (ZenAttributes.CardType, CardTypes.LakeTile);
				Has (ZenAttributes.PlatformImage, platformImage);
				Has (ZenAttributes.HasPlatform, platformImage != null && platformImage != "boat");
				Has (ZenAttributes.ColorList, colors);
				Has (ZenAttributes.PavilionPlayerOrientation, -1);
			}
		}
	}
}
