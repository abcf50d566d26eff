/*
 * Internal store tile: its products, its category, a version number, and whether a tutorial
 * disables it.
 */
using System.Collections.Generic;

namespace cardinal.src.store.ui
{
	internal interface IStoreTileButton {
		IEnumerable<HydraProductData> Products { get; }

		bool DisabledByTutorial { get; }

		StoreCategory Category { get; }

		ulong Version { get; }
	}
}
