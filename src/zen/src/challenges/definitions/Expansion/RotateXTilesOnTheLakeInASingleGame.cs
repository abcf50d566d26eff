/*
 * Counts RotateTileEvents into count and calls Fire when a ZenMatchEndedEvent arrives with count
 * at or above required. Nothing in this class resets count, so totals carry on past a match end.
 */
using UnityEngine;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class RotateXTilesOnTheLakeInASingleGame : OfflineChallenges.ComplexEvent
    {
        private readonly int required;
		
		/// <summary>
		/// Marks the private running total for Unity serialization.
		/// </summary>
		[SerializeField]
        private int count = 0;
        
        public RotateXTilesOnTheLakeInASingleGame(int id, int required) : base(id)
        {
            this.required = required;
        }
        
        public override void Process (OfflineChallenges.Event evt)
        {
            var rotateEvt = evt as RotateTileEvent;
			
			if(rotateEvt != null)
			{
				count++;
			}
			
			var matchEndEvt = evt as ZenMatchEndedEvent;

            // The check is inclusive and runs only at match end. With required 4, four rotations
            // fire there.
            if (matchEndEvt != null && count >= required)
            {
				Fire();
            }
        }
    }
}
