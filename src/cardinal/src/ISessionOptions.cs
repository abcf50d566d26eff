/*
 * Versioned session settings: an initialization flag, a deck validation switch, a login theme name
 * and a leaderboard time buffer.
 */
using System;

namespace cardinal.src
{
	public interface ISessionOptions : IVersionedModel
	{
		bool Initialized { get; }

		bool DeckValidationEnabled { get; }

		string LoginTheme { get; }

		TimeSpan LeaderboardBuffer { get; }
	}
}
