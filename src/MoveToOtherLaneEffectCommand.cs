using System.Collections;
using solnerex.core.match.commands;

/// <summary>
/// Plays nothing itself: its MoveToOtherLaneSequence animates the source's move.
/// </summary>
public class MoveToOtherLaneEffectCommand : SequenceEffect<MoveToOtherLaneEffect>
{
	[MessageCommandConstructorAttribute]
	public MoveToOtherLaneEffectCommand(MoveToOtherLaneEffect effect) : base(effect)
	{
	}

	protected override IEnumerator execute()
	{
		yield break;
	}
}
