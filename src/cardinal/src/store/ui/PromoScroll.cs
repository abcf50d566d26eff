/*
 * Rotates the store's promotion panel through the ProductsProvider's special offers. Update marks
 * the display dirty when the provider's Version changes or when scrollInterval seconds pass, and
 * only the timer advances the shared NaivePromoToShow counter. dirtyUpdate then fires
 * onWillChange. Event_UpdateDisplay shows the current offer's image, title and description, or the
 * default texture and default keys when there are no offers.
 */
using System.Linq;
using cardinal.cards.data;
using cardinal.data;
using solnerex.core;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using cardinal.src.store.data;

namespace cardinal.src.store.ui
{
	public partial class PromoScroll : MonoBehaviour
	{
		[SerializeField]
		private string imagePathFormat = "{0}_png";

		[SerializeField]
		private string defaultTitle = "store.promotion.title";

		[SerializeField]
		private string defaultDescription = "store.promotion.description";

		[SerializeField] 
		private MeshRenderer image = null;

		[SerializeField]
		private Texture2D defaultTexture = null;

		[SerializeField]
		private Texture2D errorTexture = null;

		[SerializeField]
		private float scrollInterval = 3;

		[SerializeField]
		private Text previewTitleText = null;

		[SerializeField]
		private Text previewDescriptionText = null;

		private ProductsProvider products;

		[SerializeField]
		private UnityEvent onWillChange;

		private BundleLoader<Texture2D> loader;

		ulong productsVersion = 0;
		float lastChange = 0;
		HydraProductData displayedOffer = null;

		private void Awake()
		{
			loader = new BundleLoader<Texture2D>(new ComponentTracker(this), imagePathFormat, handleLoader);
		}

		private void Start()
		{
			Finder.FindOrThrow(out products);
		}

		void Update()
		{
			bool dirtyUpdate = false;
			if (productsVersion != products.Version)
			{
				dirtyUpdate = true;
				productsVersion = products.Version;
			}

			// Example: with scrollInterval 3 and lastChange 10, the promo advances on the first
			// frame after time 13. Either trigger resets lastChange.
			if (scrollInterval + lastChange < Time.time)
			{
				dirtyUpdate = true;
				promoToShow += 1;
			}

			if (dirtyUpdate)
			{
				this.dirtyUpdate();
				lastChange = Time.time;
			}
		}

		/// <summary>
		/// Reads and writes the index stored on the ProductsProvider, wrapped to the current offer
		/// count. -1 means there are no offers.
		/// </summary>
		private int promoToShow
		{
			get
			{
				if (products.SpecialOffers.Count() < 1)
				{
					return -1;
				}
				else
				{
					int promo = products.NaivePromoToShow;
					return promo % products.SpecialOffers.Count();
				}
			}
			set
			{
				if (VerifiedOfferCount > 0)
				{
					// Writes are dropped when there are no offers, so there is never a modulo by
					// zero. Example: with 3 offers, advancing from 2 stores 0, and a stored 4
					// reads back as 1.
					products.NaivePromoToShow = value % products.SpecialOffers.Count();
				}
			}
		}

		private int VerifiedOfferCount
		{
			get
			{
				return products.SpecialOffers.Count();
			}
		}

		private int countPromosInState(OTPProductState.States state, bool excludeStoreOnlyItems = false)
		{
			int result = 0;
			foreach (var offer in products.SpecialOffers)
			{
				if (OTPProductState.Get(offer.ArchetypeID).Get() == state && !excludeStoreOnlyItems)
				{
					result++;
				}
			}

			return result;
		}

		private void dirtyUpdate()
		{
			// With several offers the event fires on every dirty update. With one or none it fires
			// only if the offer to show differs from displayedOffer.
			if (VerifiedOfferCount > 1 ||
				(promoToShow >= 0 ? products.SpecialOffers.ElementAt(promoToShow) : null) != displayedOffer)
			{
				onWillChange.Invoke();
			}
		}

		/// <summary>
		///      Updates the elements that responsible for the displaying featured pack in the store.
		/// </summary>
		// This is an Event method;  Custom Event System is setup to
		// call onlyone method as such, leave this method public.
		public void Event_UpdateDisplay()
		{
			string title = null;
			string description = null;

			if (promoToShow >= 0)
			{
				displayedOffer = products.SpecialOffers.ElementAt(promoToShow);
				loader.AssetName = displayedOffer.GetOne<CardImageData>().Image;
				title = displayedOffer.RotatorTitle;
				description = displayedOffer.RotatorText;
			}
			else
			{
				// With no offers, clearing displayedOffer makes dirtyUpdate's comparison null
				// against null, so the event stays quiet.
				displayedOffer = null;
				loader.AssetName = null;
				image.material.mainTexture = defaultTexture;
				title = defaultTitle;
				description = defaultDescription;
			}
			previewTitleText.text = L.LT(title);
			previewDescriptionText.text = L.LT(description);
		}
	}
}
