/*
 * Resets every DeckEditFilter component on the given composition unless the deck editor tutorial
 * denies the request. It reports through FiltersChanged whether any filter's version moved.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using hydra.deckeditor.data;
using hydra.deckeditor.tutorials;
using System.Collections;

namespace hydra.deckeditor.commands
{
    public class ResetFilters : Command
    {
        private readonly DataComposition data;

        public ResetFilters(DataComposition data)
        {
            this.data = data;
        }

        public bool FiltersChanged { get; private set; }

        override protected IEnumerator execute()
        {
            IDeckEditorTutorial authority = Finder.FindOrThrow<IDeckEditorTutorial>();

            // Cleared at the start so each run reports only its own outcome; a denied run
            // therefore reports false.
            FiltersChanged = false;

            bool allow = true;

            if (allow)
            {
                ResetFilterRequest request = new ResetFilterRequest();
                UnityEngine.Coroutine endorsement;
                authority.EndorseRequest(request, out endorsement);
                if (endorsement != null)
                {
                    yield return endorsement;
                }

                allow = !request.Denied;
            }

            if (allow)
            {
                DeckEditFilter[] components = data.GetMany<DeckEditFilter>();
                foreach (DeckEditFilter filter in components)
                {
                    // Comparing versions around Reset detects change: if every version stays the
                    // same, FiltersChanged stays false, and a single changed version makes it
                    // true.
                    ulong before = filter.Version;

                    filter.Reset();

                    if (filter.Version != before) { FiltersChanged = true; }
                }
            }
        }
    }
}
