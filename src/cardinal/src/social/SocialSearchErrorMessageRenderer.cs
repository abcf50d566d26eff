/*
 * Shows the message for an empty or rejected social search. Callers toggle the message anchor,
 * pass the search term as the format argument and set IsSearchTermProperLength. On each model
 * refresh, the locale key is chosen from the dialog mode, then replaced by the length error when
 * the term was too short.
 */
using UnityEngine;
using cardinal.ui;
using cardinal.src.social.data;

namespace cardinal.src.social
{
    public class SocialSearchErrorMessageRenderer : VersionedSubscriber<SocialSearchResultData>
    {
        [SerializeField]
        private FormattedTextLocalizer errorMessageRenderer;
        [SerializeField]
        private GameObject emptyMessageAnchor;

        private string searchTermLengthError = "social.searchfriend.mincharacters.error";
        private string noResultsFoundForFriendRequestError = "social.sendfriendrequest.NoSearchResults.body";
        private string noResultsFoundForUserError = "search.noresultsfound.label";

        public bool IsSearchTermProperLength = true;

        public void SetActive(bool show)
        {
            emptyMessageAnchor.SetActive(show);
        }

        public void UpdateRenderer(string arguments)
        {
            errorMessageRenderer.Arguments = new string[] { arguments };
        }

        protected override void dirtyUpdate()
        {
            var dialogType = model.Composition.TryGetOne<SocialSearchDialogModeData>().Type;
            // Any mode other than SEARCH, such as REQUEST, uses the friend-request wording.
            errorMessageRenderer.LocaleKey = (dialogType != SocialSearchDialogModeData.SocialSearchDialogType.SEARCH ? noResultsFoundForFriendRequestError : noResultsFoundForUserError);
            errorMessageRenderer.localize();

            if (!IsSearchTermProperLength)
            {
                errorMessageRenderer.LocaleKey = searchTermLengthError;
            }
            errorMessageRenderer.localize();
        }

        public bool VerifyInputTextMinLength(string text, int minSearchLength)
        {
            // The check is inclusive: with a minimum of 3, "abc" passes and "ab" fails.
            return (text.Length >= minSearchLength);
        }
    }
}
