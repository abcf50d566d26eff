/*
 * Swaps the friend block button's icon: the unblock icon shows when the selected friend's status
 * is Blocked, and the block icon shows otherwise, including when nothing is selected.
 */
using cardinal.src.social.data;
using solnerex.core.data;
using UnityEngine;

namespace cardinal.social.ui
{
    public class SetBlockButtonIconFromUserStatus : VersionedSubscriber<SelectedData<Friend>>
    {
        [SerializeField] private GameObject blockIcon;
        [SerializeField] private GameObject unblockIcon;

        private void Awake()
        {
            // Both icons stay hidden until the first dirtyUpdate. After that, exactly one of them
            // is active.
            blockIcon.SetActive(false);
            unblockIcon.SetActive(false);
        }

        protected override void dirtyUpdate()
        {
            if (model.Selected != null && model.Selected.CurrentBlockedUserStatus == Friend.BlockedUserStatus.Blocked)
            {
                unblockIcon.SetActive(true);
                blockIcon.SetActive(false);
            }
            else
            {
                unblockIcon.SetActive(false);
                blockIcon.SetActive(true);
            }
        }
    }
}
