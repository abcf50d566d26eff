/*
 * Whenever the subscribed availability model changes, instantiates the configured triggered prefab
 * if that model marks a monthly card; plain cards trigger nothing.
 */
using UnityEngine;
using cardinal.data;
using solnerex.core;
using solnerex.core.data.composition;
using cardinal.src.dialogs;
using cardinal.src.cardsScreen.data;


namespace cardinal.src.cardsScreen
{
	class MonthlyCardInstantiator : Subscriber<MonthlyCardAvailability>
	{
		[SerializeField]
		private TriggeredInstantiator trigger = null;

		protected override void modelChanged()
		{
			base.modelChanged();

			if(model.IsMonthlyCard)
			{
				trigger.Instantiate();
			}
		}
	}
}
