/*
 * Lists reward chests and holds the dialog's advance button disabled until every listed item
 * reports IsOpen. When the list data is marked dirty, items are regenerated from the one chest
 * prefab and polling starts. Update then scans the list, writes the result to the button and stops
 * polling once all are open.
 */
using System.Collections.Generic;
using cardinal.data;
using cardinal.src.dialogs;
using cardinal.src.rewards.data;
using cardinal.src.ui;
using solnerex.core.data;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.rewards
{
    public class SimpleRewardList : VersionedSubscriber<SimpleListComponent<LegacyWrappedReward>>, IPrefabProvider<LegacyWrappedReward>
    {
        [SerializeField] private WrappedRewardProvider chestView;
        private SimpleDialogButtonModel advanceDialogButton;
        private bool checkingForClosedChests;

        #region Monobehavior
        #endregion
        #region Subscriber handlers
        protected override void dataChanged()
        {
            // Index 0 of the dialog's buttons is the one update enables once the check passes.
            advanceDialogButton = data.GetOne<DialogButtonsData>().Buttons[0];
        }

        protected override void update()
        {
            base.update();
            if (checkingForClosedChests)
            {
                var allClosed = true;
                // An empty list leaves allClosed true, so the button is enabled on the first poll.
                for (int i = 0; i < model.List.Count; i++)
                {
                    if (!model.List[i].IsOpen)
                    {
                        allClosed = false;
                        break;
                    }
                }
                advanceDialogButton.Enabled = allClosed;
                // Once the check passes, polling stops and the button stays enabled until
                // dirtyUpdate starts polling again.
                if (allClosed)
                    checkingForClosedChests = false;
            }
        }

        protected override void dirtyUpdate()
        {
            CardinalListUtil.GenerateItems(model.List, this, transform);
            checkingForClosedChests = true;
        }
        #endregion
        #region IPrefabProvider
        public IView<LegacyWrappedReward> GetPrefab(LegacyWrappedReward datum)
        {
            return chestView;
        }
        #endregion
    }
}
