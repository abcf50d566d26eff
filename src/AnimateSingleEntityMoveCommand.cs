using System.Collections;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using UnityEngine;

/// <summary>
/// Moves one entity in the match data and flies its card along the given clip from where it was
/// shown to its new parent.
/// </summary>
public class AnimateSingleEntityMoveCommand : Command
{
	private readonly EntityMovedCommand move;
	private readonly AnimationClip curve;

	public AnimateSingleEntityMoveCommand(EntityMovedCommand move, AnimationClip curve)
	{
		this.move = move;
		this.curve = curve;
	}

	protected override IEnumerator execute()
	{
		HydraMatchData match = HydraMatchData.Find();
		EntityComponent entity = match.Entities.All[move.EntityID];
		// The animation samples the card where it is now, before the move changes its parent.
		CardPathsAnimation anim = CardAnimations.Get().GetMoveAnimation(MatchCardLayer.GameplayAnimation, entity,
			entity.Parent, match.Entities.All[move.DestinationID], curve);
		while (move.MoveNext())
		{
			yield return move.Current;
		}
		Command play = new PlayCardAnimation(anim);
		while (play.MoveNext())
		{
			yield return play.Current;
		}
	}
}
