/*
 * Subclasses the shared matchmaking source without adding behaviour, forwarding its session
 * provider and optional error handler to the base constructor.
 */
using UnityEngine;
using solnerex.core.matchmaking;
using solnerex.core.session;
using solnerex.core.errorInfo;

namespace cardinal.matchMaking
{
	public class CardinalMatchmakingSource : solnerex.core.matchmaking.WargMatchmakingSource
	{
		const int STORY_MATCHMAKING_ERROR = 2520017;

		/// <summary>
		/// Callers may omit the error handler, in which case null is passed to the base.
		/// </summary>
		public CardinalMatchmakingSource(
			SessionProvider sessionProvider, 
			solnerex.core.errorInfo.IHandleErrorInfo errorHandler = null
		) : base(sessionProvider, errorHandler)
		{
		}
	}
}
