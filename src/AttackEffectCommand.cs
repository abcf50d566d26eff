/*
 * A sequence effect command for an AttackEffect whose execute finishes at once and does no work.
 */
using System.Collections;
using solnerex.core.match.commands;
using solnerex.core.match.effects;

public class AttackEffectCommand : SequenceEffect<AttackEffect>
{
    [MessageCommandConstructorAttribute]
    public AttackEffectCommand(AttackEffect effect) : base(effect)
    { }

    protected override IEnumerator execute()
    {
        yield break;
    }
}
