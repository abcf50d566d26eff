/*
 * Multi-event condition that fires when a match is won with no Seven Unique (One_Of_Each)
 * dedication made. Process needs to see events in order: such a DedicateLanternsEvent sets failed,
 * and a later winning ZenMatchEndedEvent calls Fire only while failed is still false.
 */
using offlineChallenges;
using zen.enums;
using zen.src.challenges.definitions;
using UnityEngine;

namespace zen.src.challenges.events
{
	public class WinWithoutSevenUniqueDedication : OfflineChallenges.ComplexEvent
	{
		[SerializeField]
		private bool failed = false;

		public WinWithoutSevenUniqueDedication(int id) : base(id) {}

		public override void Process(OfflineChallenges.Event evt)
		{
			DedicateLanternsEvent x = evt as DedicateLanternsEvent;
			if (x != null)
			{
				if (x.DedicationType == DedicationTypes.One_Of_Each)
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
