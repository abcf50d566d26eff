/*
 * Counts DedicateLanternsEvents since the last TurnStartedEvent and calls Fire once that count
 * reaches 2. A third dedication in the same turn fires again, because count keeps rising until the
 * next turn start.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class MakeTwoDedicationsInTheSameTurn : OfflineChallenges.ComplexEvent
    {
        /// <summary>
        /// Dedications seen since the last turn start. It starts at 0, so dedications made before
        /// any TurnStartedEvent still count toward the first pair.
        /// </summary>
        int count = 0;
        
        public MakeTwoDedicationsInTheSameTurn(int id) : base(id)
        {
            
        }
        
        public override void Process (OfflineChallenges.Event evt)
        {
            var evtDed = evt as DedicateLanternsEvent;
			
			if(evtDed != null)
			{
                count++;
                
                if (count >= 2)
                {
                    Fire();
                }
			}
            
            var evtStart = evt as TurnStartedEvent;

			// The reset comes after the dedication check. Only a later turn start clears the
			// count.
			if(evtStart != null)
			{
                count = 0;
			}
        }
    }
}
