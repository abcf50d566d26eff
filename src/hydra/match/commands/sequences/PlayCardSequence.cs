/*
 * Plays a card being put into play, either from server sequences or from a local prediction. The
 * constructor scans the child commands for the played card's PlayCardEffect, its come-into-play or
 * discard sequence (PrimaryMove), an optional ability display and an optional portal effect, and
 * finds who controls the newly introduced card. PredictPlay builds a local move sequence and
 * registers it with ClientPrediction. A later server sequence for the same card then sees the card
 * already at its destination and waits for that prediction instead of animating again.
 * executeSequence chooses how PrimaryMove is shown, runs every child in order and holds the
 * ability display until the card has landed.
 */
using cardinal.src.match;
using cardinal.src.match.animations.commands;
using cardinal.src.match.commands.effectCommands;
using cardinal.src.match.commands.misc;
using cardinal.src.match.messages.effects;
using cardinal.src.match.sequences;
using cardinal.src.match.sequences.commands;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.messages;
using solnerex.core.match.sequence;
using hydra.attributes;
using hydra.enums;
using hydra.match.effects;
using hydra.match.messages;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.data;
using solnerex.core.attributes;
using solnerex.core.data.providers;
using solnerex.core.rendererManagement.configData;

namespace hydra.match.commands.sequences {
    public class PlayCardSequence : CardinalSequence {
        /// <summary>
        /// Both flags are read in executeSequence to decide whether the card is presented. They
        /// must be set before playback starts.
        /// </summary>
        public bool IsCreatedRandomCard = false;
        public bool IsCreatedCard = false;
        public bool ShouldPlaySummonSFX = true;
        public readonly Command DisplayAbilityCmd;
        /// <summary>
        /// Set only by the private prediction constructor. It moves the animation onto the underlay
        /// layer.
        /// </summary>
        private readonly bool isPredictPlay;
        /// <summary>
        /// Controller of the card taken from its EntityIntroducedCommand. It stays null when the
        /// card was not introduced in this sequence.
        /// </summary>
        private readonly EntityID newIntroducedOwner;
        private PortalCardEffect portalVFX;
        /// <summary>
        /// Threshold for the arena cost voiceover. A card costing 7 or more qualifies if it does
        /// not already qualify through strength.
        /// </summary>
        private int largeCostAmount = 7;
        /// <summary>
        /// Threshold for the arena strength voiceover. Strength 8 or more takes priority over cost.
        /// </summary>
        private int largeStrengthAmount = 8;
        private PlayVoiceover playLargeCreatureVO;

        public readonly EntityID PlayedCardID;
        public readonly CardTypes PlayedCardType;
        /// <summary>
        /// Either the ComeIntoPlaySequence or DiscardSequence that moves the played card, or, for
        /// predictions, the locally built move. Playback waits on its Completed flag before
        /// finishing.
        /// </summary>
        public readonly Command PrimaryMove;
        private readonly EntityID destinationID;

        [SequenceCommandConstructor("EnchantUnitIntroduce")]
        [SequenceCommandConstructor("SpellIntroduce")]
        [SequenceCommandConstructor("EnchantmentIntroduce")]
        [SequenceCommandConstructor("CreatureIntroduce")]
        public PlayCardSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence) {
            PrimaryMove = null;
            DisplayAbilityCmd = null;

            foreach (Command child in sequence) {
                // The check runs at the top of the next iteration. So the loop only stops once
                // both commands have been found, and any later ComeIntoPlay or Discard match
                // overwrites PrimaryMove until then.
                if (DisplayAbilityCmd != null && PrimaryMove != null) {
                    break;
                }

                if (child is DisplayAbilityCommand) {
                    DisplayAbilityCmd = child;
                    continue;
                } else if (child is PortalCardEffectCommand) {
                    // The setter keeps only the first portal effect and logs a warning for any
                    // later ones.
                    PortalVFX = ((PortalCardEffectCommand)child).Effect;
                    continue;
				}

                // Until the PlayCardEffect is seen, the played card is unknown, so move sequences
                // found before it are ignored.
                if (PlayedCardID == null) {
                    var effect = child as SequenceEffect<PlayCardEffect>;
                    if (effect != null) {
                        PlayedCardID = effect.Effect.Source;
                        PlayedCardType = effect.Effect.CardType;
                        continue;
                    }
                } else { //played card id isn't null

                    var entityCommand = child as ComeIntoPlaySequence;
                    if (entityCommand != null && entityCommand.PrimaryMove.EntityID == PlayedCardID) {
                        PrimaryMove = entityCommand;
                        destinationID = entityCommand.PrimaryMove.DestinationID;
                    }

                    //play card sequence discards when it is fizzling.
                    var discardCommand = child as DiscardSequence;
                    // A fizzling card is discarded instead of entering play, so its discard
                    // becomes the primary move and its destination is the discard pile.
                    if (discardCommand != null && discardCommand.PrimaryMove.EntityID == PlayedCardID) {
                        PrimaryMove = discardCommand;
                        destinationID = discardCommand.PrimaryMove.DestinationID;
                    }
                }
            }

            // A second full pass, because the introduce command may sit anywhere in the list
            // relative to the PlayCardEffect.
            foreach (Command command in sequence) {
                var introduced = command as EntityIntroducedCommand;
                if (introduced != null && introduced.EntityID == PlayedCardID) {
                    this.newIntroducedOwner = introduced.Attributes.GetAttribute<EntityID>(HydraAttributes.HydraControllingPlayer).Value;
                    break;
                }
            }
            
        }

