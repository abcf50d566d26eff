/*
 * Multi-event condition that fires when a match is won with no Three Pair dedication made. Process
 * needs to see events in order: a Three_Pair DedicateLanternsEvent sets failed, and a later
 * winning ZenMatchEndedEvent calls Fire only while failed is still false.
 */
using offlineChallenges;
using zen.enums;
using zen.src.challenges.definitions;
using UnityEngine;

namespace zen.src.challenges.events
{
	public class WinWithoutThreePairDedication : OfflineChallenges.ComplexEvent
	{
		[SerializeField]
		private bool failed = false;

		public WinWithoutThreePairDedication(int id) : base(id) {}

		public override void Process(OfflineChallenges.Event evt)
		{
			DedicateLanternsEvent x = evt as DedicateLanternsEvent;
			if (x != null)
			{
				if (x.DedicationType == DedicationTypes.Three_Pair)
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
