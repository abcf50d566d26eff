using System.Collections;
using solnerex.core.match.commands;

namespace hydra.match.abilities.rout.commands
{
    /// <summary>
    /// The rout's visuals come from RoutSequence, which animates the routed card's move; this
    /// plays nothing.
    /// </summary>
    public class RoutEffectCommand : SequenceEffect<RoutEffect>
    {
        [MessageCommandConstructor]
        public RoutEffectCommand(RoutEffect effect) : base(effect)
        { }

        protected override IEnumerator execute()
        {
            yield break;
        }
    }
}
