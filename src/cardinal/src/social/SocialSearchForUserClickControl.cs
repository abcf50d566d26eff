/*
 * Runs a user search from the input field and feeds the results into the shared search result
 * model. A submit with at least MIN_SEARCHLENGTH characters updates the error message renderer,
 * starts the search coroutine, clears the input and expands the panel. The coroutine fills Friends
 * from the provider and assigns the list to the model once the search command finishes.
 */
using cardinal.src.social.provider;
using cardinal.src.social.data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.commands;
using solnerex.core;

namespace cardinal.src.social
{
    class SocialSearchForUserClickControl : VersionedSubscriber<SocialSearchResultData>
    {
        [SerializeField]
        private Animator animator = null;
        [SerializeField]
        private InputField input = null;
        [SerializeField]
        private SocialSearchErrorMessageRenderer emptyListMessage;
        public VersionedList<Friend> Friends = new VersionedList<Friend>();
        ErrorInfo status = ErrorInfo.NONE;
        private int MAX_COUNT = 10;
        private int MIN_SEARCHLENGTH = 3;

        public void Event_SendUserSearchRequest()
        {
            // Shorter terms are ignored without feedback, so inside this branch the check below
            // always sets IsSearchTermProperLength to true.
            if (input.text.Length >= MIN_SEARCHLENGTH)
            {
                emptyListMessage.IsSearchTermProperLength = emptyListMessage.VerifyInputTextMinLength(input.text, MIN_SEARCHLENGTH);
                emptyListMessage.UpdateRenderer(input.text);
                CommandUtil.Execute(runSearchRequest(input.text));
                input.text = string.Empty;
                animator.SetBool("Expanded", true);
            }
        }

        protected IEnumerator runSearchRequest(string searchTerm)
        {
            // Cleared first, so a failed search, which only records the error, still publishes an
            // empty list.
            Friends.Clear();
            yield return CommandUtil.Execute(
                Finder.FindOrThrow<ISocialProvider>().SearchForUsers(searchTerm,
                r => {
                    // Results are sorted by presence status, then by username, and capped at
                    // MAX_COUNT, so 25 matches show only the first 10.
                    Friends.Set(
                        r
                            .OrderBy(friend => friend.CurrentPresenceStatus)
                            .ThenBy(friend => friend.Username)
                            .Take(MAX_COUNT)
                            .ToList()
                    );
                },
                e => {
                    status = e;
                })
             );

            model.Results = Friends;
        }

        protected override void dirtyUpdate()
        {
            if (model.ShouldBeExpanded)
            {
                animator.SetBool("Expanded", true);
            }
        }
    }
}
