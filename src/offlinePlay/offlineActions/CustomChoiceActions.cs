/*
 * Maps a button index, taken from the context's target, to one of the given response actions and
 * runs that response under the current context.
 */
using solnerex.core.match;
using solnerex.core.match.selection;
using System.Collections.Generic;
using System.Linq.Expressions;
using offlinePlay.offlineContext;
using solnerex.core.util;
using offlinePlay.offlineEntities;
using solnerex.core.match.selection.messages.outgoing;
using solnerex.core.match.selection.messages;
using solnerex.core.match.messages;
using solnerex.core.localization;

namespace offlinePlay.offlineActions
{
    public class CustomChoiceActions : OfflineAction
    {
        private readonly OfflineAction[] responses;

        public CustomChoiceActions(params OfflineAction[] responses)
        {
            this.responses = responses;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            var index = context.GetTarget<int>();
            // With three responses, index 2 runs the third one, while 3 or -1 yields nothing and
            // the choice has no effect.
            if (index >= 0 && index < responses.Length)
            {
                yield return responses[index].WithContext(context);
            }
        }
    }
}
