/*
 * A sequence effect command for an AttackFizzledEffect whose execute ends immediately without
 * showing anything.
 */
using System.Collections;
using solnerex.core.match.commands;
using hydra.match.messages;

namespace hydra.match.commands
{
    public class AttackFizzledEffectCommand : SequenceEffect<AttackFizzledEffect>
    {
        [MessageCommandConstructorAttribute]
        public AttackFizzledEffectCommand(AttackFizzledEffect effect) : base(effect)
        { }

        protected override IEnumerator execute()
        {
            yield break;
        }
    }
}
