/*
 * Dialog message that counts down to when leaderboards are ready. Reading Text or Version
 * refreshes the text first, and the text stops changing once the ready text is set.
 */
using solnerex.core.localization;
using solnerex.core.wargServer;


using System;

namespace cardinal.src.gauntlet {
	public class LeaderboardBufferMessage : DialogMessageData {
		private readonly AsyncWargSession session;
		private readonly WargTime readyTime;

		private int? previousMinutesRemaining;

		public LeaderboardBufferMessage(AsyncWargSession session, WargTime readyTime) : base(null, true) {
			this.session = session;
			this.readyTime = readyTime;
			}

		private void updateMessage() {
			if(!previousMinutesRemaining.HasValue || previousMinutesRemaining.Value >= 0) {
				int minutesRemaining;
				var elapsed = readyTime - session.ServerTimeNow();

				if(elapsed <= TimeSpan.Zero) {
					minutesRemaining = -1;
				} else {
					// Convert.ToInt32 rounds to the nearest integer with halves to even: 90
					// seconds gives 2 minutes, while 30 seconds gives 0 and the under-a-minute
					// text.
					minutesRemaining = Convert.ToInt32(elapsed.TotalMinutes);
				}

				if(!previousMinutesRemaining.HasValue || previousMinutesRemaining.Value != minutesRemaining) {
					// This is stored before Text.Set because Text resolves to the overridden
					// getter, which re-enters updateMessage; the re-entrant call then sees an
					// unchanged value.
					previousMinutesRemaining = minutesRemaining;

					if(minutesRemaining < 0) {
						Text.Set("gauntlet.waitForLeaderboardBuffer.ready");
					} else if(minutesRemaining == 0) {
						Text.Set("gauntlet.waitForLeaderboardBuffer.lessThanAMinute");
					} else {
						Text.Set("gauntlet.waitForLeaderboardBuffer.minutes", minutesRemaining);
					}
				}
			}
		}

		public override LocalizedString Text {
			get {
				updateMessage();

				return base.Text;
			}
		}

		public override ulong Version {
			get {
				updateMessage();

				return base.Version;
			}
		}
	}
}
