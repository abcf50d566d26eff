/*
 * Shows the selected friend's username in the Text on the same object; when the selection is
 * cleared, the last name stays displayed.
 */
using cardinal.src.social.data;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data;

namespace cardinal.src.social.ui
{
    [RequireComponent(typeof(Text))]
    class SelectedUserRenderer : VersionedSubscriber<SelectedData<Friend>>
    {
        private Text userName;

        protected override void start()
        {
            base.start();
            userName = GetComponent<Text>();
        }

        protected override void dirtyUpdate()
        {
            if ( model.Selected != null)
            {
                userName.text = model.Selected.Username;
            }
        }
    }
}
