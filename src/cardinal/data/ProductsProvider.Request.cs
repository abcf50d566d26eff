using System.Collections;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.@async;
using solnerex.core.localization;
using hydra.attributes;
using cardinal.src.commerce.messages.outgoing;

namespace cardinal.data {
	public partial class ProductsProvider {
		/// <summary>
		/// Loads what the products are read from, asks the server which products the player may
		/// buy, and lists every archetype that is a product; the arena drafts are found by name.
		/// The locale and country code read are kept, so a change of either calls for a new request.
		/// </summary>
		private IEnumerator request () {
			yield return new LoadAsyncData(archetypes, collection, countryProvider);
			cachedLocale = TextLocalization.CurrentLocale;
			cachedCountryCode = countryProvider.CountryCode;
			awaitingAvailableProducts = true;
			session.Write(new GetAvailableProducts());

			products.Clear();
			foreach ( ArchetypeComponent archetype in archetypes.All.Values ) {
				HydraProductData product;
				if ( archetype.TryGetOne(out product) ) {
					products.Add(product);
				}
				LocalizableText name = archetype.GetAttribute(HydraAttributes.Name).Value;
				string key = name == null ? null : (string)name;
				if ( key == QUEST_NAME ) {
					soloArenaProduct = archetype.ArchetypeID;
				} else if ( key == CONQUEST_NAME ) {
					vsArenaProduct = archetype.ArchetypeID;
				} else if ( key == CHAOS_NAME ) {
					chaosArenaProduct = archetype.ArchetypeID;
				}
			}
			log("Products listed", products);
		}
	}
}
