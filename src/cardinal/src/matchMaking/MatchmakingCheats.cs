/*
 * Holds a toggleable bonus-match request flag on the matchmaking provider's object. Find locates
 * the provider and returns its MatchmakingCheats component through GetComponentForced.
 */
using solnerex.core;
using solnerex.core.matchmaking;
using UnityEngine;

namespace cardinal.src.matchMaking
{
	public class MatchmakingCheats : MonoBehaviour
	{
	    public bool RequestBonusMatch
	    {
	        get;
	        private set;
	    }

        public void ToggleRequestBonusMatch ()
        {
            RequestBonusMatch = !RequestBonusMatch;
        }

	    public static MatchmakingCheats Find()
	    {
            return Finder.FindOrThrow<MatchmakingProvider>().GetComponentForced<MatchmakingCheats>();
	    }
	}
}
