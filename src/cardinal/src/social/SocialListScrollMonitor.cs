/*
 * Keeps a scrollbar and the friends list view model's stored scroll position in step, so the list
 * reopens where it was left. While the component is enabled, scrollbar changes are written to the
 * view model. On enable, the stored position is pushed back onto the scrollbar before changes from
 * it are accepted.
 */
using cardinal.src.social.data;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
    public class SocialListScrollMonitor : MonoBehaviour
    {
        FriendsListsViewModel friendsListsViewModel;
        [SerializeField]
        private Scrollbar scrollBar;
        float overrideValue;

        bool canUpdate = false;

        private void Awake()
        {
            Finder.FindOrThrow(out friendsListsViewModel);
        }

        private void OnEnable()
        {
            overrideValue = friendsListsViewModel.GetListScrollPosition();
            // This runs while canUpdate is still false, so the null argument is never read. Only
            // the override branch can fire, and it restores the stored position.
            Event_UpdateScrollPosition(null);
            canUpdate = true;
        }

        private void OnDisable()
        {
            scrollBar.value = friendsListsViewModel.GetListScrollPosition();
            canUpdate = false;
        }

        public void Event_UpdateScrollPosition(Scrollbar value)
        {
            if (canUpdate)
            {
                Debug.Log($"SocialListScrollMonitor::Event_UpdateScrollPosition - value: {value.value}");
                friendsListsViewModel.SetListScrollPosition(value.value);
            }
            else if (overrideValue != scrollBar.value)
            {
                Debug.Log($"SocialListScrollMonitor::Event_UpdateScrollPosition - overrideValue: {overrideValue}");
                Debug.Log($"SocialListScrollMonitor::Event_UpdateScrollPosition - overrideValue: {scrollBar.value}");
                scrollBar.value = overrideValue;
                friendsListsViewModel.SetListScrollPosition(overrideValue);
            }
        }
    }
}
