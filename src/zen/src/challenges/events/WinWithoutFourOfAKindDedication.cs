/*
 * Multi-event condition that fires when a match is won with no Four of a Kind dedication made.
 * Process needs to see events in order: a Four_Of_A_Kind DedicateLanternsEvent sets failed, and a
 * later winning ZenMatchEndedEvent calls Fire only while failed is still false.
 */
using offlineChallenges;
using zen.enums;
using zen.src.challenges.definitions;
using UnityEngine;

namespace zen.src.challenges.events
{
	public class WinWithoutFourOfAKindDedication : OfflineChallenges.ComplexEvent
	{
		[SerializeField]
		private bool failed = false;

		public WinWithoutFourOfAKindDedication(int id) : base(id) {}

		public override void Process(OfflineChallenges.Event evt)
		{
			DedicateLanternsEvent x = evt as DedicateLanternsEvent;
			if (x != null)
			{
				if (x.DedicationType == DedicationTypes.Four_Of_A_Kind)
				{
					failed = true;
				}
			}

			ZenMatchEndedEvent match = evt as ZenMatchEndedEvent;
			if (match != null)
			{
				if (match.Winner && !failed)
				{
					Fire();
				}
			}
		}
	}
}
