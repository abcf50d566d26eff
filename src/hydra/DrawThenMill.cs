using System.Collections;
using System.Collections.Generic;
using hydra.tutorials.commands;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace hydra
{
	/// <summary>
	/// A card that goes from its pile straight on to another (drawn into a full hand, milled from
	/// the deck or discarded from hand): it flies to the present area and is shown there, the fail
	/// feedback (if any) tells why, then the move runs and the card flies from the present area to
	/// where the move put it.
	/// </summary>
	public class DrawThenMill : Command
	{
		private readonly EntityComponent card;
		private readonly CardPresentArea presentArea;
		private readonly Command move;
		private readonly string failFeedback;
		private readonly AnimationClip presentCurve;

		/// <summary>
		/// Without a presentCurve, the curve from the card's pile to the present area is used.
		/// </summary>
		public DrawThenMill(EntityComponent card, CardPresentArea presentArea, Command move, bool player1, string failFeedback, AnimationClip presentCurve = null)
		{
			this.card = card;
			this.presentArea = presentArea;
			this.move = move;
			this.failFeedback = failFeedback;
			this.presentCurve = presentCurve;
		}

		protected override IEnumerator execute()
		{
			MoveAnimations moves = MoveAnimations.Find();
			CardAnimations cardAnims = CardAnimations.Get();
			MatchCurves.EndPoint? present = moves.GetEndPoint(presentArea);

			AnimationClip toPresent = presentCurve ?? moves.Curves.GetCurve(moves.GetEndPoint(card.Parent.EntityID).Value, present.Value).Curve;
			Command show = new PlayCardAnimation(cardAnims.GetMoveAnimation(MatchCardLayer.GameplayAnimation,
				SampleUtil.GetCards(MatchCardLayer.GameplayAnimation), card.Composition, toPresent));
			presentArea.Card = card.Composition;
			while (show.MoveNext())
			{
				yield return show.Current;
			}

			if (failFeedback != null)
			{
				Command feedback = new FailFeedbackCommand(new LocalizedString(failFeedback));
				while (feedback.MoveNext())
				{
					yield return feedback.Current;
				}
			}

			// The card is sampled where the present area shows it, before the move takes it away.
			IDictionary<DataComposition, VisibilityConfiguration> shown = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
			presentArea.Card = null;
			while (move.MoveNext())
			{
				yield return move.Current;
			}
			AnimationClip fromPresent = moves.Curves.GetCurve(present.Value, moves.GetEndPoint(card.Parent.EntityID).Value).Curve;
			Command mill = new PlayCardAnimation(cardAnims.GetMoveAnimation(MatchCardLayer.GameplayAnimation, shown, card.Composition, fromPresent));
			while (mill.MoveNext())
			{
				yield return mill.Current;
			}
		}
	}
}
