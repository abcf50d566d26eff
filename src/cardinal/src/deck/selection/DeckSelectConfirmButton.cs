/*
 * Play button for the deck select dialog whose enabled state is never set from outside: it is
 * recomputed from shared state each time Enabled or Version is read. It reads the SelectedDeckData
 * passed in, the account provider and a preference flag. When a SelectedAIDifficulty is attached,
 * it also checks that difficulty and folds the difficulty's version into the button's own version,
 * so a difficulty change is noticed.
 */
using cardinal.preferences;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.settings.serverSettings.definitions;
using solnerex.core.account;
using cardinal.src.ranked;
using hydra.enums;

namespace cardinal.src.deck.selection
{
    public class DeckSelectConfirmButton : SimpleDialogButtonModel
    {
        private readonly SelectedDeckData selected;
        private readonly AccountProvider accountProvider;

        /// <summary>
        /// Optional; when null no difficulty lock applies, and its version counts as zero.
        /// </summary>
        public SelectedAIDifficulty SelectedDifficulty;
        /// <summary>
        /// Fetched from the account on the first Medium or Hard check and cached for later checks.
        /// </summary>
        private FeatureLocks featureLocks;           

        public DeckSelectConfirmButton(SelectedDeckData selected) :
            base((LocalizedString)"common.dialog.play", SimpleDialogButtonModel.Flavors.Play, true)
        {
            this.selected = selected;
            this.accountProvider = AccountProvider.Find();
        }

        public override bool Enabled
        {
            get
            {
                updateEnabled();
                return base.Enabled;
            }
            set
            {
                // Enabled is derived only, in updateEnabled, so assigning it throws.
                throw new System.NotSupportedException();
            }
        }

        private void updateEnabled()
        {
            // All five conditions must hold; for example a selected, selectable deck with Hard
            // chosen and AIExpertUnlock false leaves the button disabled.
            base.Enabled = accountProvider.Initialized
                && !(bool)Prefs.ShowDeckModTutorial
                && selected.Selected != null
                && DeckUtil.SelectableDecksFilter(selected.Selected)
                && !selectedDifficultyLocked();
        }

        /// <summary>
        /// Only Medium and Hard can be locked, by AIAdeptUnlock and AIExpertUnlock respectively;
        /// any other difficulty, or no difficulty model, counts as unlocked.
        /// </summary>
        private bool selectedDifficultyLocked()
        {
            bool locked = false;

            if (SelectedDifficulty != null)
            {
                if (SelectedDifficulty.Selected == AIDifficulties.Medium)
                {
                    if (featureLocks == null)
                    {
                        featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
                    }
                
                    locked = !featureLocks.AIAdeptUnlock;
                }
                else if (SelectedDifficulty.Selected == AIDifficulties.Hard)
                {
                    if (featureLocks == null)
                    {
                        featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
                    }
                
                    locked = !featureLocks.AIExpertUnlock;
                }
            }

            return locked;
        }

        private ulong selectedDifficultyVersion
        {
            get
            {
                var version = SelectedDifficulty != null ? SelectedDifficulty.Version : 0;
                return version;
            }
        }

        public override ulong Version
        {
            get
            {
                updateEnabled();
                // Summing versions means a change to either part raises the total, e.g. base 5
                // plus difficulty 3 gives 8, and a difficulty change to 4 gives 9.
                return base.Version + selectedDifficultyVersion;
            }
        }
    }
}
