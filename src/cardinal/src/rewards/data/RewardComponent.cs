/*
 * Turns reward definitions into a DataComposition tagged with a RewardComponent that records what
 * the reward contains and which container presents it. Chest rewards first map their type string
 * to a container. Attribute-intro chests then become a bundle of intro cards; every other chest
 * parses each contained reward into one shared composition. Each typed parse adds its own data and
 * calls configureComponent, which creates the component for the first recognized reward and throws
 * if a later reward disagrees on container or content type. An AmountEarned counter in the
 * composition adds up quantities across rewards. When no reward is recognized, the returned
 * component is null.
 */
using System.Collections.Generic;
using cardinal.cards.data;
using cardinal.data;
using cardinal.src.campaign.messages.outgoing;
using cardinal.src.products;
using cardinal.src.rewards.commands;
using cardinal.src.rewards.rendering;
using cardinal.src.rewards.rendering.stingers;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.ids;
using solnerex.core.localization;
using solnerex.core.products;
using UnityEngine;
using hydra.adventure;
using hydra.attributes;
using hydra.deckeditor;
using hydra.enums;
using hydra.products;
using HydraAttributes = hydra.attributes.HydraAttributes;

namespace cardinal.src.rewards.data
{
    public class RewardComponent : DataComponent
    {
        /// <summary>
        /// Chosen by the first recognized reward; every later reward in the same composition must
        /// match it, or configureComponent throws.
        /// </summary>
        public readonly InternalRewardType.Type ContentType;
        public readonly RewardContainers Container;
        /// <summary>
        /// Overwritten by parse for each reward handled after the component exists, so the last
        /// reward's Flavor wins.
        /// </summary>
        public string ContentFlavor;

        private RewardComponent(InternalRewardType.Type contents, RewardContainers container)
        {
            ContentType = contents;
            Container = container;
            // A NONE container is stored as Bag, so Container is never NONE on a built component.
            if (Container == RewardContainers.NONE)
            {
                Container = RewardContainers.Bag;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1}:{2}:{3}", base.ToString(), Container, ContentType, ContentFlavor);
        }

        public static RewardComponent Create(ChestReward chest)
        {
            RewardContainers container = RewardContainers.NONE;
            // Maps the server's chest type string to a display container; "CoinPurse" shares Bag
            // with plain currency rewards.
            switch (chest.ChestType)
            {
                case "Book":
                    container = RewardContainers.Book;
                    break;
                case "MedBook":
                    container = RewardContainers.MedBook;
                    break;
                case "HighBook":
                    container = RewardContainers.HighBook;
                    break;
                case "HighBag":
                    container = RewardContainers.HighBag;
                    break;
                case "CoinPurse":
                    container = RewardContainers.Bag;
                    break;
                case "WillpowerBook":
                    container = RewardContainers.WillpowerIntro;
                    break;
                case "StrengthBook":
                    container = RewardContainers.StrengthIntro;
                    break;
                case "IntelligenceBook":
                    container = RewardContainers.IntelligenceIntro;
                    break;
                case "AgilityBook":
                    container = RewardContainers.AgilityIntro;
                    break;
                case "EnduranceBook":
                    container = RewardContainers.EnduranceIntro;
                    break;
                case "PerkBag":
                    container = RewardContainers.PerkBag;
                    break;
                case "PerkBook":
                    container = RewardContainers.PerkBook;
                    break;
                case "UpgradeBook":
                    container = RewardContainers.UpgradeBook;
                    break;
                case "Map":
                    container = RewardContainers.Map;
                    break;
                case "Title":
                    container = RewardContainers.TitleScroll;
                    break;
                case "DBH":
                    container = RewardContainers.DBH;
                    break;
                case "TESO":
                    container = RewardContainers.TESO;
                    break;
                default:
                    // An unknown type leaves the container as NONE, so each contained reward then
                    // falls back to its own default container.
                    Debug.LogWarningFormat("Unrecognized container type: {0}", chest.ChestType);
                    break;
            }
            // Attribute-intro containers skip the normal parse and build a choice bundle of intro
            // cards instead.
            if (RewardUtil.IsAttributeIntro(container))
            {
                //Special case for intro attribute books.
                //We're creating a collative "book" of intro cards that the player can pick from.
                return CreateIntroReward(chest.Rewards, container);
            }
            return Create(chest.Rewards, container);
        }

