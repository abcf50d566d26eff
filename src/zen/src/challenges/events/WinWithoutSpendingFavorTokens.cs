/*
 * Multi-event condition that fires when a match is won with no exchange made. Any
 * MadeExchangeEvent sets failed, whatever its Number, and a later winning ZenMatchEndedEvent calls
 * Fire only while failed is still false.
 */
using offlineChallenges;
using zen.enums;
using zen.src.challenges.definitions;
using UnityEngine;

namespace zen.src.challenges.events
{
	public class WinWithoutSpendingFavorTokens : OfflineChallenges.ComplexEvent
	{
		[SerializeField]
		private bool failed = false;

		public WinWithoutSpendingFavorTokens(int id) : base(id) {}

		public override void Process(OfflineChallenges.Event evt)
		{
			MadeExchangeEvent x = evt as MadeExchangeEvent;
			if (x != null)
			{
				failed = true;
			}

			ZenMatchEndedEvent match = evt as ZenMatchEndedEvent;
			if (!failed && match != null)
			{
				if (match.Winner && !failed)
				{
					Fire();
				}
			}
		}
	}
}
