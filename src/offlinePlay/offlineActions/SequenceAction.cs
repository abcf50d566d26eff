/*
 * Brackets a list of actions with StartSequence and StopSequence messages that share a generated
 * sequence ID and the given name. Between them, it runs the actions as a chain carrying this
 * action's context.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.messages;

namespace offlinePlay.offlineActions
{
    public class SequenceAction : OfflineAction
    {
        private String name;
        private IEnumerable<OfflineAction> actions;

        public SequenceAction(String name, params OfflineAction[] actions)
        {
            this.name = name;
            this.actions = actions;
        }

        public SequenceAction(String name, IEnumerable<OfflineAction> actions)
        {
            this.name = name;
            this.actions = actions;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            // A new Guid per execution means each run of the same action is reported as a separate
            // sequence.
            SequenceID seq = new SequenceID(System.Guid.NewGuid());
            yield return OfflineActionDecorators.Send(new StartSequence
            {
                SequenceID = seq,
                Name = name,
            });
            yield return new ChainedAction(actions).WithContext(context);
            yield return OfflineActionDecorators.Send(new StopSequence
            {
                SequenceID = seq,
                Name = name
            });
        }
    }
}
