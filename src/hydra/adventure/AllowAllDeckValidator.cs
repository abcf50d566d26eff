/*
 * Deck validator that imposes no rules: every add, remove and save is valid with a null failure,
 * no card counts as at its limit, the minimum deck size is 0 and is always met, and the colour cap
 * is int.MaxValue. The checks are static, and DefaultDeckValidator calls them directly when it
 * skips validation. The explicit IDeckValidator members forward to them.
 */
using solnerex.core.localization;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.settings.config;
using hydra;
using hydra.adventure;
using hydra.deckbuilder;
using hydra.enums;
using hydra.data;



namespace hydra.adventure
{
    public class AllowAllDeckValidator : IDeckValidator
    {
        public static bool IsRemoveValid(ArchetypeComponent archetype, out LocalizedString failure)
        {
            failure = null;
            return true;
        }
        public static bool IsAddValid(ArchetypeComponent archetype, out LocalizedString failure)
        {
            failure = null;
            return true;
        }
        public static bool CardMaxInDeck(ArchetypeComponent archetype)
        {
            return false;
        }
        public static bool IsSaveValid(out LocalizedString failure)
        {
            failure = null;
            return true;
        }
        public static int DeckCountMinimum()
        {
            return 0;
        }
        public static bool DeckMeetsMinimumCount()
        {
            return true;
        }
        public static int DeckColorMaximum()
        {
            // int.MaxValue lets any colour count pass a greater-than comparison against this cap.
            return int.MaxValue;
        }

        #region IDeckValidator
        /// <summary>
        /// Explicit interface members are needed here because static methods cannot implement the
        /// interface's instance members.
        /// </summary>
        bool IDeckValidator.CardMaxInDeck(ArchetypeComponent archetype) { return CardMaxInDeck(archetype); }
        bool IDeckValidator.IsAddValid(ArchetypeComponent archetype, out LocalizedString failure) { return IsAddValid(archetype, out failure); }
        bool IDeckValidator.IsRemoveValid(ArchetypeComponent archetype, out LocalizedString failure) { return IsRemoveValid(archetype, out failure); }
        bool IDeckValidator.IsSaveValid(out LocalizedString failure) { return IsSaveValid(out failure); }
        bool IDeckValidator.DeckMeetsMinimumCount() { return DeckMeetsMinimumCount(); }
        int IDeckValidator.DeckCountMinimum() { return DeckCountMinimum(); }
        int IDeckValidator.DeckColorMaximum() { return DeckColorMaximum(); }
        #endregion
    }
}
