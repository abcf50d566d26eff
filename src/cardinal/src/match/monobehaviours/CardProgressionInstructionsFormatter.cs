/*
 * Fills a text area with a localized instruction string, formatted with the name of the first
 * archetype offered in the model.
 */
using System.Linq;


using solnerex.core.archetypes;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.match.monobehaviours
{
	internal class CardProgressionInstructionsFormatter : Subscriber<CardProgressionSelectData>
	{
		[SerializeField]
		protected Text textArea;

		[SerializeField]
		private string localizationString = string.Empty;

		private void Awake()
		{
			textArea.text = null;
		}

		protected override void modelChanged()
		{
			// Offer must hold at least one entry or ElementAt throws. The dictionary's key order
			// decides which card is named.
			ArchetypeComponent archetype = model.Offer.Keys.ToArray().ElementAt(0);
			string cardName = archetype.GetOne<solnerex.core.data.NameData>().Name;
			// localizationString is a localization key whose text receives the card name at {0}.
			string formattedString = string.Format(L.LT(localizationString), cardName);
			textArea.text = formattedString;
		}
	}
}
