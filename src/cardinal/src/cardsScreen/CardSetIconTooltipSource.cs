/*
 * Feeds a tooltip with the localized name of the card set of the first stack found in the family
 * model. dirtyUpdate walks the family indices, builds the key set.<value>.name, localizes it and
 * hands it to the serialized tooltip source, which must be assigned.
 */
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using UnityEngine.UI;

using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.data.composition;
using hydra.deckeditor;
using cardinal.src.cardsScreen.data;

namespace cardinal.src.cardsScreen
{
	public class CardSetIconTooltipSource : VersionedSubscriber<CardFamilyData>
	{
        [SerializeField] StringTooltipSource tooltipSource                  = null;
        string                               TooltipString                  = string.Empty;

		protected override void dirtyUpdate()
		{
            ArchetypeStack tmp = null;
            var found = false;
            for (int i = 0; i < Model.Count; i++)
            {
                tmp = Model.GetStackByFamilyIndex(i, out found);
                if (found)
                {

                    var cardSetData = tmp.Archetype.GetOne<HydraCardSetData>();
                    if (cardSetData.CardSet != null)
                    {
                        TooltipString = L.LT(string.Format("set.{0}.name", cardSetData.CardSet.Value));
                        tooltipSource.TooltipString                     = TooltipString;
                    }
                    // Only the first found stack is considered; if its card has no set, the
                    // tooltip keeps its previous text.
                    break;
                }
            }
		}
	}
}