        /// <summary>
        /// Builds an AttributeIntroCards component in a new composition and counts only the
        /// ArchetypeRewards in the list, skipping everything else. For example, three archetype
        /// rewards plus one currency reward give three earned archetypes and an AmountEarned of 3.
        /// Each archetype reward also adds its deck list. configureComponent is not used here, so
        /// mixed reward types never throw.
        /// </summary>
        public static RewardComponent CreateIntroReward(IList<RewardDefinition> rewards, RewardContainers container)
        {
            Archetypes archetypes = Finder.FindOrThrow<Archetypes>();
            RewardComponent component = new RewardComponent(InternalRewardType.Type.AttributeIntroCards, container);
            ArchetypesEarned earned = new ArchetypesEarned();
            AmountEarned amount = new AmountEarned(0);
            DataComposition data = new DataComposition(component, earned, amount);
            for (int i = 0; i < rewards.Count; i++)
            {
                ArchetypeReward reward = rewards[i] as ArchetypeReward;
                if (reward != null)
                {
                    earned.Add(archetypes.All[reward.RewardProductID]);
                    amount.Increment(1);
                    addDeckListToComposition(reward, data);
                }
            }
            return component;
        }

        /// <summary>
        /// Parses every reward into one composition, in list order. The first recognized reward
        /// fixes the component's type and container, and the rest must agree. An empty list returns
        /// null, but the composition still gains an AmountEarned.
        /// </summary>
        public static RewardComponent Create(IList<RewardDefinition> rewards, RewardContainers container = RewardContainers.NONE, DataComposition composition = null)
        {
            if (composition == null)
            {
                composition = new DataComposition();
            }
            composition.Add(new AmountEarned(0));
            RewardComponent component = null;
            foreach (RewardDefinition reward in rewards)
            {
                parse(reward, composition, ref component, container);
            }
            return component;
        }

        public static RewardComponent Create(RewardDefinition reward)
        {
            return Create(reward, RewardContainers.NONE);
        }

        /// <summary>
        /// Chest rewards go through the chest-type mapping. Any other reward is parsed alone after
        /// making sure the composition has exactly one AmountEarned, because the typed parse
        /// methods increment that counter without checking for it.
        /// </summary>
        public static RewardComponent Create(RewardDefinition reward, RewardContainers container = RewardContainers.NONE, DataComposition composition = null)
        {
            RewardComponent component;
            if (reward is ChestReward)
            {
                component = Create((ChestReward) reward);
            }
            else
            {
                if (composition == null)
                {
                    composition = new DataComposition(new AmountEarned(0));
                }
                else if (!composition.Has<AmountEarned>())
                {
                    composition.Add(new AmountEarned(0));
                }
                component = null;
                parse(reward, composition, ref component, container);
            }
            return component;
        }

        /// <summary>
        /// Builds a Title reward shown in a TitleScroll; the quest id, when given, is recorded as a
        /// BonusQuestEarned alongside the title.
        /// </summary>
        public static RewardComponent Create(AchievementTitleData title, AchievementID quest = null)
        {
            RewardComponent component = null;
            DataComposition data = new DataComposition();
            data.Add(title);
            if (quest != null)
            {
                data.Add(new BonusQuestEarned(quest));
            }
            configureComponent(ref component, data, InternalRewardType.Type.Title, RewardContainers.TitleScroll);
            return component;
        }

        /// <summary>
        /// Dispatches on the reward's runtime type. A type not listed here adds no data and leaves
        /// the component unchanged, but once a component exists it still gets this reward's Flavor.
        /// </summary>
        private static void parse(RewardDefinition reward, DataComposition composition, ref RewardComponent component, RewardContainers container)
        {
            if (reward is HydraCurrencyReward)
            {
                parse((HydraCurrencyReward) reward, composition, ref component, container);
            }
            else if (reward is ArchetypeReward)
            {
                parse((ArchetypeReward) reward, composition, ref component, container);
            }
            else if (reward is RacialReward)
            {
                parse((RacialReward) reward, composition, ref component, container);
            }
            else if (reward is LevelUpReward)
            {
                parse((LevelUpReward) reward, composition, ref component, container);
            }
            else if(reward is TitleReward)
            {
                parse((TitleReward) reward, composition, ref component, container);
            }
            else if(reward is DiscReward)
            {
                parse((DiscReward) reward, composition, ref component, container);
            }
            else if (reward is PackReward)
            {
                parse((PackReward)reward, composition, ref component, container);
            }
            if (component != null)
            {
                component.ContentFlavor = reward.Flavor;
            }
        }


