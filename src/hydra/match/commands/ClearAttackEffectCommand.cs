/*
 * A sequence effect command for a ClearAttackEffect whose execute finishes immediately and does
 * nothing.
 */
using System.Collections;
using solnerex.core.match.commands;
using solnerex.core.match.effects;

namespace hydra.match.commands
{
    public class ClearAttackEffectCommand : SequenceEffect<ClearAttackEffect>
    { 
        [MessageCommandConstructorAttribute]
    	public ClearAttackEffectCommand(ClearAttackEffect effect) : base(effect)
    	{  }

    	protected override IEnumerator execute()
    	{
    		yield break;
    	}
    }
}
