/*
 * Counts DedicateLanternsEvents flagged IsEndOfTurn and calls Fire when a ZenMatchEndedEvent
 * arrives with count at or above required. Nothing in this class resets count, so totals carry on
 * past a match end.
 */
using UnityEngine;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class MakeXEndOfTurnDedicationsInASingleGame : OfflineChallenges.ComplexEvent
    {
        private readonly int required;
		
		/// <summary>
		/// Marks the private running total for Unity serialization.
		/// </summary>
		[SerializeField]
        private int count = 0;
        
        public MakeXEndOfTurnDedicationsInASingleGame(int id, int required) : base(id)
        {
            this.required = required;
        }
        
        public override void Process (OfflineChallenges.Event evt)
        {
            var evtDed = evt as DedicateLanternsEvent;
			
			if(evtDed != null && evtDed.IsEndOfTurn)
			{
				count++;
			}
			
			var matchEndEvt = evt as ZenMatchEndedEvent;

            // The check is inclusive and runs only at match end. With required 3, three
            // end-of-turn dedications fire at that match end.
            if (matchEndEvt != null && count >= required)
            {
				Fire();
            }
        }
    }
}