        private static void parse(DiscReward reward, DataComposition composition, ref RewardComponent component, RewardContainers container)
        {
            // A disc carries both its card image and a promo code built from the same image value;
            // the container defaults to TESO.
            composition.Add(new CardImageData(HydraAttributes.CardImage.Factory(reward.Image)));
            composition.Add(new RewardPromoCode(reward.Image));
            if (container == RewardContainers.NONE)
            {
                container = RewardContainers.TESO;
            }
            configureComponent(ref component, composition, InternalRewardType.Type.Disc, container);

        }

        /// <summary>
        /// Adds the title and defaults the container to TitleScroll.
        /// </summary>
        private static void parse(TitleReward reward, DataComposition composition, ref RewardComponent component, RewardContainers container)
        {
            composition.Add(new AchievementTitleData(reward.Title));
            if (container == RewardContainers.NONE)
            {
                container = RewardContainers.TitleScroll;
            }
            configureComponent(ref component, composition, InternalRewardType.Type.Title, container);

        }

        private static void parse(ArchetypeReward reward, DataComposition composition, ref RewardComponent component, RewardContainers container)
        {
            // An earlier archetype in this composition means the reward is a repeat. A repeat with
            // the same product id adds another copy and increments the amount without
            // reconfiguring the component; a different id is logged and dropped.
            ArchetypesEarned earned;
            if (composition.TryGetOne(out earned))
            {
                if (earned.GetArchetype(1).ArchetypeID != reward.RewardProductID)
                {
                    Debug.LogError("Multiple archetypes found in the same chest!");
                    return;
                }
                earned.Add(Finder.FindOrThrow<Archetypes>().All[reward.RewardProductID]);
                composition.GetOne<AmountEarned>().Increment(1);
            }
            else
            {
                ArchetypeComponent archetype = Finder.FindOrThrow<Archetypes>().All[reward.RewardProductID];
                InternalRewardType.Type contentType = InternalRewardType.Type.NONE;
                RewardContainers defaultContainer = RewardContainers.Book;
                HydraProductData data;
                // Archetypes that carry product data are products, and their product type picks
                // the content. Decks also force the Deck container, whatever the caller passed.
                if (archetype.TryGetOne(out data))
                {
                    switch (data.ProductType)
                    {
                        case ProductTypes.Packs:
                            contentType = InternalRewardType.Type.Pack;
                            break;
                        case ProductTypes.Decks:
                            container = RewardContainers.Deck;
                            contentType = InternalRewardType.Type.Deck;
                            break;
                        case ProductTypes.Campaigns:
                            contentType = InternalRewardType.Type.Map;
                            break;
                        case ProductTypes.ExternalProduct:
                            contentType = InternalRewardType.Type.Disc;
                            break;
                        default:
                            // An unexpected product type leaves the content as NONE, so the reward
                            // is neither configured nor counted.
                            Debug.LogErrorFormat("Unexpected product type: {0}", data.ProductType);
                            break;
                    }
                }
                else
                {
                    // Without product data the archetype is a single card: it gets a one-card
                    // stack and any deck list attached to the reward.
                    contentType = InternalRewardType.Type.Card;
                    composition.Add(new ArchetypeStack(archetype, 1));
                    addDeckListToComposition(reward, composition);
                }
                if (contentType != InternalRewardType.Type.NONE)
                {
                    // Example: a Campaigns product with container NONE becomes Map content in a
                    // Book container, with one earned archetype and the amount raised by 1.
                    configureComponent(ref component, composition, contentType, container == RewardContainers.NONE ? defaultContainer : container);
                    earned = new ArchetypesEarned(archetype);
                    composition.Add(earned);
                    composition.GetOne<AmountEarned>().Increment(1);
                }
            }
        }

        /// <summary>
        /// A pack is counted by its RewardAmount instead of by 1; the container defaults to Book.
        /// </summary>
        private static void parse(PackReward reward, DataComposition composition, ref RewardComponent component, RewardContainers container)
        {
            ArchetypeComponent archetype = Finder.FindOrThrow<Archetypes>().All[reward.RewardProductID];
            InternalRewardType.Type contentType = InternalRewardType.Type.Pack;
            RewardContainers defaultContainer = RewardContainers.Book;
            
            configureComponent(ref component, composition, contentType, container == RewardContainers.NONE ? defaultContainer : container);
            ArchetypesEarned earned = new ArchetypesEarned(archetype);
            composition.Add(earned);
            composition.GetOne<AmountEarned>().Increment(reward.RewardAmount);
        }

