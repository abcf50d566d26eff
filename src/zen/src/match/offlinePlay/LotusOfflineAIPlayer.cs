using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.account;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;
using UnityEngine;
using offlinePlay;
using offlinePlay.offlineEntities;
using solnerex.core.match.selection.messages.outgoing;
using solnerex.core;
using solnerex.core.util;
using zen.enums;
using zen.src.match.offlinePlay.selections;
using zen.attributes;

namespace zen.src.match.offlinePlay
{
	public class LotusOfflineAIPlayer : LotusOfflinePlayer, IOfflineAIPlayer
	{	
		public class AIChoiceData : IEquatable<AIChoiceData> 
		{
			public int rank;
			public EntityID entityID;
			public EntityID targetEntityID = null;
			public TargetInformation[] targetInfo;
			
			//additional identifiers which can be used to uniquely identify an action
			private string entityName = null;
			private int entityGuardians = 0;
			private int entityPetals = 0;

			//special case for flower selection -- we'll put the entityIDs here so that the pick action can adjust to the list if needed
			public bool preferFlowerBecauseWePlayedGuardianOnIt = false;
			public IEnumerable<OfflineEntity> cardsToPlay;
			public CardTypes entityType;
			public int petals;
			
			public AIChoiceData(int r, EntityID eid, TargetInformation[] ti, OfflineMatch match)
			{
				rank = r;
				entityID = eid;
				targetInfo = ti;

				OfflineEntity ownerEntity = match.Entities[entityID].Parent;

				entityName = (string)ownerEntity.GetAttributeValue<LocalizableText>(LotusAttributes.Name, new LocalizableText ("???"));
				entityType = ownerEntity.GetAttributeValue<CardTypes> (LotusAttributes.CardType, CardTypes.SpecialPower);
				entityPetals = ownerEntity.GetAttributeValue<int> (LotusAttributes.NumberOfPetals, 0);
			}

			public bool Equals(AIChoiceData other)
			{
				if (ReferenceEquals(other, null)) return false;
					if (ReferenceEquals(this, other)) return true;
					return entityType.Equals(other.entityType) && entityGuardians.Equals(other.entityGuardians) && entityPetals.Equals(other.entityPetals);
			}

			public override int GetHashCode()
			{
				int hashEntityType = entityType.GetHashCode();
				int hashGuardians = entityGuardians.GetHashCode();
				int hashPetals = entityPetals.GetHashCode();
				return hashEntityType ^ hashGuardians ^ hashPetals;
			}	
			
			public override string ToString()
			{
				string rank_color = "";
				if (rank <= 0)
				{
					rank_color = "gray";
				}
				else if (rank < 20)
				{
					rank_color = "yellow";
				}
				else if (rank < 40)
				{
					rank_color = "orange";
				}
				else if (rank < 80)
				{
					rank_color = "orange";
				}
				else if (rank < 90)
				{
					rank_color = "green";
				}
				else
				{
					rank_color = "gray";
				}

				return string.Format("{0} => <color={1}>{2}</color>",entityName,rank_color,rank);
			}
		}

		public class CardDrawData
		{
			public int rank;
			public int petals;
			public int petalsToPull;
			public EntityID entityID;
			
			public CardDrawData(EntityID eid, int p)
			{
				entityID = eid;
				rank = 0;
				petals = p;
				petalsToPull = 0;
			}
		}

		public readonly List<int> TradeValueRestrictions = new List<int>();

		private float difficulty;
		private float dumbness = 0f;
		private float dumbnessIncrement = 0f;
		private float easyBaseDumbness = 0.175f; //Easy
		private float medBaseDumbness = 0.15f; //Medium
		private float maxDumbness = 2f;

		AIChoiceData previousAction;
		CardDrawData previousCardDraw;

