/*
 * Shows a monthly card's availability text. On each update, once the session provider has been
 * found and a model is set, it writes the localized month and year when the card becomes
 * available. Until the server time passes that moment it also shows a localized not-available
 * message; after that, the message is cleared.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.collection;
using solnerex.core.data.composition;
using solnerex.iap;
using solnerex.iap.store;
using hydra.commerce.data;
using cardinal.data;
using cardinal.src.data;
using cardinal.src.dialogs;
using cardinal.src.cardsScreen.data;
using solnerex.core.session;
using solnerex.core.wargServer;
using System.Globalization;


namespace cardinal.src.cardsScreen
{
	class MonthlyCardAvailabilityRenderer : Subscriber<MonthlyCardAvailability>
	{
		private SessionProvider session;
		[SerializeField]
		private Text monthlyCardDate = null;
		[SerializeField]
		private Text cardNotAvailable = null;


		protected override void start()
		{
			base.start();
			Finder.FindOrThrow(out session);
		}

		protected override void update()
		{
			base.update();

			// The session is null until start runs, and the model may not be assigned yet, so no
			// text is written until both exist.
			if(session != null && model != null)
			{
				monthlyCardDate.text = getMonthAndYearLabelText();
				if(model.IsAvailable(session.Session.ServerTimeNow()))
				{
					cardNotAvailable.text = string.Empty;
				}
				else
				{
					cardNotAvailable.text = L.LT("collection.monthlycard.notavailable");
				}
			}
		}

		private string getMonthAndYearLabelText()
		{
			StringBuilder dateText = new StringBuilder();
			
			// The month name only builds the localization key months.<name>, so it comes from a
			// fixed en-US culture rather than the device locale.
			CultureInfo ci = new CultureInfo("en-US");
			String month = ci.DateTimeFormat.GetMonthName(model.AvailableDateTime.Month - 1);
			string localizedMonth = L.LT(string.Format("months.{0}", month));
			int year = model.AvailableDateTime.GetYear(ci.Calendar);

			// The localized display format receives the localized month as argument 0 and the year
			// as argument 1.
			dateText.AppendFormat(L.LT("collection.monthlycard.display"), localizedMonth, year);

			return dateText.ToString();
		}
	}
}