        private static void addDeckListToComposition(ArchetypeReward reward, DataComposition composition)
        {
            // Each deck id in the reward picks the first known deck whose original definition
            // matches and that passes the deck-select filter. Ids with no match are skipped, so
            // the list can come out shorter than DecksList, even empty.
            if (reward.DecksList != null && reward.DecksList.Length > 0)
            {
                List<DeckComponent> decks = new List<DeckComponent>();
                Decks deckEntities = Finder.FindOrThrow<Decks>();
                // walk the list of provided decks so we can offer custom deck rewards
                foreach (DeckID deckDefinition in reward.DecksList)
                {
                    foreach (KeyValuePair<DeckID, DeckComponent> pair in deckEntities.All)
                    {
                        if (pair.Value.GetOne<CampaignDeckData>().OrigDeckDefinition == deckDefinition &&
                            DeckUtil.ShowInDeckSelectFilter(pair.Value))
                        {
                            decks.Add(pair.Value);
                            break;
                        }
                    }
                }
                composition.Add(new SimpleListComponent<DeckComponent>(decks));
            }
        }

        private static void parse(LevelUpReward reward, DataComposition composition, ref RewardComponent component, RewardContainers container)
        {
            composition.Add(new CardLevelUpEarned(reward.CardProgressionOffer, false));
            // Level-up offers default to the PerkBag container and are not counted in
            // AmountEarned.
            container = container != RewardContainers.NONE ? container : RewardContainers.PerkBag;
            configureComponent(ref component, composition, InternalRewardType.Type.LevelUp, container);
        }

        /// <summary>
        /// Uses the same repeat rule as archetype rewards, but a new racial reward is always shown
        /// in a PerkBook with RacialPerkCards content, whatever container was passed in.
        /// </summary>
        private static void parse(RacialReward reward, DataComposition composition, ref RewardComponent component, RewardContainers container)
        {
            ArchetypesEarned earned;
            if (composition.TryGetOne(out earned))
            {
                if (earned.GetArchetype(1).ArchetypeID != reward.RewardProductID)
                {
                    Debug.LogError("Multiple archetypes found in the same chest!");
                    return;
                }
                earned.Add(Finder.FindOrThrow<Archetypes>().All[reward.RewardProductID]);
                composition.GetOne<AmountEarned>().Increment(1);
            }
            else
            {
                ArchetypeComponent archetype = Finder.FindOrThrow<Archetypes>().All[reward.RewardProductID];
                composition.Add(new ArchetypeStack(archetype, 1));
                composition.Add(new SelectedRace(reward.Race));
                configureComponent(ref component, composition, InternalRewardType.Type.RacialPerkCards, RewardContainers.PerkBook);
                earned = new ArchetypesEarned(archetype);
                composition.Add(earned);
                composition.GetOne<AmountEarned>().Increment(1);
            }
        }

        private static void parse(HydraCurrencyReward reward, DataComposition composition, ref RewardComponent component, RewardContainers container)
        {
            // The special flag is added before the currency check, so it stays in the composition
            // even when the currency type is rejected below.
            composition.Add(new RewardIsSpecial(reward.isSpecial));
            InternalRewardType.Type contentType = InternalRewardType.Type.NONE;
            if (reward.CurrencyType == HydraAttributes.GoldCurrency.Key)
            {
                contentType = InternalRewardType.Type.Gold;
            }
            else if (reward.CurrencyType == HydraAttributes.SoulGemsCurrency.Key)
            {
                contentType = InternalRewardType.Type.Gems;
            }
            else if (reward.CurrencyType == HydraAttributes.ArenaTicket.Key)
            {
                contentType = InternalRewardType.Type.Tickets;
            }
            if (contentType == InternalRewardType.Type.NONE)
            {
                Debug.LogError("Unexpected currency type: " + reward.CurrencyType);
                return;
            }
            // Example: gold rewards of 100 and 50 in one chest both resolve to Gold in a Bag, and
            // AmountEarned ends at 150; a gem reward in that chest would throw in
            // configureComponent.
            container = container != RewardContainers.NONE ? container : RewardContainers.Bag;
            configureComponent(ref component, composition, contentType, container);
            composition.GetOne<AmountEarned>().Increment(reward.RewardAmount);
        }

        /// <summary>
        /// Creates the component and adds it to the composition on the first call. Later calls only
        /// check that the container and content type match, and they throw on the first mismatch.
        /// </summary>
        private static void configureComponent(ref RewardComponent component, DataComposition composition, InternalRewardType.Type type, RewardContainers container)
        {
            if (component == null)
            {
                component = new RewardComponent(type, container);
                composition.Add(component);
            }
            else
            {
                if (component.Container != container)
                {
                    throw new System.InvalidOperationException("Chest contains many container types!");
                }
                if (component.ContentType != type)
                {
                    throw new System.InvalidOperationException("Chest contains many content types!");
                }
            }
        }
    }
}
