using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using solnerex.core.data.providers;
using hydra;
using hydra.attributes;
using hydra.enums;
using cardinal.src.match.effects;
using UnityEngine;
using cardinal.src.audio.commands;
using cardinal.src;
using solnerex.core.ids;
using solnerex.core.data;
using solnerex.core.account;


namespace hydra.match.commands.sequences
{
	/// <summary>
	/// Plays a reaction card: it is held over the surge pile, flown along its move curve and then
	/// presented.
	/// </summary>
	public class GhostBusterSequence : CardinalSequence
	{
		private readonly EntityIntroducedCommand PrimaryIntro;
		private EntityID destination;
		private PlayVoiceover prophecyVO;
		
		
		[SequenceCommandConstructor("GhostBuster")]
		public GhostBusterSequence(SequenceID id, string name, IList<Command> sequence)
		: base(id, name, sequence)
		{
			// Find the primary intro, the first introduce command.
			for (int i = 0; i < sequence.Count; ++i)
			{
				Command command = sequence[i];
				if (command is EntityIntroducedCommand)
				{
					PrimaryIntro = command as EntityIntroducedCommand;
					break;
				}
			}
		}
		
		protected override System.Collections.IEnumerator executeSequence()
		{
			HydraMatchData match = DataProvider.Get<HydraMatchData>();
			CardPresentArea presentArea = match.PresentCenter;
			
			// Snaps the card onto the surge start pile of the side it came from, so the curve
			// animation starts from there.
			EntityID ownedSurgePileID = null;
			
			for (int i = 0; i < sequence.Count; ++i)
			{
				Command command = sequence[i];
				
				// for the move, snap to the surge pile and animate along the move curve
				EntityMovedCommand move = command as EntityMovedCommand;
				if (move != null)
				{
					destination = move.DestinationID;

					//find out if they are player one
					EntityComponent oldParent = match.Entities.All[move.EntityID].Parent;
					bool player1 = oldParent.OwningPlayerID == match.Player1AccountID;
					if(!player1)
						HydraSelectionControl.Get().SignalPlayer2ReactionStarted();
					
					//hold entity over surge start pile
					ownedSurgePileID = (!player1)
						? match.Entities.Player2.SurgeStartPile.EntityID
							: match.Entities.Player1.SurgeStartPile.EntityID;
					
					EntityMovedCommand snapToSurge = new EntityMovedCommand(move.EntityID, ownedSurgePileID);
					while(snapToSurge.MoveNext())
					{
						yield return snapToSurge.Current;
					}
					
					//find curve we are animating along
					MoveAnimations moveAnims = MoveAnimations.Find();
					MatchCurves.EndPoint? start, end;
					moveAnims.GetEndPoints(move, out start, out end); 
					MatchCurve matchCurve = moveAnims.Curves.GetCurve(start.Value, end.Value);
					command = new AnimateSingleEntityMoveCommand(move, matchCurve.Curve);
					
					if (end == MatchCurves.EndPoint.Player1ReactionPile || end == MatchCurves.EndPoint.Player2ReactionPile)
					{
						// special handling for prophecy crystal burst
						var matchModel = DataProvider.Get<MatchModel>();
						var isTutorialDraft = player1 && (matchModel.MatchType == MatchType.SoloDraft || matchModel.MatchType == MatchType.PvPDraft);
						if (isTutorialDraft)
						{
							var staminaData = match.Entities.Player1.Player.GetOne<StaminaData>();
							// The voice line index is the missing stamina, capped at 3. For
							// example, with a max of 7 and a current of 2 the difference is 5,
							// which gives Prophecy_3.
							var resourceVORange = Mathf.Min(staminaData.Max - staminaData.Current, 3);
							prophecyVO = new PlayVoiceover(string.Format("Prophecy_{0}", resourceVORange));
							// The voiceover is started on its own and not awaited, so it overlaps
							// the move.
							Finder.FindOrThrow<CommandExecutor>().Execute(prophecyVO);
						}
						command = new ExecuteParallel(command,
							new PlayMatchEffect(MatchEffects.GetConfig("prophecyBurst"),
								(player1) ? match.Entities.Player1.Player : match.Entities.Player2.Player));
					}
				}
				
				// once we're authorized to present the card, take it off of the orientation line and
				// snap it to the present area.
				if (command == PrimaryIntro)
				{
					
					EntityComponent entity = match.Entities.All[PrimaryIntro.EntityID];
					EntityComponent parent = entity.Parent;
					bool player1 = parent.OwningPlayerID == match.Player1AccountID;

                    // Player 1's own reaction is covered and stingered; an opponent's reaction is
                    // presented center and then unpresented to the move's destination.
                    if (player1)
                    {
                        bool isReaction = IntroduceIsReaction(PrimaryIntro);
                        Command reactionCommand = (isReaction) ?
                                                  new ExecuteParallel(command, new PopStinger(StartPresentCommand.Stinger.P1_Reaction)) : command;
                        command = new ExecuteSerial(new PlayMatchEffect(MatchEffects.GetConfig("reactionCover"), entity), reactionCommand);
                    }
					
					else
						command = new ExecuteSerial(command,
							new StartPresentCommand(entity, presentArea),
							new UnpresentCommand(presentArea, destination));
				}
				
				while (command.MoveNext())
				{
					yield return command.Current;
				}
			}
		}


        /*
         * Determines if the introduced card is a "ghostbuster"/instant/reaction card, which 
         * is checked by checking if keyword list contians "reaction"
         * 
         * WARNING: When new keywords are added, the indexing on this will need to be updated.
         * By default, the index for the reaction keyword is 0
         */        
        private bool IntroduceIsReaction(EntityIntroducedCommand introduce)
        {
            bool result = false;

            // Any position in the keyword list matches; a null list means the card is not a
            // reaction.
            Keywords[] keywordList = introduce.Attributes.GetAttribute<Keywords[]>(HydraAttributes.HydraKeywordList).Value;
            if (keywordList != null)
            {
                for (var i = 0; i < keywordList.Length; ++i)
                {
                    if (keywordList[i] == Keywords.Prophecy)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
	}
}
