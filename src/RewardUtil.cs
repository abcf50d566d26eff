/*
 * Converts server reward definitions into client models in two forms. Granted rewards have
 * duplicate card and pack archetypes merged into counts and are sorted by a fixed type priority.
 * Promised rewards collapse to at most one promise per kind, with gold amounts summed while they
 * are known. Both public entry points use the Archetypes registry to resolve archetype rewards by
 * product ID and sort them by product type. The granted path recurses into chests, while the
 * promise path has no chest branch. IsAttributeIntro is a small range check on reward containers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.data;
using cardinal.src.cardProgression;
using cardinal.src.match.commands.rewards;
using cardinal.src.products;
using cardinal.src.rewards;
using cardinal.src.rewards.data;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.products;
using hydra.adventure;
using hydra.attributes;
using hydra.enums;

using hydra.products;
using UnityEngine;

public static class RewardUtil {
    public static RewardGranted[] ParseRewardsGranted(IEnumerable<RewardDefinition> rewards) {
        Archetypes archetypes = Finder.FindOrThrow<Archetypes>();
        List<RewardGranted> retval = new List<RewardGranted>();

        parseRewardsGranted(retval, archetypes, rewards);
        
        // Sorting happens once, after all recursion, so a chest's contents are ordered together
        // with the top-level rewards.
        retval.Sort(sortRewardsGranted);

        return retval.ToArray();
    }

    // recursive (for TreasureChest)
    private static void parseRewardsGranted(List<RewardGranted> retval, Archetypes archetypes, IEnumerable<RewardDefinition> rewards) {
        // Counts merge only within one call, because a chest's contents use the nested call's own
        // dictionary. A card granted both inside and outside a chest therefore produces two
        // separate entries.
        Dictionary<ArchetypeComponent, int> cardsToGrant = new Dictionary<ArchetypeComponent, int>();

        foreach (RewardDefinition reward in rewards) {
            if (reward is solnerex.core.products.NoReward) {
                // ignore no rewards
            }
            else if (reward is LevelUpReward) {
                hydra.products.LevelUpReward y = (hydra.products.LevelUpReward) reward;
                retval.Add(new LevelUpGranted(y.CardProgressionOffer));
            }
            else if (reward is ArchetypeReward) {
                ArchetypeReward r = (ArchetypeReward)reward;
                ArchetypeComponent archetype = archetypes.All[r.RewardProductID];
                // archetypes.All is indexed directly by RewardProductID. Archetypes without
                // HydraProductData switch on null and fall to the default branch, which logs them
                // and skips them.
                switch (archetype.TryGetOne<HydraProductData>(out var x) ? x.ProductType : (ProductTypes?)null) {
                    
                    case ProductTypes.Packs: //Singles are currently the same as packs, and should stack like packs
                    case ProductTypes.Singles:
                        int quantity;
                        // TryGetValue leaves quantity at 0 the first time an archetype is seen, so
                        // three identical rewards end as a count of 3.
                        cardsToGrant.TryGetValue(archetype, out quantity);

                        cardsToGrant[archetype] = quantity + 1;
                        break;
                    case ProductTypes.Decks:
                        retval.Add(new DeckGranted(archetype));
                        break;
                    default:
                        Debug.LogWarning("Unexpected product type: " + x);
                        break;	
                }
            }
            else if (reward is HydraCurrencyReward) {
                HydraCurrencyReward y = (HydraCurrencyReward) reward;
                
                // Zero or negative currency amounts grant nothing; positive ones map to gold, gems
                // or tickets by their currency key.
                if (y.RewardAmount > 0) {
                    if (y.CurrencyType == HydraAttributes.GoldCurrency.Key) {
	                    retval.Add(new GoldGranted(y.RewardAmount));    
                    } 
                    else if (y.CurrencyType == HydraAttributes.SoulGemsCurrency.Key) {
	                    retval.Add(new GemsGranted(y.RewardAmount));
                    }
                    else if (y.CurrencyType == HydraAttributes.ArenaTicket.Key) {
	                    retval.Add(new TicketsGranted(y.RewardAmount));
                    }
                    else {
	                    Debug.LogWarning("Unexpected currency: " + y.CurrencyType);
                    }
                }
            }
            else if (reward is ChestReward) {
                ChestReward x = (ChestReward) reward;
                // The chest's contents are appended to the same result list, flattening it; the
                // chest itself adds no entry.
                parseRewardsGranted(retval, archetypes, x.Rewards);
            }
            else if (reward is UnlockReward) {
	            retval.Add(new UnlockGranted((UnlockReward) reward));
            }
            else {
                Debug.LogWarning("Unexpected reward granted: " + reward);
            }
        }

        // A merged entry becomes PacksGranted when its archetype has PackData, and CardsGranted
        // otherwise; the Packs or Singles product type does not decide this.
        foreach (KeyValuePair<ArchetypeComponent, int> kvp in cardsToGrant) {
            if (kvp.Key.Has<PackData>()) {
	            retval.Add(new PacksGranted(kvp.Key, kvp.Value));
            }
            else {
	            retval.Add(new CardsGranted(kvp.Key, kvp.Value));
            }
        }
    }

    /// <summary>
    /// Rewards are reduced to flags, so ten pack rewards still give one PackPromise. The output
    /// order is always gold, cards, packs, decks, whatever the input order. NoReward, LevelUpReward
    /// and HiddenReward add nothing.
    /// </summary>
    public static RewardPromise[] ParseRewardPromises(IEnumerable<RewardDefinition> rewards) {
        Archetypes archetypes = Finder.FindOrThrow<Archetypes>();
        List<RewardPromise> retval = new List<RewardPromise>();

        bool packPromise = false, deckPromise = false, cardPromise = false, goldPromise = false;
        int? minGoldAmount = null;
        
        foreach (RewardDefinition reward in rewards) {
            if (reward is solnerex.core.products.NoReward || reward is hydra.products.LevelUpReward) {
                // ign
            }
            else if(reward is PackReward) {
                packPromise = true;
            }
            else if (reward is ArchetypeReward) {
                hydra.products.ArchetypeReward r = (hydra.products.ArchetypeReward)reward;
                ArchetypeComponent archetype = archetypes.All[r.RewardProductID];
                switch (archetype.TryGetOne<HydraProductData>(out var x) ? x.ProductType : (ProductTypes?)null) {
                    case ProductTypes.Singles:
                        cardPromise = true;
                        break;
                    case ProductTypes.Decks:
                        deckPromise = true;
                        break;
                    case ProductTypes.Packs:
                        packPromise = true;
                        break;
                    default:
                        Debug.LogWarning("Unexpected product type: " + x);
                        break;	
                }
            }
            else if (reward is HydraCurrencyReward) {
                var x = (HydraCurrencyReward)reward;
                // Fixed gold amounts are not filtered for zero here, unlike in the granted path.
                if (x.CurrencyType == HydraAttributes.GoldCurrency.Key) {
                    addToGold(ref goldPromise, ref minGoldAmount, x.RewardAmount);
                }		
                else {
                    Debug.LogWarning("Unexpected currency: " + x.CurrencyType);
                }
            }
            else if (reward is HydraCurrencyRewardRange) {
                var x = (HydraCurrencyRewardRange)reward;
                if (x.CurrencyType == HydraAttributes.GoldCurrency.Key) {
                    // A range with equal bounds counts as an exact amount, so 50 to 50 gives 50; a
                    // real range gives null, meaning the total is unknown.
                    int? retval2 = x.StartRange == x.StopRange
                        ? x.StartRange
                        : null;
                    addToGold(ref goldPromise, ref minGoldAmount, retval2);
                }		
                else {
                    Debug.LogWarning("Unexpected currency: " + x.CurrencyType);
                }
            }
            else if (reward is HydraCurrencyRewardRange) {
                var x = (HydraCurrencyRewardRange)reward;
                if (x.CurrencyType == HydraAttributes.GoldCurrency.Key) {
                    int? retval2 = x.StartRange == x.StopRange
                        ? x.StartRange
                        : null;
                    addToGold(ref goldPromise, ref minGoldAmount, retval2);
                }		
                else {
                    Debug.LogWarning("Unexpected currency: " + x.CurrencyType);
                }
            }
            else if (reward is UnknownCardReward) {
                cardPromise = true;
            }
            else if (reward is HiddenReward) {
                
            }
            else {
                Debug.LogWarning("Unexpected reward promised: " + reward);
            }
        }

        if (goldPromise) {
            retval.Add(new GoldPromise(minGoldAmount));
        }
        
        if (cardPromise) {
            retval.Add(new CardPromise());
        }

        if (packPromise) {
            retval.Add(new PackPromise());
        }

        if (deckPromise) {
            retval.Add(new DeckPromise());
        }

        return retval.ToArray();
    }

    /// <summary>
    /// The first gold reward sets the amount, and each later one adds to it only while both values
    /// are known. Otherwise the total becomes null and stays null. For example, 100 then 50 gives
    /// 150, while 100, then a 50 to 80 range, then 20 gives null.
    /// </summary>
    private static void addToGold(ref bool gold, ref int? goldAmount, int? reward) {
        if (gold) {
            if (goldAmount.HasValue && reward.HasValue) {
                goldAmount = goldAmount.Value + reward.Value;
            }
            else {
                goldAmount = null;
            }
        }
        else {
            goldAmount = reward;
            gold = true;
        }
    }

    /// <summary>
    /// Display priority for granted rewards, matched against each reward's exact runtime type.
    /// </summary>
    static readonly ReadOnlyCollection<Type> grantedRewardPriority = new ReadOnlyCollection<Type>(new Type[] {
	    typeof(GoldGranted),
	    typeof(CardsGranted), 
	    typeof(PacksGranted), 
	    typeof(DeckGranted), 
	    typeof(LevelUpGranted), 
	    typeof(UnlockGranted)
    });
	
    private static int sortRewardsGranted(RewardGranted a, RewardGranted b) {
	    int aScore = scoreReward(a); 
	    int bScore = scoreReward(b);

	    return aScore.CompareTo(bScore);
    }

    private static int scoreReward(RewardGranted reward) {
	    // IndexOf returns -1 for types not listed, such as GemsGranted or TicketsGranted, so they
	    // sort ahead of gold. List.Sort is not stable, so items of equal priority may not keep
	    // their input order.
	    return grantedRewardPriority.IndexOf(reward.GetType());
    }

    public static bool IsAttributeIntro(this RewardContainers container) {
	    // True for the underlying values 7 through 11 inclusive, and false for any other value.
	    return (int)container >= 7 && (int)container <= 11;
    }

}
