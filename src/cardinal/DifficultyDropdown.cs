/*
 * Shows a combo box of AI difficulties that also renders its own selected value. Setting the
 * selected value updates the icon, the localized label and a lock icon. The lock state comes from
 * the account's FeatureLocks, which are fetched on first need and then cached.
 */
using solnerex.core;
using solnerex.core.ui.ugui;
using solnerex.core.account;
using solnerex.core.data;
using solnerex.core.data.composition;
using hydra.enums;
using cardinal.src.account;
using cardinal.src.versus.UI;
using cardinal.ui;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal
{
    public class DifficultyDropdown : TypedComboBox<AIDifficulties>, IView<AIDifficulties>
    {
        [SerializeField] private DifficultyOption optionPrefab;
        [SerializeField] private DifficultyIconRenderer selectedIcon;
        [SerializeField] private Text selectedLabel;
        [SerializeField] private Image lockIcon;

        private FeatureLocks featureLocks;

        protected override ComboBoxNode<AIDifficulties> nodePrefab { get { return optionPrefab; } }

        /// <summary>
        /// Returning this sends the selected value through the explicit Model property below, so
        /// the icon, label and lock update together.
        /// </summary>
        protected override IView<AIDifficulties> selectedRenderer { get { return this; } }

        AIDifficulties IView<AIDifficulties>.Model
        {
            get { return selectedIcon.Model; }
            set
            {
                selectedIcon.Model = value;
                this.selectedLabel.text = EnumUtil.LocalizeValue(value);
                this.lockIcon.enabled = this.selectedDifficultyLocked(value);
            }
        }

        /// <summary>
        /// Medium is locked unless AIAdeptUnlock is set, and Hard is locked unless AIExpertUnlock
        /// is set. Any other value is never locked. The account lookup runs only for these two
        /// values, and FindOrThrow fails if no AccountProvider exists.
        /// </summary>
        private bool selectedDifficultyLocked(AIDifficulties selectedDifficulty)
        {
            var locked = false;
            if (selectedDifficulty == AIDifficulties.Medium)
            {
                if (this.featureLocks == null)
                {
                    this.featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
                }
                locked = !this.featureLocks.AIAdeptUnlock;
            }
            else if (selectedDifficulty == AIDifficulties.Hard)
            {
                if (this.featureLocks == null)
                {
                    this.featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
                }
                locked = !this.featureLocks.AIExpertUnlock;
            }
            return locked;
        }
    }
}
