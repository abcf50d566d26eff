/*
 * Immutable snapshot of seven client-state flags, fixed at construction, that describes where the
 * player is when the options menu opens.
 */
using solnerex.core.data.composition;

namespace cardinal.src.settings {
    /// <summary>
    /// Data container describing the client's state when the options menu is opened.
    /// </summary>
    public class OptionsMenuConfiguration : DataComponent {
        public readonly bool PlayingMatch;
        public readonly bool InAdventure;
        public readonly bool LoggedIn;
        public readonly bool InLanding;
        public readonly bool IsGuestAccount;
        public readonly bool InGauntlet;
        public readonly bool Observing;

        /// <summary>
        /// All seven parameters are bools matched by position, so swapping two at a call site still
        /// compiles. Note that isGauntlet lands in InGauntlet, and a changed state needs a new
        /// instance.
        /// </summary>
        public OptionsMenuConfiguration(bool playingMatch, bool inAdventure, bool loggedIn, bool inLanding,
                                        bool isGuestAccount, bool isGauntlet, bool observing) {
            PlayingMatch = playingMatch;
            InAdventure = inAdventure;
            LoggedIn = loggedIn;
            InLanding = inLanding;
            IsGuestAccount = isGuestAccount;
            InGauntlet = isGauntlet;
            Observing = observing;
        }
    }
}
