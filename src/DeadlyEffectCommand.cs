/*
 * A sequence effect command for a LethalEffect whose execute ends immediately without doing
 * anything.
 */
using System.Collections;
using solnerex.core.match.commands;
using hydra.match.effects;

public class DeadlyEffectCommand : SequenceEffect<LethalEffect>
{
    [MessageCommandConstructorAttribute]
	public DeadlyEffectCommand(LethalEffect effect) : base(effect)
	{  }

	protected override IEnumerator execute()
	{
		yield break;
	}
}