        /// <summary>
        /// Chains to the public constructor with a single command so the base setup runs, then
        /// overwrites the fields that the scan would otherwise have filled.
        /// </summary>
        private PlayCardSequence(EntityID card, CardTypes cardType, EntityID destination, Command PrimaryMove) : this(null, "PredictPlay", new Command[] { PrimaryMove }) {
            PlayedCardID = card;
            this.destinationID = destination;
            PlayedCardType = cardType;
            this.PrimaryMove = PrimaryMove;
            this.isPredictPlay = true;
        }

        /// <summary>
        /// Write-only. The first non-null effect wins, and later assignments only log a warning.
        /// </summary>
        public PortalCardEffect PortalVFX {
            set {
                if (portalVFX == null) {
					portalVFX = value;
				} else {
					Debug.LogWarning("Received extraneous PortalCardEffect in PlayCardSequence!");
				}
            }
        }

        /// <summary>
        /// A portal effect with an empty or null VfxName counts as absent. The summon and
        /// create-effect branches then behave as if there were no portal.
        /// </summary>
        private bool hasPortalFX {
            get { return portalVFX != null && !String.IsNullOrEmpty(portalVFX.VfxName); }
        }

        /// <summary>
        /// Looks the card up in the selection model's entities, not in match data. The prediction
        /// is built before the server confirms the play.
        /// </summary>
        public static PlayCardSequence PredictPlay(EntityID entity, EntityID destination) {
            var selectionModel = Finder.FindOrThrow<HydraMatchMessageConsumer>().SelectionModel;
            var hydraEntities = selectionModel.Entities;
            EntityComponent played = hydraEntities[entity];


            List<Command> moves = new List<Command>();

            var predictedMove = new EntityMovedCommand(entity, destination);
            moves.Add(predictedMove);

            // The move is paired with InPlay set to true, so the predicted card behaves as in play
            // until the server sequence arrives.
            moves.Add(new AttributeModifiedCommand(entity, HydraAttributes.InPlay.Factory(true)));

            PlayCardSequence sequence = new PlayCardSequence(entity, CardUtil.CardType(played).Value, destination, new ExecuteSerial(moves));

            // Registering here lets a later server PlayCardSequence for this card detect the
            // prediction and wait for it in executeSequence.
            Finder.FindOrThrow<ClientPrediction>().StartPredictPlay(sequence);

            return sequence;
        }

