/*
 * Versioned holder for the chosen AI difficulty and the highest unlocked one. Each setter marks
 * the component dirty only when the value actually changes, which bumps its version for
 * subscribers such as the confirm button.
 */
using cardinal.src.account;
using solnerex.core;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.data.composition;
using cardinal.preferences;
using solnerex.core.account;
using hydra.enums;

namespace cardinal.src.deck.selection
{
    public class SelectedAIDifficulty : VersionedDataComponent
    {
        private AIDifficulties selected;
        
        /// <summary>
        /// Seeds from the last practice difficulty stored in preferences and the account's
        /// MaxDifficultyUnlocked, then clamps through the other constructor.
        /// </summary>
        public SelectedAIDifficulty() : this((AIDifficulties)Prefs.LastPracticeDifficulty,
                                             Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>().MaxDifficultyUnlocked)
        {
        }

        /// <summary>
        /// The field initializer runs before any constructor body, so MaxUnlocked's setter compares
        /// against Hard and marks dirty only for a different maximum.
        /// </summary>
        private AIDifficulties maxUnlocked = AIDifficulties.Hard;

        public SelectedAIDifficulty(AIDifficulties selected, AIDifficulties maxDifficulty)
        {
            // Clamps by the enum's numeric order: a stored choice that compares above the unlocked
            // maximum falls back to that maximum.
            if (selected <= maxDifficulty)
            {
                Selected = selected;
            }
            else
            {
                Selected = maxDifficulty;
            }
            
            MaxUnlocked = maxDifficulty;
        }

        public AIDifficulties Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    markDirty();
                }
            }
        }
        public AIDifficulties MaxUnlocked
        {
            get { return maxUnlocked; }
            set
            {
                if (maxUnlocked != value)
                {
                    maxUnlocked = value;
                    markDirty();
                }
            }
        }
    }
}
