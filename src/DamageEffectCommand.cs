/*
 * A sequence effect command for a DamageEffect whose execute ends immediately without doing
 * anything.
 */
using System.Collections;
using solnerex.core.match.commands;
using hydra.match.effects;

public class DamageEffectCommand : SequenceEffect<DamageEffect>
{
    [MessageCommandConstructorAttribute]
	public DamageEffectCommand(DamageEffect effect) : base(effect)
	{  }

	protected override IEnumerator execute()
	{
		yield break;
	}
}