        public bool IsPlayer1 { get; private set; }
        protected override IEnumerator executeSequence() {
            var match = DataProvider.Get<HydraMatchData>();
            

            var playedCard = match.Entities.All[PlayedCardID];
            HydraCardSoundPack.Preload(playedCard);

            var destination = match.Entities.All[destinationID];
            // When the card was introduced in this sequence, its new controller's owner decides
            // the side. Otherwise the card's current controller does.
            if (newIntroducedOwner != null) {
                IsPlayer1 = match.Entities.All[newIntroducedOwner].OwningPlayerID == match.Player1AccountID;
            } else {
                IsPlayer1 = playedCard.GetOne<ControllingPlayerData>().ControllingPlayerID == match.Player1AccountID;
            }

            // Pending local interaction state is cleared when the opponent plays.
            if (!IsPlayer1) {
                match.InteractionModel.Clear(false);
			}


            // True when the card already sits at its destination, for example because a local
            // prediction moved it there before this sequence ran.
            var mightHaveBeenPredicted = playedCard.Parent.EntityID == destinationID;

            // Worked cases: a card leaving the discard pile is presented unless it is already at
            // its destination. Player1's own play is presented only for a random created card. An
            // opponent's ordinary card (IsCreatedCard false) is presented, but an opponent's
            // non-random created card is not.
            bool doPresent = false;
            if (playedCard.Parent.IsDiscard()) {
                doPresent = !mightHaveBeenPredicted;
            } else if (IsPlayer1) {
                doPresent = IsCreatedRandomCard;
            } else {
                doPresent = !IsCreatedCard || IsCreatedRandomCard;
            }

            bool isPresentCommand = false;
            for (int i = 0; i < sequence.Count; i++) {
                var childCommand = sequence[i];

                if (childCommand == PrimaryMove) {
                    // The primary move is still executed after the wait, but with no animation,
                    // because the prediction already showed it.
                    if (mightHaveBeenPredicted && !doPresent) { //Skip
                        var clientPrediction = Finder.FindOrThrow<ClientPrediction>();
                        Debug.Log("Predict Play assumed, skipping PlayCard");
                        while (clientPrediction.IsPredictingPlayForEntity(PlayedCardID))
                            yield return null;
                    } else {
                        MoveAnimations moveAnimations = MoveAnimations.Find();
                        MatchCurves.EndPoint? startPoint = moveAnimations.GetEndPoint(playedCard.Parent.EntityID);
                        MatchCurves.EndPoint? end = moveAnimations.GetEndPoint(destinationID);

                        #region playCard Refactoring
                        //summon
                        if (PlayedCardType == CardTypes.Creature && !hasPortalFX && startPoint.HasValue && startPoint.Value.IsCreatedCardArea() && !(end.HasValue && end.Value.IsSupportArea())) {
                            childCommand = new KabbageAnimateMove(childCommand, context, PlayedCardID, destinationID);
                            if (this.ShouldPlaySummonSFX) {
                                PlaySummonSoundCommand playSummonSound = new PlaySummonSoundCommand(playedCard, null);
                                while (playSummonSound.MoveNext()) {
                                    yield return playSummonSound.Current;
                                }
                            }
                        }
                        //cast gung ho
                        else if (PlayedCardType == CardTypes.Spell && !IsPlayer1) {
                            KabbagePresentMove anim = new KabbagePresentMove(match.Player2PresentRight, childCommand, context, PlayedCardID, destinationID);
                            childCommand = new Noop();
                            CommandUtil.Execute(anim);
                            while (anim.Presenting) {
                                yield return null;
                            }
                        } else {
                            // EnchantUnit is skipped here because its summon sound plays at the
                            // very end, after PrimaryMove completes.
                            if (ShouldPlaySummonSFX && PlayedCardType != CardTypes.EnchantUnit) { //for enchant unit sequences that play before introduce, specific handling required
                                            PlaySummonSoundCommand playSummonSound = new PlaySummonSoundCommand(playedCard, null);
                                while (playSummonSound.MoveNext()) {
                                    yield return playSummonSound.Current;
                                }
                            }

                            //GUARD
                            if (playedCard.Introduced && PlayedCardType == CardTypes.Creature && 
                                playedCard.GetOne<HydraKeywordData>().Has(Keywords.Guard)) {
                                // The protector sound is appended after the move, so it plays once
                                // the guard creature has landed.
                                childCommand = new ExecuteSerial(childCommand, new PlaySoundCommand("Fx_protector"));
                            }
	                            
                            var matchModel = DataProvider.Get<MatchModel>();
                            // Voiceover only plays in draft match types (solo or PvP). It is fired
                            // off and not awaited.
                            var shouldPlayArenaVO = matchModel.MatchType == MatchType.SoloDraft || matchModel.MatchType == MatchType.PvPDraft;
                            if (shouldPlayArenaVO) {
                                playArenaVO(playedCard);
                            }

                            bool isDiscard = destination.IsDiscard();
                            if (isDiscard) {
                                // Dissolve wraps the move, so the discard visual is built around
                                // the card's movement.
                                childCommand = new DissolveCardCommand(playedCard, childCommand);
                            }

                            // Creatures entering from outside the created-card area get a create
                            // effect wrapped around the move.
                            if (PlayedCardType == CardTypes.Creature && !hasPortalFX && !startPoint.Value.IsCreatedCardArea()) {
                                childCommand = new CreateEffectCommand(playedCard, childCommand);
                            }

                            if (doPresent) {
                                var presentArea = getPresentArea(playedCard, destination, match);
                                // The present command takes over the move, plus the portal effect
                                // if any, and shows the card in the area chosen by getPresentArea.
                                Command present = new PresentCommand(playedCard, destinationID, presentArea, childCommand, portalVFX);
                                childCommand = present;

                                // An enchantment that is not yet introduced gets a trap override
                                // on its render mode while presented.
                                if (playedCard.Introduced == false && PlayedCardType == CardTypes.Enchantment) {
                                    playedCard.GetOne<HydraRenderModeData>().SetTrapOverride();
                                }

                                // Marks that the ability display should run right after the
                                // presentation instead of after all children.
                                isPresentCommand = true;
                            } else {
                                // Predicted plays animate on the underlay layer. A missing end
                                // point gives a Noop animation.
                                Command anim = startPoint.HasValue && end.HasValue ? moveAnimations.GetAnim(playedCard, startPoint.Value, end.Value, isPredictPlay ? MatchCardLayer.UnderlayGameplayAnimation : MatchCardLayer.GameplayAnimation) : new Noop();

                                if (isDiscard) {
                                    // The move animation for a discard runs asynchronously, so it
                                    // does not hold up the following commands.
                                    anim = anim.AsAsync();
                                }

                                if (hasPortalFX) {
                                    // With a portal effect, the card is hidden under that effect
                                    // while the move animation runs.
                                    anim = new ExecuteParallel(anim, new HideCardCommand(playedCard, portalVFX.VfxName));
                                }

                                childCommand = new ExecuteSerial(childCommand, anim);
                            }
                        }

                        #endregion
                    }
                }

                // The ability display is skipped in its list position so it can run after the card
                // animation.
                if (childCommand != DisplayAbilityCmd) {
                    while (childCommand.MoveNext()) {
                        yield return childCommand.Current;
                    }
                }

                //show ability after animation finishes that way player gets notification of what creature is doing.
                if (isPresentCommand && DisplayAbilityCmd != null) {
                    while (DisplayAbilityCmd.MoveNext()) {
                        yield return DisplayAbilityCmd.Current;
                    }
                }
            }

            //done with card do out if not present command.
            if (!isPresentCommand && DisplayAbilityCmd != null) {
                while (DisplayAbilityCmd.MoveNext()) {
                    yield return DisplayAbilityCmd.Current;
                }
            }

            // Waits for PrimaryMove to finish even if it was started asynchronously, so the
            // sequence never ends before the card lands.
            while (!PrimaryMove.Completed) {
                yield return null;
            }

            if (this.ShouldPlaySummonSFX && PlayedCardType == CardTypes.EnchantUnit) { //for enchant unit sequences that play before introduce, specific handling required
                PlaySummonSoundCommand playSummonSound = new PlaySummonSoundCommand(playedCard, null);
                foreach (var step in playSummonSound) {
                    yield return step;
                }
            }
        }

