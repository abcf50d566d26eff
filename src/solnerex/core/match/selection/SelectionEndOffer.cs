/*
 * A command that closes the open selection offer, if there is one, on the Selection component
 * found through Finder. It finishes in a single step without waiting.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.match.commands;

namespace solnerex.core.match.selection
{
    public class SelectionEndOffer : Command
    {
        public SelectionEndOffer(SelectionFinished message)
        {
        }
    
        protected override IEnumerator execute()
        {
            Selection selection;
            Finder.FindOrThrow<Selection>(out selection);
            // Leaves the component alone when no offer is active.
            if (selection.CurrentOffer != null)
            {
                selection.EndOffer();
            }
            yield break;
        }
    }
}
