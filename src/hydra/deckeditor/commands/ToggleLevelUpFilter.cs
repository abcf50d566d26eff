/*
 * Flips the level-up filter's Activated flag after the deck editor tutorial endorses a
 * BoolFilterChangeRequest that carries the new value.
 */
using solnerex.core;
using solnerex.core.commands;
using hydra.deckeditor.data;
using hydra.deckeditor.tutorials;
using System.Collections;

namespace hydra.deckeditor.commands
{
    public class ToggleLevelUpFilter : Command
    {
        private readonly LevelUpFilter filter;
        private readonly bool selected;

        public ToggleLevelUpFilter(LevelUpFilter filter)
        {
            this.filter = filter;

            // The new value is the inverse of Activated at construction time, not at execution, so
            // a filter changed in between still gets the earlier target.
            this.selected = !filter.Activated;
        }

        override protected IEnumerator execute()
        {
            bool allow = true;

            {
                IDeckEditorTutorial authority = Finder.FindOrThrow<IDeckEditorTutorial>();
                if (allow)
                {
                    BoolFilterChangeRequest request = new BoolFilterChangeRequest(filter, selected);
                    UnityEngine.Coroutine endorsement;
                    authority.EndorseRequest(request, out endorsement);
                    if (endorsement != null)
                    {
                        yield return endorsement;
                    }

                    // When the request is denied, Activated keeps its current value.
                    allow = !request.Denied;
                }
            }

            if (allow)
            {
                filter.Activated = selected;
            }
        }
    }
}