        private void playArenaVO(EntityComponent playedCard) {
            // Worked case: strength 5 and cost 9 skips the strength branch and plays the
            // large-cost line. Strength 8 plays one of two large-creature lines, chosen at random.
            var str = playedCard.GetOne<HydraStrength>().Value;
            if (str != null && str >= largeStrengthAmount) {
                var randNum = UnityEngine.Random.value;
                var numberedVO = "1";
                // Random.value lies in the range 0 to 1, so each of the two voiceover lines is
                // picked about half the time.
                if (randNum > 0.5) {
                    numberedVO = "2";
                }
                playLargeCreatureVO = new PlayVoiceover(String.Format("Play_Large_Creature_{0}", numberedVO));
                // Executed through the shared executor without waiting. The sequence continues
                // while the voiceover plays.
                Finder.FindOrThrow<CommandExecutor>().Execute(playLargeCreatureVO);
            } else {
                var cost = playedCard.GetOne<HydraCost>().Value;
                if (cost != null && cost >= largeCostAmount) {
                    playLargeCreatureVO = new PlayVoiceover(String.Format("Play_Large_Cost_Card"));
                    Finder.FindOrThrow<CommandExecutor>().Execute(playLargeCreatureVO);
                }
            }
        }

        private static CardPresentArea getPresentArea(EntityComponent presentedEntity, EntityComponent destination, HydraMatchData match) {
            var presentArea = match.PresentCenter;

            // A card destination, such as a unit being enchanted, is swapped for its container, so
            // the lane or support area decides the side.
            if (destination.IsCard()) {
                destination = destination.Parent;
            }
            var localPlayerDestination = destination.OwningPlayerID == match.Player1AccountID;

            // An opponent card that comes from the reaction pile stays centred, whatever its
            // destination lane.
            if (localPlayerDestination == false && (presentedEntity.Parent.IsReactionPile())) {
                presentArea = match.PresentCenter;
            } else if (destination.IsLane1() || destination.IsLeftSupportArea()) {
                // Lane 1 and the left support area map to the left present area of the
                // destination's owner. Lane 2 and the right support area map to the right. Any
                // other destination stays centred.
                presentArea = localPlayerDestination ? match.Player1PresentLeft : match.Player2PresentLeft;
            } else if (destination.IsLane2() || destination.IsRightSupportArea()) {
                presentArea = localPlayerDestination ? match.Player1PresentRight : match.Player2PresentRight;
            }

            return presentArea;
        }
    }
}
