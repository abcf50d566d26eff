/*
 * Flips one value of an enum filter once the deck editor tutorial endorses the change; the request
 * carries the target selection.
 */
using solnerex.core;
using solnerex.core.commands;
using hydra.deckeditor.data;
using hydra.deckeditor.tutorials;
using System.Collections;

namespace hydra.deckeditor.commands
{
    public class ToggleEnumFilter<T> : Command where T : struct
    {
        private readonly EnumFilter<T> filter;
        private readonly T enumValue;
        private readonly bool selected;

        public ToggleEnumFilter(EnumFilter<T> filter, T enumValue)
        {
            this.filter = filter;
            this.enumValue = enumValue;

            // The target is fixed at construction as the inverse of the current selection; if the
            // filter changes before execution, that earlier target is still applied.
            this.selected = !filter.IsSelected(enumValue);
        }

        override protected IEnumerator execute()
        {
            bool allow = true;

            {
                IDeckEditorTutorial authority = Finder.FindOrThrow<IDeckEditorTutorial>();
                if (allow)
                {
                    EnumFilterChangeRequest<T> request = new EnumFilterChangeRequest<T>(filter, enumValue, selected);
                    UnityEngine.Coroutine endorsement;
                    authority.EndorseRequest(request, out endorsement);
                    if (endorsement != null)
                    {
                        yield return endorsement;
                    }

                    // A denied request leaves the filter untouched.
                    allow = !request.Denied;
                }
            }

            if (allow)
            {
                filter.SetSelected(enumValue, selected);
            }
        }
    }
}
