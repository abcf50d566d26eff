/*
 * Builds the render data for one reward. It maps the reward's container kind to a tag name, loads
 * that prefab from Resources through rewardContainerLookup and instantiates it. It then gives the
 * container a material and a drop variant, and instantiates a fresh UI renderer. Material and drop
 * indices are drawn without replacement from pools kept on the factory. Each pool refills with 0
 * to Count-1 once empty, so an index repeats only after every index has been used. Attribute intro
 * containers get a paired material chosen by their type instead.
 */
using System.Collections.Generic;
using cardinal.src.prefabs.tagModules;
using cardinal.src.rewards.data;
using cardinal.src.tutorials;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class RewardFactory : MonoBehaviour
    {
        #region Variables

        [SerializeField] private TagsLookup rewardContainerLookup;
        [SerializeField] private TriggeredInstantiator uiPrefab;
        /// <summary>
        /// These pools persist across Create calls, which spreads materials and drop variants over
        /// successive rewards from the same factory.
        /// </summary>
        private List<int> randomBooks = new List<int>();
        private List<int> randomDrops = new List<int>();

        #endregion

        #region Public Methods

        public RewardRenderData Create(RewardComponent reward)
        {
            GameObject prefab = loadContainer(getLookupName(reward.Container));

            GameObject containerObject = GameObjectUtil.Instantiate(prefab);
            // The loaded container prefab is expected to carry a Reward3DController, which becomes
            // the render data's Container.
            Reward3DController container = containerObject.GetComponent<Reward3DController>();
            configureMaterial(reward.Container, container);
            randomizeDrop(container);

            TriggeredInstantiator uiRenderer = GameObjectUtil.Instantiate(uiPrefab);

            return new RewardRenderData(reward, container, uiRenderer);
        }

        #endregion

        #region Private Methods

        private string getLookupName(RewardContainers container)
        {
            string resourcePhrase = string.Empty;
            // PerkBag shares the Bag prefab, and the five attribute intros share AttributeBook. An
            // unlisted container gives an empty name.
            switch (container)
            {
                case RewardContainers.Bag:
                case RewardContainers.PerkBag:
                    resourcePhrase = "Bag";
                    break;
                case RewardContainers.HighBag:
                    resourcePhrase = "HighBag";
                    break;
                case RewardContainers.Book:
                    resourcePhrase = "Book";
                    break;
                case RewardContainers.MedBook:
                    resourcePhrase = "MedBook";
                    break;
                case RewardContainers.HighBook:
                    resourcePhrase = "HighBook";
                    break;
                case RewardContainers.PerkBook:
                    resourcePhrase = "PerkBook";
                    break;
                case RewardContainers.UpgradeBook:
                    resourcePhrase = "UpgradeBook";
                    break;
                case RewardContainers.WillpowerIntro:
                case RewardContainers.StrengthIntro:
                case RewardContainers.IntelligenceIntro:
                case RewardContainers.AgilityIntro:
                case RewardContainers.EnduranceIntro:
                    resourcePhrase = "AttributeBook";
                    break;
                case RewardContainers.Deck:
                    resourcePhrase = "Deck";
                    break;
                case RewardContainers.TitleScroll:
                    resourcePhrase = "Scroll";
                    break;
                case RewardContainers.Map:
                    resourcePhrase = "Map";
                    break;
                case RewardContainers.DBH:
                    resourcePhrase = "DBH";
                    break;
                case RewardContainers.TESO:
                    resourcePhrase = "TESO";
                    break;
            }
            return resourcePhrase;
        }

        private void configureMaterial(RewardContainers containerType, Reward3DController container)
        {
            if (RewardUtil.IsAttributeIntro(containerType))
            {
                container.GetComponent<PairedContainerMaterial>().Configure(containerType);
            }

            else
            {
                RandomMaterial containerMaterial = container.GetComponent<RandomMaterial>();

                // Containers without RandomMaterial keep whatever material the prefab has.
                if (containerMaterial != null)
                {
                    // The pool is sized from the first container's Count when refilled. For
                    // example, with Count 3 the pool becomes [0, 1, 2]. If the draw lands on 1,
                    // index 1 is applied and the pool becomes [0, 2].
                    if (randomBooks.Count < 1)
                    {
                        for (int i = 0; i < containerMaterial.Count; i++)
                        {
                            randomBooks.Add(i);
                        }
                    }
                    // The int overload of Random.Range excludes its upper bound, so wheel is
                    // always a valid pool position.
                    int wheel = Random.Range(0, randomBooks.Count);

                    containerMaterial.SetMaterialIndex(randomBooks[wheel]);
                    randomBooks.RemoveAt(wheel);
                }
            }
        }

        private void randomizeDrop(Reward3DController container)
        {
            // Randomizing container drop loop.
            RandomDrop containerDrop = container.GetComponent<RandomDrop>();

            if (containerDrop != null)
            {
                // This follows the same without-replacement scheme as the materials, with its own
                // pool, through RandomDrop.SetDropInt.
                if (randomDrops.Count < 1)
                {
                    for (int i = 0; i < containerDrop.Count; i++)
                    {
                        randomDrops.Add(i);
                    }
                }
                int wheel = Random.Range(0, randomDrops.Count);

                containerDrop.SetDropInt(randomDrops[wheel]);
                randomDrops.RemoveAt(wheel);
            }
        }

        private GameObject loadContainer(string name)
        {
            PrefabLookupEntry<TagsMetadata> rewardContainer;
            // A missing container tag only logs an error before ResourcePath is read.
            if (!rewardContainerLookup.TryGetFirst(TagContext.WithName(name), out rewardContainer))
            {
                Debug.LogError("No reward container found for " + name);
            }

            return (GameObject) Resources.Load(rewardContainer.ResourcePath);
        }

        #endregion
    }
}