		public LotusOfflineAIPlayer(AccountID accountID, string name, int level, int totalPlayers)
			: base(accountID, name, totalPlayers)
		{
			int cardLevelWeight = 0;
			if (level < 3) {
				// Range with int arguments excludes the maximum, so the weight is 1-3, 4-6 or
				// 8-10.
				cardLevelWeight = UnityEngine.Random.Range (1, 4);
			} else if (level < 7) {
				cardLevelWeight = UnityEngine.Random.Range (4, 7);
			} else {
				cardLevelWeight = UnityEngine.Random.Range (8, 11);
			}

			Has (LotusAttributes.Level, cardLevelWeight);
			Has (LotusAttributes.CardType, CardTypes.Trade);

			// Level 0 gives difficulty 1 and level 10 gives 0. Above 0.75 is easy and from 0.5 is
			// medium. Anything stronger keeps a dumbness increment of 0, so it always takes the
			// best choice.
			difficulty = 1f - ((float)level / 10.0f);

			if (difficulty > 0.75f) {
				dumbnessIncrement = easyBaseDumbness;
			} else if (difficulty >= 0.5f) {
				dumbnessIncrement = medBaseDumbness;
			}
		}

		IEnumerator IOfflineAIPlayer.SelectFrom(SelectionMessage selection, OfflineMatch match){	

			// Yielding once first delays the answer by one frame.
			yield return null;

			bool outputHandled = false;

			outputHandled = outputHandled || selection.As<CustomChoiceRequired>(customChoice =>{
					match.Write(Outgoing.CustomChoice(selection, 0));
				});
			
			outputHandled = outputHandled || selection.As<SelectionWithTargetsRequired>(selectionWithTargets => {

				//Can't do System.Linq.Shuffle()...
				List<KeyValuePair<EntityID, TargetInformation[]>> randomTargetMap = selectionWithTargets.TargetMap.ToList();
				//Let's shuffle this up a bit and swing the deck
				ListUtil.Shuffle(randomTargetMap);
				//This is relevant for picking actions
				
				AIChoiceData selectedAction;
				
				int actionsRemaining = GetAttributeValue<int>(LotusAttributes.ActionPoints,0);

				//this comes back to us if it's the second action. we shouldn't analyze things more than once.
				if(actionsRemaining==2){
					previousAction = null;
					previousCardDraw = null;
				}

				var lotusMatch = match as LotusOfflineMatch;
				// The garden is keyed by petal count. Each value is the key minus the Petal
				// children, so for a 5-petal flower holding 2 petals it is 3 slots still open.
				Dictionary<int, int> petalsNeededPerFlower = lotusMatch.Garden.ToDictionary(flower => flower.Key, flower => (flower.Key - flower.Value.Children.Where (a => a.GetAttributeValue<CardTypes>(LotusAttributes.CardType, CardTypes.Guardian) == CardTypes.Petal).Count()) );
				
				//this could be expensive...
				var deckGroupsByFlower = lotusMatch.Garden.ToDictionary(flower => flower.Key, flower => flower.Value.Children.GroupBy(a=>a.OwningPlayer).Where(a=>a.Key!=null).ToDictionary(a => a.Key, a => a.Sum(guardian => guardian.GetAttributeValue<int> (LotusAttributes.NumberOfGuardians,0))));
				
				Dictionary<int, int> yourGuardiansPerFlower = deckGroupsByFlower.ToDictionary(flower => flower.Key, flower => flower.Value.ContainsKey(this) ? flower.Value[(OfflinePlayerEntity)this] : 0);
				// FirstOrDefault yields 0 when no opponent has guardians on that flower.
				Dictionary<int, int> highestOpponentsGuardiansPerFlower = deckGroupsByFlower.ToDictionary(flower => flower.Key, flower => flower.Value.Where(a=>a.Key!=this).OrderByDescending(a=>a.Value).Select(a=>a.Value).FirstOrDefault());

				// The smallest deck among players sets the game clock, so the last round starts as
				// soon as any deck is empty.
				int cardsLeftInGame = lotusMatch.Players.Min(a=>a.Deck.Children.Count());

				int numOfPlayers = lotusMatch.Players.Count();
				bool isLastRound = cardsLeftInGame == 0;
				bool hasInfiniteGrowth = SpecialPowers.Children.Any(a=>a.GetAttributeValue<SpecialPowerTypes>(LotusAttributes.SpecialPowerType, SpecialPowerTypes.FivePoints)==SpecialPowerTypes.InfiniteGrowth);
				bool hasEnlighnedPath = SpecialPowers.Children.Any(a=>a.GetAttributeValue<SpecialPowerTypes>(LotusAttributes.SpecialPowerType, SpecialPowerTypes.FivePoints)==SpecialPowerTypes.EnlightenedPath);
				bool hasElderGuardian = SpecialPowers.Children.Any(a=>a.GetAttributeValue<SpecialPowerTypes>(LotusAttributes.SpecialPowerType, SpecialPowerTypes.FivePoints)==SpecialPowerTypes.ElderGuardian);
				var inHandCount = Hand.Children.Count ();
				// EnlightenedPath raises the hand limit from 4 to 5. The result can be negative if
				// the hand is already over the limit.
				int emptySlotsInHand = (hasEnlighnedPath ? 5 : 4) - inHandCount;

				OfflineEntity humanPlayer = lotusMatch.HumanPlayers.First ();
				var pointDifference = GetAttributeValue<int>(LotusAttributes.Points, 0) - humanPlayer.GetAttributeValue<int>(LotusAttributes.Points, 0);

				if(selectionWithTargets.TargetType == "AbilitySelection"){					

					// Lower rank is better; the list is later sorted ascending and index 0 is the
					// preferred play. Rank -1 sets a choice aside as a last resort.
					var aiChoices = randomTargetMap.ToDictionary(abilitySelection => abilitySelection, abilitySelection =>{
						OfflineEntity aiCardUsed = match.Entities[abilitySelection.Key];
						OfflineEntity parent = aiCardUsed.Parent;


						EntityListTargetInformation targetInfo = abilitySelection.Value.First() as EntityListTargetInformation;
						AIChoiceData aiChoice = new AIChoiceData(100, abilitySelection.Key, abilitySelection.Value,match);		

						bool isOurAction = aiCardUsed.Parent == this;
	
						//check each card type to see what actions would make sense
						//wildflower
						//we'd rather play cards with more petals 
						//if we want to play cards with a certain petal count, try to play....
						//	cards that we have a remaining slot for
						//	cards that we need but aren't slotted
						if (parent.GetAttributeValue<CardTypes> (LotusAttributes.CardType, CardTypes.Guardian) == CardTypes.Wildflower) {

							int petals = parent.GetAttributeValue<int> (LotusAttributes.NumberOfPetals, 0);	
							int guardians = parent.GetAttributeValue<int>(LotusAttributes.NumberOfGuardians, 0);
							
							//how many slots do we have open?
							int maximumGuardianAmounts = Mathf.Min(targetInfo.ValidTargets.Length,targetInfo.NumberToSelect);
							int extraWorkCheck = 0;
							if(actionsRemaining==1){
								extraWorkCheck = maximumGuardianAmounts;
							}else{
								//with each card, you get two actions. picking points is lame.
								//but you wouldn't do this at the end of the game
								extraWorkCheck = hasInfiniteGrowth ? 7 : 4;
							}

							var slotsRemaining = petalsNeededPerFlower[petals];
							if(extraWorkCheck > slotsRemaining)
								extraWorkCheck = slotsRemaining;

							//how many guardians can I use against this?
							var availableGuardians = Hand.Children.Where (a => a.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0) == petals).OrderByDescending(a => a.GetAttributeValue<int>(LotusAttributes.NumberOfGuardians,0)).Take(extraWorkCheck);
							int guardianAmountCheck = availableGuardians.Count();
							var guardiansValue = availableGuardians.Sum(a => a.GetAttributeValue<int>(LotusAttributes.NumberOfGuardians,0));

							// Positive means the strongest opponent would still lead on this
							// flower after we play our best same-petal guardians. For example,
							// opponent 5, us 1 plus 2 from hand gives 2.
							var guardiansNeeded = highestOpponentsGuardiansPerFlower[petals] - (yourGuardiansPerFlower[petals]+guardiansValue);

							// This is true when the flower has no petals yet, because all of its
							// slots are still open.
							bool needLastSlot = slotsRemaining == petals;

							//big bonus for blocking the opponent
							if(actionsRemaining == 1 && previousAction.preferFlowerBecauseWePlayedGuardianOnIt && previousAction.petals == petals){
								aiChoice.rank = 10;
							//there are times when we don't want to play a wildflower, this indicatesw when that's the case
							}else if(actionsRemaining == 2 && slotsRemaining <= guardianAmountCheck){
								if(guardiansNeeded <= 0)
									aiChoice.rank = 10 - guardians;
								else
									aiChoice.rank = 40 - guardians;
							}else if(actionsRemaining == 1 && slotsRemaining <= maximumGuardianAmounts){
								if(guardiansNeeded <= 0)
									aiChoice.rank = 10 - guardians;
								else
									aiChoice.rank = 40 - guardians;
							}else if(needLastSlot){
								aiChoice.rank = 60 - guardians;
							}else if(petalsNeededPerFlower[petals]-3 >= Mathf.Min(targetInfo.NumberToSelect,targetInfo.ValidTargets.Length)){
								//had a really strong draw and we want to start setting things up
								aiChoice.rank = 65 - guardians;
							}else{ 
								//give it a nothing rating so it doesn't get picked...
								//better to keep things in hand rather than put them away somewhere random
								aiChoice.rank = 90 - guardians;
							}
							return aiChoice;

						} else if (parent.GetAttributeValue<CardTypes> (LotusAttributes.CardType, CardTypes.Petal) == CardTypes.Guardian) {
							//previous logic would place guardians on single petal flowers if the opponent was winning to out-bid. Let's not do this.
							if(parent.Parent == Guardians){
								if(isLastRound){
									//give us cards to play at the end of the game
									aiChoice.rank = -1;
									return aiChoice;
								}else if(difficulty > 0.75f && previousAction!=null && previousAction.entityType == CardTypes.Guardian) {
									//adding dumbness and no effect on dumbness...
									aiChoice.rank = -1;
									return aiChoice;
								}

								IEnumerable<OfflineEntity> validCards = targetInfo.ValidTargets.Select(a=>match.Entities[a]);

								foreach(var card in validCards){

									int petals = card.GetAttributeValue<int> (LotusAttributes.NumberOfPetals, 0);

									// Open slots on this flower: its petal count minus the Petal
									// children under it.
									int remainingSlots = petals - card.Children.Where(a=>a.GetAttributeValue<CardTypes>(LotusAttributes.CardType, CardTypes.Guardian)==CardTypes.Petal).Count();

									//if your non-guardian guardians can push you over the edge, pick this one
									int yourGuardians = yourGuardiansPerFlower[petals] - highestOpponentsGuardiansPerFlower[petals];
									bool opponentHasGuardians = highestOpponentsGuardiansPerFlower[petals] > 0;

									//try to block opponents on their winning lilies
									int guardiansToAdd = 0;
									IEnumerable<OfflineEntity> cardsToPlay = null;

									if(actionsRemaining == 2){
										var possibleCards = Hand.Children.Where (a => a.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0) == petals);
										var possibleCardCount = possibleCards.Count();
										// Without InfiniteGrowth at most two same-petal cards are
										// counted. The cheapest guardians are used first, so the
										// stronger ones stay in hand.
										if(possibleCardCount>2 && !hasInfiniteGrowth){
											possibleCardCount=2;
										}

										cardsToPlay = possibleCards.OrderBy(a=>a.GetAttributeValue<int>(LotusAttributes.NumberOfGuardians,0)).Take(possibleCardCount);	//far fewer cards on second action

										if(possibleCardCount >= remainingSlots){
											guardiansToAdd += cardsToPlay.Sum(a=>a.GetAttributeValue<int>(LotusAttributes.NumberOfGuardians,0));
										}
									}

									// The card is chosen when our lead plus the guardians we could
									// add is positive and the lead is within one of the open
									// slots. Its target and the cards to follow up with are then
									// stored for the second action.
									if(yourGuardians+guardiansToAdd>0 && Mathf.Abs(yourGuardians-remainingSlots)<=1){
										aiChoice.targetEntityID = card.EntityID;
										aiChoice.petals = petals;
										aiChoice.preferFlowerBecauseWePlayedGuardianOnIt = true;
										aiChoice.cardsToPlay = cardsToPlay;

										// If an opponent already has guardians here the flower is
										// contested, so it ranks 50, ahead of 80 for an
										// uncontested one.
										if(opponentHasGuardians)
											aiChoice.rank = 50;
										else
											aiChoice.rank = 80;
										return aiChoice;
									}

								}
							}else{
								//no guardians on top of our guardians.
								aiChoice.rank = -1;
								return aiChoice;
							}

						//discard/trade/specialpowers
						} else if(isOurAction) {
							if(isLastRound){
								aiChoice.rank = -1;
								return aiChoice;
							}else if(actionsRemaining==2){//first action really high priority.
								aiChoice.rank = 70;
								return aiChoice;
							}else if(previousAction.entityType == CardTypes.Trade){
								aiChoice.rank = 100;
							}else{
								aiChoice.rank = 80;
							}
							return aiChoice; 
						}
						//otherwise we don't have a reason to play it (it's past the first action for instance)
						aiChoice.rank = 100; //we don't need it, keep our drawn cards
						return aiChoice; 
					}).Values.ToList();

					//pull out our not-so-good choices and we'll pick from those if needed
					var lastResortsChoices = aiChoices.Where (a => a.rank == -1).ToList();
					// Equality and hashing use only entityType, entityGuardians and entityPetals,
					// so Distinct keeps the first of each matching card kind. That survivor is
					// also the lowest rank, because OrderBy runs before it.
					aiChoices = aiChoices.Where(a => a.rank != -1).OrderBy(a=>a.rank).Distinct().ToList();

					UnityEngine.Debug.Log ("<color=green>[LotusOfflineAIPlayer]</color> " + this + " contemplating options: " + aiChoices.Select(a=>a.ToString()).JoinString(", "));

					if(aiChoices.Count>0){
						int pickANumber = 0;
						// dumbness only grows, by dumbnessIncrement after each ranked pick, up to
						// maxDumbness. Its floor is the index into the list sorted best-first, so
						// with the easy increment 0.175 the bot starts taking the second-best
						// choice after six picks (6 * 0.175 = 1.05).
						pickANumber = Mathf.FloorToInt (dumbness);

						// When a weaker bot trails the human by enough, it plays its best choice
						// this time. Easy needs a gap of more than 10 points, medium any gap.
						// dumbness still rises either way.
						if(difficulty > 0.75f) {
							if(pointDifference < -10) {
								pickANumber = 0;
							}

						} else if(difficulty >= 0.5f) {
							if(pointDifference < 0) {
								pickANumber = 0;
							}

						}

						dumbness += dumbnessIncrement;
						if(dumbness > maxDumbness) {
							dumbness = maxDumbness;
						}

						// This clamp keeps the index valid when fewer distinct choices remain than
						// floor(dumbness); with maxDumbness 2 it is at most 2.
						if(pickANumber >= aiChoices.Count) {
							pickANumber = aiChoices.Count - 1;
						}

						selectedAction = aiChoices [pickANumber];
					}else{
						UnityEngine.Debug.Log("<color=green>[LotusOfflineAIPlayer]</color> Picking an item from the Last Resorts list! This is not a bug, we just don't have any better plays.");
						// Reaching here needs every choice to have rank -1. A target map with no
						// entries would make this index throw.
						selectedAction = lastResortsChoices[0];
					}

					previousAction = selectedAction;


				}else{
					//pick randomly, we don't care about randomness when they're moving the cards around
					AIChoiceData random = new AIChoiceData(0, randomTargetMap.First().Key, randomTargetMap.First().Value, match);
					selectedAction = random;
				}

				if(selectedAction.rank != 0)
					UnityEngine.Debug.Log ("<color=green>[LotusOfflineAIPlayer]</color>"+this+" Selected action:"+ selectedAction);
			
				match.Write(new SelectionWithTargets(selection, selectedAction.entityID, selectedAction.targetInfo.Select (targetInfo => {
					if(targetInfo is EntityListTargetInformation){

						EntityListTargetInformation entityListInfo = targetInfo as EntityListTargetInformation;
						if (entityListInfo is SecondaryPetalTargetInformation) {

							if(previousAction!=null && previousAction.preferFlowerBecauseWePlayedGuardianOnIt && previousAction.cardsToPlay!=null)
								return new EntityListTargetResponse (previousAction.cardsToPlay.Where(a=>entityListInfo.ValidTargets.Contains(a.EntityID)).Select(a=>a.EntityID));
							else
								return new EntityListTargetResponse (entityListInfo.ValidTargets.OrderBy(a=>match.Entities[a].GetAttributeValue<int>(LotusAttributes.NumberOfGuardians,0)).Take(entityListInfo.NumberToSelect)); //lol i know it's just a .first

						} else if (entityListInfo is RefillHandTargetInformation) {

							var validWildflowers = lotusMatch.WildflowerArea.Children.Where(a=>entityListInfo.ValidTargets.Contains(a.EntityID));
							var validDeckCards = Deck.Children.Where(a=>entityListInfo.ValidTargets.Contains(a.EntityID));

							if(!validWildflowers.IsEmpty()){
								//build a map of which wildflowers we should pull, some players can pull multiple wildflowers
								var wildflowerRankCheck = validWildflowers.Select(wildflower =>{
									var petals = wildflower.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0);
									var cardData = new CardDrawData(wildflower.EntityID, petals);

									var slotsRequired = petals-lotusMatch.Garden[petals].Children.Where(petal=>petal.GetAttributeValue<CardTypes>(LotusAttributes.CardType,CardTypes.Guardian)==CardTypes.Petal).Count();
									var playersMinusUs = lotusMatch.Players.Count - 1;

									var cardsWithSameValue = Hand.Children.Where(petal => petal.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0) == petals).Count();
									var guardiansOwnedInHand = Hand.Children.Where(petal => petal.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0) == petals).Sum(petal => petal.GetAttributeValue<int>(LotusAttributes.NumberOfGuardians,0));
									var slotsAvailable = lotusMatch.WildflowerArea.Children.Where(flower => flower.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0) == petals).Count();

									var opponentGuardians = highestOpponentsGuardiansPerFlower[petals] - (yourGuardiansPerFlower[petals]+guardiansOwnedInHand);

									//make sure we can fill this space and that the opponent doesn't have the advantage
									if(slotsAvailable+cardsWithSameValue>=slotsRequired && opponentGuardians<=0){
										// For example, 3 slots needed with 2 players gives
										// (3-1+1)*(3-1), which is 6 with no matching cards in hand
										// and 3 with one. The wildflower is only picked if the
										// result fits in emptySlotsInHand.
										int optimalCards = (slotsRequired-playersMinusUs+1)*(slotsRequired-cardsWithSameValue);

										if(optimalCards <= emptySlotsInHand){

											cardData.petalsToPull = optimalCards;
											// Rank equals the number of wildflowers to pull, and
											// the list is sorted ascending. So First(rank>0) takes
											// the smallest positive plan.
											cardData.rank = cardData.petalsToPull; //pick more wildflowers rather than cards from the deck. better to go for petals anyway...
										}
									}
									return cardData;
								}).OrderBy(a=>a.rank).ToList();

								//overfill until we're full
								bool canOverfill = wildflowerRankCheck.Any(a=>a.rank>0);
								// Memory of an earlier wildflower draw is dropped once no
								// wildflower is worth pulling any more.
								previousCardDraw = canOverfill ? previousCardDraw : null;

								if(canOverfill){
									CardDrawData entityToTake = null;
									if(previousCardDraw != null){
										//they pulled a wildflower earlier, maybe they want to pull the same type again?
										var wildflowersStillAvailable = wildflowerRankCheck.Where(a=> a.petals == previousCardDraw.petals && a.petalsToPull>0);
										if(wildflowersStillAvailable.Count()>0){
											UnityEngine.Debug.Log("[LotusOfflineAIPlayer] we were drawing wildflowers with "+previousCardDraw.petals+" and we're going to keep drawing!");

											entityToTake = wildflowersStillAvailable.First();
										}else{
											UnityEngine.Debug.Log("[LotusOfflineAIPlayer] Hmmm...tried to draw more wildflowers but couldn't. This is not ideal.");
											entityToTake = wildflowerRankCheck.First(a=> a.rank>0);
										}
									}else{
										entityToTake = wildflowerRankCheck.First(a=> a.rank>0);
									}

									UnityEngine.Debug.Log("[LotusOfflineAIPlayer] picking: "+entityToTake.petals+" with a rank of:"+entityToTake.rank+" we should pull: "+entityToTake.petalsToPull);

									//if the rank is higher than the amount we're really looking for. We want to pull the petals....but we also want more cards...
									if(emptySlotsInHand > entityToTake.rank && !validDeckCards.IsEmpty()){
										UnityEngine.Debug.Log("[LotusOfflineAIPlayer] hmmm... we want to pull "+entityToTake.rank+" wildflowers but we can still draw cards from the deck.");
										previousCardDraw=null;
										//we are pulling a card from the deck :D
										return new EntityListTargetResponse (validDeckCards.First().EntityID.Only ());
									}
									previousCardDraw = entityToTake;
									return new EntityListTargetResponse (entityToTake.entityID.Only ());
								}else if(validDeckCards.IsEmpty()){
									// With no deck card left, the wildflower with the highest rank
									// is taken; all ranks are 0 here.
									return new EntityListTargetResponse (wildflowerRankCheck.Last().entityID.Only ());
								}else{
									//return a card from the deck
									return new EntityListTargetResponse (validDeckCards.First().EntityID.Only ());
								}
									
							}else{
								// This assumes a deck card is valid; First throws if none is.
								return new EntityListTargetResponse (validDeckCards.First().EntityID.Only ());
							}


						}else if(entityListInfo is GuardianDestinationTargetInformation) {
							IEnumerable<OfflineEntity> flowers = entityListInfo.ValidTargets.Select(a=>match.Entities[a]);
							int numberOfGuardians = match.Entities[selectedAction.entityID].Parent.GetAttributeValue<int>(LotusAttributes.NumberOfGuardians,0);
							
							//if we already assigned this one earlier, let's reuse that id
							if(selectedAction.targetEntityID!=null){
								return new EntityListTargetResponse(selectedAction.targetEntityID.Only());
								
							}else{
								List<OfflineEntity> sortedFlowers = flowers.Where(flower => {
									int petals = flower.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0);
									var guardiansNeeded = highestOpponentsGuardiansPerFlower[petals] - yourGuardiansPerFlower[petals];
									//make sure we are putting the guardians on a flower which has a shot of being blocked-by/taken-over-by opponent
									return guardiansNeeded>0 && !(guardiansNeeded>numberOfGuardians);	
								}).ToList();
								
								if(sortedFlowers.IsEmpty())
									sortedFlowers = flowers.ToList();
								
								sortedFlowers.Shuffle();
								return new EntityListTargetResponse (sortedFlowers.First().EntityID.Only ());
							}
						}else if (entityListInfo is TradePetalsTargetInformation) {
							
							var orderedCardFrequency = entityListInfo.ValidTargets.ToDictionary(petalID=>petalID, petalID => {
								var petalCard = match.Entities[petalID];
								var numberOfPetals = petalCard.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0);
								var cardsInHandWithSameValue = Hand.Children.Where(a => a.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0) == numberOfPetals).Count();
								
								// Open slots on the matching flower minus same-petal cards in
								// hand. A higher value means the card is less likely to complete
								// its flower, so it is traded first.
								int petalsHeavilySkewDiscardValue = (numberOfPetals - lotusMatch.Garden[numberOfPetals].Children.Where(a => a.GetAttributeValue<CardTypes>(LotusAttributes.CardType, CardTypes.Guardian) == CardTypes.Petal).Count()) - cardsInHandWithSameValue;
								
								return petalsHeavilySkewDiscardValue;
							}).OrderByDescending(a=>a.Value);
							
							
							//maybe the other players need these elsewhere? If I have enough of this in hand, might be easy to get rid of
							
