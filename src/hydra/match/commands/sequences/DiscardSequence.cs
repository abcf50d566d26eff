/*
 * Plays a card leaving a stack for a pile. The constructor takes the last EntityMovedCommand in
 * the sequence as the primary move. At execution the commands replay in order, and the primary
 * move gets an animation chosen by where the card comes from. Cards from a deck or the opponent's
 * hand get a draw-then-mill reveal, and anything else gets a curve move. None of this applies when
 * animation is off, the card sits in a support area, or it is an enchant-unit item on a card.
 * After all commands, a death HUD effect plays for the destination owner's side.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal;
using cardinal.match.UI;
using cardinal.src.match.commands;
using cardinal.src.match.sequences;
using UnityEngine;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.match.commands.messageCommands;
using hydra;
using hydra.enums;

namespace hydra.match.commands.sequences
{
	/// <summary>
	/// Move a card from a stack (hand/deck/board) to a limbo/pile
	/// </summary>
	public class DiscardSequence : CardinalSequence
	{
		public readonly EntityMovedCommand PrimaryMove;
		public bool AnimateMove = true;
		
		[SequenceCommandConstructor("Discard")]
		public DiscardSequence(SequenceID id, string name, IList<Command> sequence)
		: base(id, name, sequence)
		{
			// Scans backward and stops at the first hit, so with several moves the last one wins.
			for(int i = sequence.Count-1; i >= 0 && PrimaryMove == null; --i)
			{
				Command command = sequence[i];
				PrimaryMove = command as EntityMovedCommand;
			}

			// Only logged; construction still completes.
			if (PrimaryMove == null)
			{
				Debug.LogError("Discard does not contain a primary move.");
			}
		}

		protected override IEnumerator executeSequence()
		{
			
			HydraMatchData match = HydraMatchData.Find();
			EntityComponent entity = match.Entities.All[PrimaryMove.EntityID];
			EntityComponent destination = match.Entities.All[PrimaryMove.DestinationID];
			HydraCardTypeData cardTypeData = null;
			// Both flags are read before any command runs, so they describe the card's parent
			// before the move.
			bool isSupportCard = EntityUtil.IsSupportArea(entity.Parent);
			bool isItemInPlay = entity.TryGetOne(out cardTypeData) 
					   && cardTypeData.Is(CardTypes.EnchantUnit)
					   && EntityUtil.IsCard(entity.Parent);
			// The side is decided by who owns the destination, not the card.
			bool isPlayerOne = match.Player1AccountID == destination.OwningPlayerID;
			
			for (int i = 0; i < sequence.Count; ++i)
			{
				IEnumerator command = sequence[i];

				// Hack! Skip any move animations if this discard was from a support area since that
				// stuff already happened on the spell move / deletion animation.
				if (AnimateMove && command == PrimaryMove && !isSupportCard && !isItemInPlay)
				{
					// draw/mill separate because hands are built differently than all other cards

					if (EntityUtil.IsDeck(entity.Parent))
					{
						CardPresentArea mainArea = 
							isPlayerOne ? 
							match.Player1PresentRight :
							match.PresentCenter;

						AnimationClip sideAnim = 
							isPlayerOne ?
							CardAnimations.Get().FastPlayerDrawPresent : 
							CardAnimations.Get().FastOpponentDrawPresent;

						// If the card is not yet introduced, the EntityIntroducedCommand for the
						// same entity is chained in front of the reveal.
						Command introCommand = !entity.Introduced ? sequence.FirstOrDefault(comm => ((comm as EntityIntroducedCommand) != null && ((EntityIntroducedCommand)comm).EntityID == PrimaryMove.EntityID)) : null;
						command = introCommand == null ?
													new DrawThenMill(entity, mainArea, (Command)command, isPlayerOne, null, sideAnim) :
													introCommand.Then(new DrawThenMill(entity, mainArea, (Command)command, isPlayerOne, null, sideAnim));

					}
					else if (!isPlayerOne && EntityUtil.IsHand(entity.Parent))
					{
				
						// Opponent hand discards reveal at the centre using the hand-to-centre
						// curve; player-one hand discards fall through to the generic move below.
						CardPresentArea mainArea = match.PresentCenter;

						var matchCurves = Finder.FindOrThrow<MatchCurves>();
						var anim = matchCurves.GetCurve(MatchCurves.EndPoint.Player2Hand, MatchCurves.EndPoint.PresentCenter).Curve;

						Command introCommand = !entity.Introduced ? sequence.FirstOrDefault(comm => ((comm as EntityIntroducedCommand) != null && ((EntityIntroducedCommand)comm).EntityID == PrimaryMove.EntityID)) : null;
						command = introCommand == null ?
													new DrawThenMill(entity, mainArea, (Command)command, isPlayerOne, null, anim) :
													introCommand.Then(new DrawThenMill(entity, mainArea, (Command)command, isPlayerOne, null, anim));
						
					}
					else
					{
						MoveAnimations moveAnims = MoveAnimations.Find();
						// Both end points are unwrapped with .Value below, which throws if either
						// entity has no end point.
						MatchCurves.EndPoint? originPoint = moveAnims.GetEndPoint(entity.Parent.EntityID);
						MatchCurves.EndPoint? destPoint = moveAnims.GetEndPoint(PrimaryMove.DestinationID);


						// Then runs the move first and the curve animation after it.
						command = command.Then(MoveAnimations.Find().GetAnim(match.Entities.All[PrimaryMove.EntityID].Composition,
						                                                     originPoint.Value,
						                                                     destPoint.Value,
						                                                     MatchCardLayer.GameplayAnimation));
					}

				}

				while (command.MoveNext())
				{
					yield return command.Current;
				}
			}
			
			// Runs once after every command has finished.
			HUDEffects deathEffects = Finder.FindOrThrow<HUDEffects>();
			//Draw discard HUD ball / effect to player / opponent.
			deathEffects.PlayDeath(isPlayerOne);
		}
	}
}
