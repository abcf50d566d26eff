/*
 * Loads a sprite from Resources into the Image each time the model changes. Packs use
 * pack-<set>-<count>, so set 2 with 5 items gives pack-2-5. Tickets use tickets-<count>. Campaigns
 * use Stories/, then the story folder only when exactly one story is named, then the unlocalized
 * name. A sprite that can't be found leaves the image unchanged.
 */
using cardinal.src.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.store.ui
{
	[RequireComponent(typeof (Image))]
	internal class StoreItemImageRenderer : Subscriber<HydraProductData>
	{
		protected override void modelChanged()
		{
			string name;
			if (model.StoreCategory != cardinal.store.StoreCategory.None)
			{
				name = (model.StoreCategory == cardinal.store.StoreCategory.Packs ? "pack-" + model.Composition.GetOne<HydraCardSetData>().CardSet.Value : "tickets") + "-" + model.ItemCount;
			}
			else if (model.ProductType == hydra.enums.ProductTypes.Campaigns)
			{
				name = "Stories/";
				if (model.StoryNames.Length == 1)
				{
					name += model.StoryNames[0] + "/";
				}
				name += model.Composition.GetOne<solnerex.core.data.NameData>().UnlocalizedName;
			}
			else
			{
				Debug.LogError("Can't determine product image!");
				name = "pack-1-1";
			}

			var sprite = Resources.Load<Sprite>(name);
			if (sprite != null)
			{
				GetComponent<Image>().sprite = sprite;
			}
			else
			{
				Debug.LogError("Could not find image " + name + " for store item!");
			}
		}
	}
}
