/*
 * Immutable data component describing a store special offer: a product, image names, texts and
 * card IDs. The constructor copies the card IDs into a new list wrapped read-only, so later
 * changes to the caller's sequence don't show through.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.data.composition;

namespace cardinal.src.landing
{
	public class SpecialOfferData : DataComponent
	{
		public readonly HydraProductData Product;

		private readonly ReadOnlyCollection<ArchetypeID> cardIDs;

		public readonly string PromoImage;
		public readonly string StoreListImage;
		public readonly string Title;
		public readonly string Subtitle;
		public readonly string Description;
		/// <summary>
		/// Exposed as IList but backed by a ReadOnlyCollection, so Add or indexer writes throw
		/// NotSupportedException.
		/// </summary>
		public IList<ArchetypeID> CardIDs
		{
			get
			{
				return this.cardIDs;
			}
		}

		public SpecialOfferData( HydraProductData product, string promoImage, string storeListImage, string title, string subtitle, string description, IEnumerable<ArchetypeID> cardIDs )
		{
			this.Product = product;
			this.PromoImage = promoImage;
			this.StoreListImage = storeListImage;
			this.Title = title;
			this.Description = description;
			this.Subtitle = subtitle;
			// A null cardIDs makes the List constructor throw ArgumentNullException.
			this.cardIDs = new List<ArchetypeID>( cardIDs ).AsReadOnly();
		}


		public override string ToString()
		{
			return base.ToString() + ": " + this.Product.ToString();
		}
	}
}
