/*
 * Writes the spectator's username into its text label whenever the data component model changes.
 */
using cardinal.data;
using solnerex.core;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social;

namespace cardinal.src.social.ui
{
	class SpectatorRenderer : Subscriber<SpectatorDataComponent> 
	{
		[SerializeField]
		Text ObserverName;
		
		protected override void start()
		{
			base.start();
		}

		protected override void modelChanged()
		{
			ObserverName.text = Model.Username;
		}
	}
}
