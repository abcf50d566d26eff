/*
 * Gives the IAP store its product provider and its store model. getStoreModel first sets the
 * culture and the three-letter country code used by IAP products. It then adds a placeholder store
 * if the DisableRMT preference is set. Otherwise it adds a Google Play store model whose debug
 * logging follows the DebugIAP preference.
 */
using cardinal.data;
using cardinal.src.commerce;
using cardinal.src.localization;
using cardinal.preferences;
using solnerex.core;
using UnityEngine;
using solnerex.iap.store;
using System.Globalization;
using solnerex.iap.google;

namespace cardinal.src.store.iapstore
{
	class CardinalIAPStoreFactory : IAPStoreFactory
	{
		protected override IIAPProductProvider getProductProvider ()
		{
			return Finder.FindOrThrow<ProductsProvider>();
		}

		protected override IAPStoreModel getStoreModel()
		{
			// Locale names use underscores, so a locale such as en_US becomes en-US for
			// CultureInfo.
			IAPProduct.CultureInformation = new CultureInfo(TextLocalization.CurrentLocale.ToString().Replace('_', '-'));

			IAPProduct.CountryCode = RegionInfoUtil.Country2DigitTo3Digit(Finder.FindOrThrow<CountryCodeProvider>().CountryCode);

			IAPStoreModel model = null;

			if ((bool)Prefs.DisableRMT)
			{
				model = configurePlaceholderIAP();
			}
			else
			{
				model = gameObject.AddComponent<GooglePlayIAPStoreModel>();
				(model as GooglePlayIAPStoreModel).Key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

				(model as GooglePlayIAPStoreModel).BlockForOutstandingTransactions = true;

				// use the config value
				model.DebugLogging = (bool)Prefs.DebugIAP;
			}

			return model;
		}

		private IAPStoreModel configureStandaloneIAP()
		{
			IAPStoreModel model = null;

			switch (Application.platform)
			{
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.WindowsPlayer:
					model = configureDigitalRiver();
					break;
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
					// No support for IAP yet on Mac player
					break;
			}

			// A platform with no configured store falls back to the placeholder store.
			return model ?? configurePlaceholderIAP();
		}

		string getLanguage()
		{
			string result;

			TextLocalization.Locale prefered = Finder.FindOrThrow<LocaleProvider>().Locale;
			// zh_CN uses its full IETF tag; every other locale keeps only the first two letters of
			// its name, so fr_FR would become fr.
			if(prefered == TextLocalization.Locale.zh_CN)
				result = TextLocalization.ToIETF(prefered);
			else
				result = prefered.ToString().Substring(0,2);

			return result;
		}


		private IAPStoreModel configureSteam(ulong steamID)
		{
			return null;
		}

		private IAPStoreModel configureDigitalRiver ()
		{
            return null;
		}

		private IAPStoreModel configurePlaceholderIAP()
		{
			Debug.LogWarning("Configuring Placeholder IAP Store");
			return gameObject.AddComponent<PlaceholderIAPStoreModel>();
		}
	}
}