							//always get rid of trash
							var valuableTrades = orderedCardFrequency.Where(a=>a.Value>1 && (TradeValueRestrictions.IsEmpty() || TradeValueRestrictions.Contains(match.Entities[a.Key].GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0))));
							
							if(!valuableTrades.IsEmpty()) {
								return new EntityListTargetResponse(valuableTrades.Take(Mathf.Min(entityListInfo.NumberToSelect, entityListInfo.ValidTargets.Length)).Select(a => a.Key));
							} else {
								return new EntityListTargetResponse(orderedCardFrequency.Take(Mathf.Min(entityListInfo.NumberToSelect, entityListInfo.ValidTargets.Length)).Select(a=>a.Key));
							}
						} else if (entityListInfo is SpecialPowerTargetInformation) {
							// ToDictionary throws if two offered powers share a type. The lookups
							// below throw if a power they pick is not offered.
							Dictionary<SpecialPowerTypes, EntityID> specialPowerSelection = entityListInfo.ValidTargets.ToDictionary (a => match.Entities[a].GetAttributeValue<SpecialPowerTypes>(LotusAttributes.SpecialPowerType, SpecialPowerTypes.ElderGuardian), a => a);
							
							//Elder Guardians are for greedy AIs! Stop picking it so early
							if(numOfPlayers == 4 && difficulty >= 0.5f && !hasElderGuardian && specialPowerSelection.ContainsKey(SpecialPowerTypes.ElderGuardian) && UnityEngine.Random.value < 0.75f) {
								UnityEngine.Debug.Log("<color=green>[LotusOfflineAIPlayer]</color> Elder Guardians are for dumb AIs only!");
								return new EntityListTargetResponse(specialPowerSelection[SpecialPowerTypes.ElderGuardian].Only());
								
							}else if(isLastRound) {
								UnityEngine.Debug.Log("<color=green>[LotusOfflineAIPlayer]</color> last round...picking points!");
								return new EntityListTargetResponse(specialPowerSelection[SpecialPowerTypes.FivePoints].Only());
								
							}else{
								// InfiniteGrowth is taken first when the hand holds more than two
								// cards of one petal count.
								if(specialPowerSelection.ContainsKey(SpecialPowerTypes.InfiniteGrowth) && Hand.Children.GroupBy(a => a.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0)).Any(a => a.Count() > 2))
									return new EntityListTargetResponse(specialPowerSelection[SpecialPowerTypes.InfiniteGrowth].Only());
								if(specialPowerSelection.ContainsKey(SpecialPowerTypes.EnlightenedPath))
									return new EntityListTargetResponse (specialPowerSelection [SpecialPowerTypes.EnlightenedPath].Only ());
								else if (specialPowerSelection.ContainsKey(SpecialPowerTypes.InfiniteGrowth) && cardsLeftInGame > 15)
									return new EntityListTargetResponse(specialPowerSelection[SpecialPowerTypes.InfiniteGrowth].Only());
								else if (specialPowerSelection.ContainsKey(SpecialPowerTypes.ElderGuardian) && cardsLeftInGame > 15)
									return new EntityListTargetResponse(specialPowerSelection[SpecialPowerTypes.ElderGuardian].Only());
								else
									return new EntityListTargetResponse(specialPowerSelection[SpecialPowerTypes.FivePoints].Only());
							}
						}else{
							UnityEngine.Debug.LogError("<color=green>[LotusOfflineAIPlayer]</color>AI is picking randomly for "+selectionWithTargets.TargetType+" -> "+targetInfo.GetType());
							
							var entityIds = entityListInfo.ValidTargets.ToArray();
							entityIds.Shuffle();
							
							// A MinimumToSelect of -1 means the exact NumberToSelect; Range is
							// exclusive of its upper bound, hence the +1.
							var minTargetAmount = entityListInfo.MinimumToSelect != -1 ? entityListInfo.MinimumToSelect : entityListInfo.NumberToSelect;
							var targetIterator = UnityEngine.Random.Range(minTargetAmount, entityListInfo.NumberToSelect + 1);
							
							return new EntityListTargetResponse(entityIds.Take(targetIterator));
						}
					} else {
						throw new NotImplementedException ("Got unexpected TargetInformation: " + targetInfo.Name);
					}
				})));			
			});
			
			if (!outputHandled) {
				throw new Exception ("<color=green>[LotusOfflineAIPlayer]</color>AI got unexpected selection: "+selection.GetType().Name);
			}			
		}
		
        /// <summary>
        /// Returns 2 or 1 when the draws this hand allows could fill the rest of the flower,
        /// depending on who controls it, and 0 otherwise.
        /// </summary>
        private int ValueOfWildflower(LotusOfflineMatch match, OfflineEntity wildflower, bool youControlFlower)
		{
			int petals = wildflower.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0);

			int deckSlots = SpecialPowers.Children.Any(a=>a.GetAttributeValue<SpecialPowerTypes>(LotusAttributes.SpecialPowerType, SpecialPowerTypes.FivePoints)==SpecialPowerTypes.EnlightenedPath) ? 5 : 4;
			var slotsRemaining = deckSlots - Hand.Children.Count();

			var lotusMatch = match as LotusOfflineMatch;
			var possibleWildflowers = lotusMatch.WildflowerArea.Children.Where(a=>a.GetAttributeValue<int>(LotusAttributes.NumberOfPetals, 0) == petals).Count();
			// The wildflowers we could draw are limited both by open hand slots and by matching
			// wildflowers on offer.
			var drawableWildflowers = Mathf.Min(slotsRemaining, possibleWildflowers);

			var slotsAvailable = lotusMatch.Garden[petals].Children;
			var petalsRemaining = petals - slotsAvailable.Where (a => a.GetAttributeValue<CardTypes>(LotusAttributes.CardType, CardTypes.Guardian) == CardTypes.Petal).Count ();

			if (petalsRemaining <= drawableWildflowers) {
				return youControlFlower ? 2 : 1; //youControlFlower -> 2, youDontControlFlower -> 1
			}
			return 0;
				
		}
	}

}
