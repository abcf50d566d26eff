/*
 * Fills the label with the localized text for locKey, formatting the selected friend's username in
 * as {0}, or empties it when no friend is selected. Example: the text "Remove {0}?" with username
 * Kestrel gives "Remove Kestrel?".
 */
using cardinal.src.social.data;
using solnerex.core;
using solnerex.core.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
    [RequireComponent(typeof(Text))]
    public class SocialLabelWithSelectedUsername : VersionedSubscriber<SelectedData<Friend>>
    {
        [SerializeField] private string locKey = string.Empty;

        protected override void dirtyUpdate()
        {
            GetComponent<Text>().text = model.Selected == null ? string.Empty : string.Format(L.LT(locKey), model.Selected.Username);
        }
    }
}
