/*
 * Plays an endless loop of randomly built reward screens through the RewardController on the same
 * GameObject. Awake must run before ConfigureForTesting, which replaces the scene's Archetypes
 * component with one fed by offline data. It then waits for the Space key, a fade from black and
 * the data load before the loop starts. Each round fills batches by weighted draws from the
 * inspector's RewardEntry list, and EntryToReward turns each entry into reward definitions taken
 * from the loaded archetypes. The rarity and product lookups are built on first use and then
 * cached.
 */
using cardinal.src.rewards.data;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.async;
using solnerex.core.products;
using hydra.products;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    // dev/QA tool for showing rewards with minimal setup
    public class RewardTester : MonoBehaviour
    {
        /// <summary>
        /// Pool for the weighted draws in appendRewards. An entry's Weight counts only relative to
        /// the other positive weights, and entries with Weight zero or less are never drawn.
        /// </summary>
        [SerializeField]
        private List<RewardEntry> randomRewards = new List<RewardEntry>();

        /// <summary>
        /// The size and count ranges include both ends: appendRewards adds 1 to each max because
        /// the int overload of Random.Range excludes its upper bound. With 1 and 6, sizes 1 through
        /// 6 can occur.
        /// </summary>
        [SerializeField]
        private int minBatchSize = 1;

        [SerializeField]
        private int maxBatchSize = 6;

        [SerializeField]
        private int minBatchCount = 1;

        [SerializeField]
        private int maxBatchCount = 3;

        [SerializeField]
        private bool showPackDoinker;

        public bool ShowPackDoinker { get { return showPackDoinker; } }

        [SerializeField]
        private bool showLevelUpOnboarding = true;

        public bool ShowLevelUpOnboarding { get { return showLevelUpOnboarding; } }

        [SerializeField]
        private bool showRacialPerkTutorial = true;

        public bool ShowRacialPerkTutorial { get { return showRacialPerkTutorial; } }

        /// <summary>
        /// When true, getLevelUp offers only cards with more than one upgrade, so the player gets a
        /// choice. When false, it offers only cards with exactly one upgrade.
        /// </summary>
        [SerializeField]
        private bool cardLevelUpHasChoice;

        /// <summary>
        /// Used only as the header of the first batch in each round. Every later batch gets a
        /// QuestRewardsStinger.
        /// </summary>
        [SerializeField]
        private string victoryStinger = "MUCH VICTORY! REWARDS ARE YAY!";

        private RewardController controller;

        /// <summary>
        /// One list reused across rounds. It is cleared and refilled before each Play, so every
        /// RewardsModel receives this same instance.
        /// </summary>
        private readonly List<RewardBatch> batches = new List<RewardBatch>();

        /// <summary>
        /// Both caches are filled from archetypes on first use and never rebuilt while they have
        /// entries. They therefore reflect whatever data archetypes held at that moment.
        /// </summary>
        private readonly Dictionary<hydra.enums.Rarities, List<ArchetypeComponent>> archetypesByRarity = new Dictionary<hydra.enums.Rarities, List<ArchetypeComponent>>();
        private Dictionary<hydra.enums.ProductTypes, List<ArchetypeComponent>> productsByType = new Dictionary<hydra.enums.ProductTypes, List<ArchetypeComponent>>();

        private Archetypes archetypes;

        /// <summary>
        /// Requires a RewardController on this GameObject. configure later replaces the Archetypes
        /// found here.
        /// </summary>
        private void Awake()
        {
            archetypes = Finder.FindOrThrow<Archetypes>();
            controller = GetComponent<RewardController>();
        }

        /// <summary>
        /// Becomes true as soon as ConfigureForTesting is called, while the tester is still waiting
        /// for input and loading.
        /// </summary>
        public bool IsConfiguredForTesting { get; private set; }

        public void ConfigureForTesting()
        {
            IsConfiguredForTesting = true;
            StartCoroutine(configure());
        }

        private IEnumerator configure()
        {
            var newArchGO = archetypes.gameObject;
            // The old Archetypes component is removed and a new one is added to the same
            // GameObject, so only the offline source supplies data from here on.
            Destroy(archetypes);
            archetypes = newArchGO.AddComponent<Archetypes>();
            archetypes.SetSource(new cardinal.src.test.OfflineArchetypes());
            // The load command is created here but only yielded after the key wait and the fade.
            var loadCoro = CommandUtil.Execute(new LoadAsyncData(archetypes));

            // GetKeyUp is true only in the frame the key is released, so the check runs every
            // frame until that frame arrives.
            while (!Input.GetKeyUp(KeyCode.Space))
            {
                yield return null;
            }

            yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());

            yield return loadCoro;
            // With no archetypes, the card and product draws would have nothing to pick from, so
            // the tester removes itself instead of starting the loop.
            if (archetypes.All.Count == 0)
            {
                Debug.LogError("No Archetypes could be found! This is a server bug.");
                Destroy(this);
                yield break;
            }
            StartCoroutine(rewardTestingCoroutine());
        }

        private IEnumerator rewardTestingCoroutine()
        {
            // Each round rebuilds the batches and waits for Play to finish. It then waits for
            // Clear before the next round begins.
            while (true)
            {
                batches.Clear();
                appendRewards(batches);

                yield return controller.Play(new RewardsModel(batches, true));

                yield return controller.Clear();
            }
        }

        /// <summary>
        /// Adds between minBatchCount and maxBatchCount batches. Each holds between minBatchSize
        /// and maxBatchSize weighted draws. If the pool is empty or has no positive weight, nothing
        /// is added.
        /// </summary>
        private void appendRewards(List<RewardBatch> batches)
        {
            if (randomRewards.Count > 0)
            {
                // Only positive weights are summed, matching the draw loop below, which skips the
                // same entries.
                var totalWeight = 0;
                foreach (var entry in randomRewards)
                {
                    if (entry.Weight > 0)
                    {
                        totalWeight += entry.Weight;
                    }
                }

                if (totalWeight > 0)
                {
                    var batchCount = UnityEngine.Random.Range(minBatchCount, maxBatchCount + 1);
                    if (batchCount > 0)
                    {
                        for (var j = 0; j < batchCount; j++)
                        {
                            var batchSize = UnityEngine.Random.Range(minBatchSize, maxBatchSize + 1);
                            if (batchSize > 0)
                            {
                                var rewards = new List<RewardComponent>(batchSize);
                                RewardStinger stinger;
                                if (j == 0)
                                {
                                    stinger = new GenericRewardsStinger(victoryStinger);
                                }
                                else
                                {
                                    stinger = new QuestRewardsStinger();
                                }

                                for (var i = 0; i < batchSize; i++)
                                {
                                    RewardEntry entry = null;

                                    // Example with weights 3, 0 and 2: the total is 5 and random
                                    // is in 0 to 4. For 4, subtracting 3 leaves 1, the zero weight
                                    // is skipped, and subtracting 2 gives -1, so the third entry
                                    // is chosen. Values 0 to 2 pick the first entry.
                                    var random = UnityEngine.Random.Range(0, totalWeight);
                                    foreach (var rewardEntry in randomRewards)
                                    {
                                        if (rewardEntry.Weight > 0)
                                        {
                                            random -= rewardEntry.Weight;
                                            if (random < 0)
                                            {
                                                entry = rewardEntry;
                                                break;
                                            }
                                        }
                                    }

                                    if (entry != null)
                                    {
                                        rewards.Add(EntryToReward(entry));
                                    }
                                }

                                // Batches that end up empty are not added, so a round can hold
                                // fewer batches than batchCount.
                                if (rewards.Count > 0)
                                {
                                    batches.Add(new RewardBatch() { Stinger = stinger, Rewards = rewards.AsReadOnly() });
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks a rarity from the quantity, then one random card of that rarity, and adds that
        /// same card quantity times. For example, quantity 3 always gives three copies of a single
        /// Common card.
        /// </summary>
        public void getCards(List<solnerex.core.products.RewardDefinition> rewards, int quantity)
        {
            populateArchetypesByRarity();

            hydra.enums.Rarities rarity;

            if (quantity > 2)
            {
                rarity = hydra.enums.Rarities.Common;
            }
            else
            {
                // For a single card, 0 to below 0.1 gives Epic, 0.1 to below 0.4 gives Rare, and
                // the rest gives Uncommon: roughly 10%, 30% and 60%. A quantity of 2 splits evenly
                // between Common and Uncommon.
                var randomValue = UnityEngine.Random.value;
                if (quantity == 2)
                {
                    if (randomValue < .5f)
                    {
                        rarity = hydra.enums.Rarities.Common;
                    }
                    else
                    {
                        rarity = hydra.enums.Rarities.Uncommon;
                    }
                }
                else if (randomValue < .1)
                {
                    rarity = hydra.enums.Rarities.Epic;
                }
                else if (randomValue < .4)
                {
                    rarity = hydra.enums.Rarities.Rare;
                }
                else
                {
                    rarity = hydra.enums.Rarities.Uncommon;
                }
            }

            // The list for the chosen rarity must hold at least one card, because getRandom cannot
            // pick from an empty list.
            var id = getRandom(archetypesByRarity[rarity]).ArchetypeID;
            for (var i = 0; i < quantity; i++)
            {
                rewards.Add(new hydra.products.ArchetypeReward(id));
            }
        }

        /// <summary>
        /// Uses the same rarity rule as getCards, but adds RacialReward entries tagged with the
        /// given race instead of plain archetype rewards.
        /// </summary>
        public void getRacialPerk(List<solnerex.core.products.RewardDefinition> rewards, int quantity, hydra.enums.Races race)
        {
            populateArchetypesByRarity();

            hydra.enums.Rarities rarity;

            if (quantity > 2)
            {
                rarity = hydra.enums.Rarities.Common;
            }
            else
            {
                var randomValue = UnityEngine.Random.value;
                if (quantity == 2)
                {
                    if (randomValue < .5f)
                    {
                        rarity = hydra.enums.Rarities.Common;
                    }
                    else
                    {
                        rarity = hydra.enums.Rarities.Uncommon;
                    }
                }
                else if (randomValue < .1)
                {
                    rarity = hydra.enums.Rarities.Epic;
                }
                else if (randomValue < .4)
                {
                    rarity = hydra.enums.Rarities.Rare;
                }
                else
                {
                    rarity = hydra.enums.Rarities.Uncommon;
                }
            }

            var id = getRandom(archetypesByRarity[rarity]).ArchetypeID;
            for (var i = 0; i < quantity; i++)
            {
                rewards.Add(new cardinal.src.products.RacialReward(id, race));
            }
        }

        /// <summary>
        /// Builds one LevelUpReward whose offer maps a single random eligible card to its upgrade
        /// targets. Which cards are eligible depends on cardLevelUpHasChoice.
        /// </summary>
        private void getLevelUp(List<RewardDefinition> definitions)
        {
            var levelUp = new LevelUpReward();
            var offer = new cardinal.src.cardProgression.SerializableCardProgressionOffer();
            offer.UpgradeOptions = new Dictionary<solnerex.core.archetypes.ArchetypeID, solnerex.core.archetypes.ArchetypeID[]>();

            var levelUpCards = new List<ArchetypeComponent>();

            if (cardLevelUpHasChoice)
            {
                levelUpCards.AddRange(archetypes.All.Values.Where(a => splitUpgrade(a)));
            }
            else
            {
                levelUpCards.AddRange(archetypes.All.Values.Where(a => singleUpgrade(a)));
            }

            // At least one archetype must pass the filter; with none, Range(0, 0) returns 0 and
            // the index fails.
            var card = levelUpCards[UnityEngine.Random.Range(0, levelUpCards.Count)];
            offer.UpgradeOptions[card.ArchetypeID] = card.GetOne<CardProgressionData>().Upgrades.ToArray();
            levelUp.CardProgressionOffer = offer;
            definitions.Add(levelUp);
        }

        /// <summary>
        /// Archetypes without CardProgressionData pass neither this filter nor splitUpgrade.
        /// </summary>
        private bool singleUpgrade(ArchetypeComponent arch)
        {
            CardProgressionData upgradeData;
            if (arch.TryGetOne(out upgradeData))
            {
                return upgradeData.Upgrades.Count == 1;
            }

            return false;
        }

        private bool splitUpgrade(ArchetypeComponent arch)
        {
            CardProgressionData upgradeData;
            if (arch.TryGetOne(out upgradeData))
            {
                return upgradeData.Upgrades.Count > 1;
            }

            return false;
        }

        /// <summary>
        /// Keys exist only for Common, Uncommon, Rare and Epic. Non-cards, cards with no rarity
        /// value and cards of any other rarity are left out.
        /// </summary>
        private void populateArchetypesByRarity()
        {
            if (archetypesByRarity.Count == 0)
            {
                archetypesByRarity.Add(hydra.enums.Rarities.Common, new List<ArchetypeComponent>());
                archetypesByRarity.Add(hydra.enums.Rarities.Uncommon, new List<ArchetypeComponent>());
                archetypesByRarity.Add(hydra.enums.Rarities.Rare, new List<ArchetypeComponent>());
                archetypesByRarity.Add(hydra.enums.Rarities.Epic, new List<ArchetypeComponent>());

                foreach (var arch in archetypes.All)
                {
                    if (CardUtil.IsCard(arch.Value))
                    {
                        var rarityData = arch.Value.GetOne<HydraRarityData>();
                        List<ArchetypeComponent> list;
                        if (rarityData.Value.HasValue && archetypesByRarity.TryGetValue(rarityData.Value.Value, out list))
                        {
                            list.Add(arch.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uniform pick. The exclusive upper bound of Range gives indices 0 to Count - 1, and an
        /// empty list throws.
        /// </summary>
        private T getRandom<T>(IList<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        private bool isPack(ArchetypeComponent arch)
        {
            HydraProductData productData;
            if (arch.TryGetOne(out productData))
            {
                return productData.ProductType == hydra.enums.ProductTypes.Packs;
            }
            return false;
        }

        /// <summary>
        /// Chooses one pack archetype and adds it quantity times. A quantity of zero or less adds
        /// nothing.
        /// </summary>
        private void getPacks(List<solnerex.core.products.RewardDefinition> rewards, int quantity)
        {
            assertProducts();

            if (quantity > 0)
            {
                var id = getRandom(productsByType[hydra.enums.ProductTypes.Packs]).ArchetypeID;

                for (var i = 0; i < quantity; i++)
                {
                    rewards.Add(new hydra.products.ArchetypeReward(id));
                }
            }
        }

        /// <summary>
        /// Ignores the entry's quantity and returns a single random deck.
        /// </summary>
        private ArchetypeReward getDeck()
        {
            assertProducts();

            var pack = getRandom(productsByType[hydra.enums.ProductTypes.Decks]);
            return new hydra.products.ArchetypeReward(pack.ArchetypeID);
        }

        /// <summary>
        /// Adds one random campaign. The entry's quantity is not used.
        /// </summary>
        private void getMap(List<RewardDefinition> definitions)
        {
            assertProducts();

            var pack = getRandom(productsByType[hydra.enums.ProductTypes.Campaigns]);
            definitions.Add(new hydra.products.ArchetypeReward(pack.ArchetypeID));
        }

        /// <summary>
        /// Adds a disc reward built from a fixed string, whatever the entry's quantity.
        /// </summary>
        private void getPromoCode(List<RewardDefinition> definitions)
        {
            assertProducts();

            definitions.Add(new cardinal.src.products.DiscReward("DoomWolf"));
        }

        /// <summary>
        /// Builds its own component, so EntryToReward skips the generic Create. The title is
        /// premium or plain with even odds, and half the time a BonusQuestEarned with a new random
        /// achievement ID is attached.
        /// </summary>
        private RewardComponent getTitleRewardComponent(List<RewardDefinition> definitions)
        {
            var titleReward = UnityEngine.Random.value < .5f ?
                RewardComponent.Create(new AchievementTitleData("The Enpremiumer", "I'm extra specially premium, can't you tell?", true)) :
                RewardComponent.Create(new AchievementTitleData("The Entitled", "I have a title! But it isn't premium."));

            //need to start a quest player too
            if (UnityEngine.Random.value < .5f)
            {
                Debug.Log("Bonus Quest");
                var achievement = new solnerex.core.achievements.AchievementComponent(new solnerex.core.achievements.AchievementID(System.Guid.NewGuid()), new solnerex.core.localization.LocalizableText("BonusQuest"));
                new DataComposition(achievement);
                titleReward.Add(new BonusQuestEarned(achievement));
            }

            return titleReward;
        }

        /// <summary>
        /// Built once and cached. Every product is kept except decks and campaigns whose name
        /// contains "product.".
        /// </summary>
        private void assertProducts()
        {
            // Every product type seen gets a key, even when all its archetypes are filtered out,
            // so such a type maps to an empty list. The map is rebuilt on each call only while it
            // is still empty.
            if (productsByType.Count == 0)
            {
                foreach (var arch in archetypes.All)
                {
                    bool useTestingProducts = true;
                    HydraProductData productData;
                    if (arch.Value.TryGetOne(out productData))
                    {
                        if (!productsByType.ContainsKey(productData.ProductType))
                        {
                            productsByType.Add(productData.ProductType, new List<ArchetypeComponent>());
                        }

                        if (productData.ProductType == hydra.enums.ProductTypes.Decks
                            || productData.ProductType == hydra.enums.ProductTypes.Campaigns)
                        {
                            // Decks and campaigns whose name contains "product." are left out.
                            useTestingProducts = !arch.Value.GetOne<solnerex.core.data.composition.NameLookup>().Name.Contains("product.");
                        }

                        if (useTestingProducts)
                        {
                            productsByType[productData.ProductType].Add(arch.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts one entry into a RewardComponent. Most types only add definitions, which are
        /// wrapped by Create below. AttributeIntroCards and Title build the component themselves.
        /// </summary>
        private RewardComponent EntryToReward(RewardEntry entry)
        {
            var definitions = new List<RewardDefinition>();
            RewardComponent reward = null;
            var container = entry.Container;

            switch (entry.Reward)
            {
                case InternalRewardType.Type.Gold:
                    definitions.Add(new hydra.products.HydraCurrencyReward(entry.Quantity, hydra.attributes.HydraAttributes.GoldCurrency.Key));
                    break;
                case InternalRewardType.Type.Gems:
                    definitions.Add(new hydra.products.HydraCurrencyReward(entry.Quantity, hydra.attributes.HydraAttributes.SoulGemsCurrency.Key));
                    break;
                case InternalRewardType.Type.Pack:
                    getPacks(definitions, entry.Quantity);
                    break;
                case InternalRewardType.Type.Card:
                    getCards(definitions, entry.Quantity);
                    break;
                case InternalRewardType.Type.Deck:
                    definitions.Add(getDeck());
                    break;
                case InternalRewardType.Type.Tickets:
                    definitions.Add(new hydra.products.HydraCurrencyReward(entry.Quantity, hydra.attributes.HydraAttributes.ArenaTicket.Key));
                    break;
                // The intro reward is created here from the card definitions, so the generic
                // Create branch below is skipped for this type.
                case InternalRewardType.Type.AttributeIntroCards:
                    getCards(definitions, entry.Quantity);
                    reward = RewardComponent.CreateIntroReward(definitions, container);
                    break;
                case InternalRewardType.Type.RacialPerkCards:
                    // Racial perk test rewards always use the same fixed race.
                    getRacialPerk(definitions, entry.Quantity, hydra.enums.Races.Argonian);
                    break;
                case InternalRewardType.Type.Title:
                    reward = getTitleRewardComponent(definitions);
                    break;
                case InternalRewardType.Type.LevelUp:
                    getLevelUp(definitions);
                    break;
                case InternalRewardType.Type.Map:
                    getMap(definitions);
                    break;
                case InternalRewardType.Type.Disc:
                    getPromoCode(definitions);
                    break;
                default:
                    Debug.LogError("Unexpected type: " + entry.Reward);
                    break;
            }

            // Components built from definitions are flagged IsInTesting when they carry
            // CardLevelUpEarned, and get the entry's flavor.
            if (definitions.Count > 0 && reward == null)
            {
                reward = RewardComponent.Create(definitions, container);
                CardLevelUpEarned levelUpData;

                if (reward.TryGetOne(out levelUpData))
                {
                    levelUpData.IsInTesting = true;
                }

                reward.ContentFlavor = entry.Flavor;
            }
            else if (definitions.Count > 0)
            {
                // When the component was built earlier, as for intro cards, the flavor goes on the
                // last definition instead. Title entries have no definitions, so they receive no
                // flavor.
                definitions[definitions.Count - 1].Flavor = entry.Flavor;
            }

            // Returns null when nothing was produced, for example a Pack entry with Quantity 0 or
            // an unknown type.
            return reward;
        }

        /// <summary>
        /// Quantity is the amount for gold, gems and tickets, and the number of copies for packs,
        /// cards and racial perks. Deck, Title, LevelUp, Map and Disc ignore it.
        /// </summary>
        [System.Serializable]
        public class RewardEntry
        {
            [SerializeField]
            public RewardContainers Container;

            [SerializeField]
            public InternalRewardType.Type Reward;

            public int Quantity;
            public int Weight;

            [SerializeField]
            public string Flavor = string.Empty;
        }

    }
}
