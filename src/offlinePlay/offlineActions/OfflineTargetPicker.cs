/*
 * Base for actions that choose targets and then run another action once per target. Execute first
 * runs the subclass's picking steps, then parses the match's selection response. For each target
 * it runs the wrapped action with the context retargeted at it. Succeeded stays false when no
 * target comes back. The targets are remembered so undo can revert each one in reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.selection.messages.outgoing;

namespace offlinePlay.offlineActions
{

    public abstract class OfflineTargetPicker<T> : OfflineAction
    {
        private OfflineAction action;
        
        protected abstract IEnumerable<T> ParseResponse(object response);
        protected abstract IEnumerable<OfflineAction> pickTargets();
        
        List<T> targets = new List<T>();
        
        protected OfflineTargetPicker()
        {}

        public OfflineTargetPicker<T> PickingFor(OfflineAction action)
        {
            this.action = action;
            return this;
        }
        

        public LocalizableText Prompt { get; private set; }

        public OfflineTargetPicker<T> WithPrompt(String prompt)
        {
            this.Prompt = new LocalizableText(prompt);
            return this;
        }

        public String Kind { get; private set; }

        public OfflineTargetPicker<T> WithKind(String kind)
        {
            this.Kind = kind;
            return this;
        }

        public sealed override IEnumerable<OfflineAction> execute()
        {
            // The picking steps are yielded as one action and run before the response is read
            // below.
            yield return OfflineActionDecorators.AsAction(pickTargets());
            Succeeded = false;
            targets.Clear();
            foreach (T target in ParseResponse(Match.SelectionResponse))
            {
                Succeeded = true;
                targets.Add(target);
                yield return action.WithContext(context.WithTarget(target));
            }
        }

        protected override IEnumerable<OfflineAction> undo(offlineContext.OfflineContext context)
        {
            // Reversing in place and back again walks the targets last to first while keeping the
            // stored order for a later undo.
            targets.Reverse();
            foreach (var target in targets)
            {
                yield return action.Undo(context.WithTarget(target));
            }
            targets.Reverse();
        }
    }
}
