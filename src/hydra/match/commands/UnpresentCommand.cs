using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.match;
using UnityEngine;

namespace hydra.match.commands
{
	/// <summary>
	/// Extracted from PresentCommand, so that we can make the unpresent logic be only in charge of hand or reaction transitions,
	/// while the present command can be skippable.
	/// </summary>
	/// <seealso cref="solnerex.core.commands.CommandCI"/>
	public class UnpresentCommand : Command
	{
		readonly EntityID destination;
		public AnimationClip Curve;
		readonly Command command;
		readonly CardPresentArea presentArea;

		public UnpresentCommand(CardPresentArea presentArea, EntityID destination) : this(null, presentArea, destination)
		{
		}

		public UnpresentCommand(Command command, CardPresentArea presentArea, EntityID destination)
		{
			this.command = command;
			this.presentArea = presentArea;
			this.destination = destination;
		}

		protected override IEnumerator execute()
		{
			// The presented card is read from the area itself, so a present has to be set up
			// before this runs.
			if (presentArea.Card == null)
			{
				throw new System.InvalidOperationException("No card to unpresent.");
			}

			EntityComponent presentedCard = presentArea.Card.GetOne<EntityComponent>(); ;
			MoveAnimations anims = MoveAnimations.Find();
			MatchCurves.EndPoint? start = anims.GetEndPoint(presentArea);
			MatchCurves.EndPoint? end = anims.GetEndPoint(destination);
			// The follow-up command runs first, then the area is cleared, then the card moves from
			// the area to the destination; with no command, only clearing and moving happen.
			IEnumerator animation = command
				.Then(() => presentArea.Card = null)
				.Then(anims.GetAnim(presentedCard, start.Value, end.Value, MatchCardLayer.GameplayAnimation));
			while (animation.MoveNext())
			{
				yield return animation.Current;
			}
		}
	}
}
