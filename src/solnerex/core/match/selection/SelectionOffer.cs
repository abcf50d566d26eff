/*
 * A command that starts its SelectionMessage as the new offer on the Selection component and
 * finishes at once. An offer still open is ended first, with a warning, because BeginOffer throws
 * while an offer is active.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.selection.messages;
using UnityEngine;

namespace solnerex.core.match.selection
{
    public class SelectionOffer : Command
    {
        private SelectionMessage message;
    
        [MessageCommandConstructor]
        public SelectionOffer(SelectionMessage message)
        {
            this.message = message;
        }
    
        protected override IEnumerator execute()
        { 
            Selection selection = Finder.FindOrThrow<Selection>();
            if (selection.CurrentOffer != null)
            {
                Debug.LogWarning("New SelectionMessage before SelectionFinished!");
                // SelectionEnded fires for the old offer before the new one begins.
                selection.EndOffer();
            }
            selection.BeginOffer(message);
            yield break;
        }
    }
}
