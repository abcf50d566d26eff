using System.Collections;
using solnerex.core.match.commands;

namespace hydra.match.abilities.returnfromgeyard.commands
{
    /// <summary>
    /// The return is shown by ReturnFromGraveyardSequence, which presents the returning card; this
    /// plays nothing.
    /// </summary>
    public class ReturnFromGraveyardEffectCommand : SequenceEffect<ReturnFromGraveyardEffect>
    {
        [MessageCommandConstructor]
        public ReturnFromGraveyardEffectCommand(ReturnFromGraveyardEffect effect) : base(effect)
        { }

        protected override IEnumerator execute()
        {
            yield break;
        }
    }
}
