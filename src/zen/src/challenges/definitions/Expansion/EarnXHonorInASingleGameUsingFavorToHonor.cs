/*
 * Sums HonorCount over FavorToHonorEvents into count, and calls Fire when a ZenMatchEndedEvent
 * arrives with count at or above required. Nothing in this class resets count. Once the total
 * passes required, each later match end fires as well.
 */
using UnityEngine;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class EarnXHonorInASingleGameUsingFavorToHonor : OfflineChallenges.ComplexEvent
    {
        private readonly int required;
		
		/// <summary>
		/// SerializeField marks the private running total for Unity serialization so it is kept
		/// with the object's saved state.
		/// </summary>
		[SerializeField]
        private int count = 0;
        
        public EarnXHonorInASingleGameUsingFavorToHonor(int id, int required) : base(id)
        {
            this.required = required;
        }
        
        public override void Process (OfflineChallenges.Event evt)
        {
            var honorEvt = evt as FavorToHonorEvent;
			
			if(honorEvt != null)
			{
				count += honorEvt.HonorCount;
			}
			
			var matchEndEvt = evt as ZenMatchEndedEvent;

            // The threshold is checked only at match end, and inclusively. With required 5,
            // conversions of 2 and 3 reach 5 and fire at that match end.
            if (matchEndEvt != null && count >= required)
            {
				Fire();
            }
        }
    }
}
