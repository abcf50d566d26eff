using System.Collections;
using System.Linq;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.src.social
{
    /// <summary>
    /// Searches for users by the term and hands the results, with the dialog mode, to the search
    /// results dialog, which opens on the new data. A failed search shows an empty list.
    /// </summary>
    public class SocialSearchForUserCommand : Command
    {
        private readonly string searchTerm;
        private readonly SocialSearchDialogModeData.SocialSearchDialogType dialogType;

        public SocialSearchForUserCommand(string searchTerm, SocialSearchDialogModeData.SocialSearchDialogType dialogType)
        {
            this.searchTerm = searchTerm;
            this.dialogType = dialogType;
        }

        protected override IEnumerator execute()
        {
            var results = new SocialSearchResultData();
            yield return CommandUtil.Execute(Finder.FindOrThrow<ISocialProvider>().SearchForUsers(searchTerm,
                r => results.Results = new VersionedList<Friend>(r.OrderBy(friend => friend.Username)),
                e => UnityEngine.Debug.LogError("User search failed: " + e)));

            results.ShouldBeExpanded = true;
            var dialog = Finder.FindOrThrow<SocialSearchResultRenderer>().GetComponentInParent<SubscriptionProvider>();
            dialog.Data = new DataComposition(results, new SocialSearchDialogModeData(dialogType));
        }
    }
}
