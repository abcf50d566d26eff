/*
 * Lays out a flower entity's petal and guardian children on fixed anchor transforms. Each area
 * registers itself in a static map keyed by the flower's petal count, so other code can reach the
 * area for a given flower. Petals fill anchorPoints in child order. Guardians are split by their
 * owner's colour: Invalid or Green owners go to crawling anchors and every other colour goes to
 * flying anchors. Overrides are entities added to the flower for a while. ReturnOverridesToHand
 * moves them to the first player's hand, and once the flower has no children left, it tells the
 * GardenRenderer to finish it.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.account;
using solnerex.core;
using solnerex.core.prefabs.implementations.byflavor;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.rendererManagement;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.commands;
using solnerex.core.util;
using zen.enums;
using zen.attributes;
using src.match.renderManagement.flavoredRenderProvider;
using zen.src.zen.match.renderer;
using zen.data;
using zen.src.match.animations.commands;
using cardinal.renderer.configData;

namespace zen.src.zen.match.pile
{
    public class FlowerArea : RenderRequester
    {
        MatchData matchData;

        [SerializeField]
        private Transform[] anchorPoints = null;

        [SerializeField]
        private Transform[] crawlingGuardianAnchors = null;

        [SerializeField]
        private Transform[] flyingGuardianAnchors = null;

        [SerializeField]
        private string[] petalFlavors = null;

        [SerializeField]
        private string[] guardianFlavors = null;

        private List<EntityComponent> childOverrides = new List<EntityComponent> ();

        private EntityComponent flower = null;

        private int numberOfPetals = 0;

        /// <summary>
        /// GetEntity fills this map. A later area with the same petal count replaces the earlier
        /// one, and GetInstance throws KeyNotFoundException for a count that no area has
        /// registered.
        /// </summary>
        private static Dictionary<int, FlowerArea> instances = new Dictionary<int, FlowerArea>();

        public static FlowerArea GetInstance (int numberOfPetals) {
            return instances [numberOfPetals];
        }

        protected override void start()
        {
            base.start();
            matchData = Finder.FindOrThrow<MatchData>();
        }

        /// <summary>
        /// The flower must already be set by GetEntity. The override becomes a real child of the
        /// flower and is also tracked here so it can be returned later.
        /// </summary>
        public void AddOverride (EntityComponent entity) {
            childOverrides.Add (entity);
            flower.AddChild (entity);
        }

        public void ClearOverrides () {
            childOverrides.Clear ();
        }

        public IEnumerator ReturnOverridesToHand () {
            if (!CollectionUtil.IsEmpty(childOverrides)) {
                // The curve-group command receives the flower's remaining children, the overrides
                // and the hand's children. Its flavors are built from the pile names of the flower
                // and of the first override. Its atomic action moves each override into player 0's
                // hand pile and then clears the list.
                yield return new RunCommandsInCurveGroup (
                    flower.Children.Except(childOverrides),
                    childOverrides, 
                    matchData.Entities.GetPlayerPile (0, "hand").Children,
                    new PrefabFlavorContext().WithFlavors(
                        "From" + matchData.GetPileNameFor(flower),
                        "To" + matchData.GetPileNameFor(childOverrides.First())),
                    SOLNEREXEnumerable.Only(new AtomicAction(() => {
                        foreach (var e in childOverrides) {
                            matchData.Entities.GetPlayerPile (0, "hand").AddChild (e);
                        }
                        ClearOverrides ();
                    })));
            }
            // This check follows the yielded command, so a flower that only held overrides is
            // finished.
            if (!HasChildren()) {
                Finder.FindOrThrow<GardenRenderer>().FinishFlower (flower.GetAttribute(LotusAttributes.NumberOfPetals).Value.Value);
            }
            yield break;
        }

        /// <summary>
        /// Returns true while any override is tracked or the flower has children. It returns false
        /// before the flower is known if no overrides exist.
        /// </summary>
        public bool HasChildren () {
            return !CollectionUtil.IsEmpty (childOverrides) || (
                null != flower && !CollectionUtil.IsEmpty (flower.Children));
        }


        void OnEnable()
        {
            StartCoroutine(GetEntity());
        }

        private IEnumerator GetEntity()
        {
            var ctx = GetComponentInParent<SubscriptionProvider>();
            while (ctx.Data == null) yield return null;
            flower = ctx.Data.GetOne<EntityComponent>();
            numberOfPetals = flower.GetAttribute (LotusAttributes.NumberOfPetals).Value.Value;
            // Registration waits for the flower, so GetInstance for this count fails until then.
            instances [numberOfPetals] = this;
        }

        private void SetPetalPosition (EntityComponent entity, VisibilityConfiguration config, int index, string[] flavors)
        {
            config.Show = true;
            // An index beyond the anchor list clamps to the last anchor, so extra petals stack on
            // it.
            config.Transform = new GlobalTransform (anchorPoints [Mathf.Min(index, anchorPoints.Length-1)]);
            config.GetOne<HierarchyData>().Parent = transform;
            config.GetOne<FlavorConfig>().AddFlavors (flavors);
        }

        private void SetGuardianPosition (EntityComponent entity, VisibilityConfiguration config, Colors color, Transform anchor, string[] flavors, bool elderGuardian)
        {
            config.Show = true;
            config.Transform = new GlobalTransform (anchor);
         		config.GetOne<HierarchyData>().Parent = transform;
            var flavorConfig = config.GetOne<FlavorConfig>();
            flavorConfig.AddFlavors (flavors);
            flavorConfig.AddFlavor (color.ToString ());
            // Elder guardians get an extra "Elder" flavor and a slightly smaller scale, 0.66
            // against 0.7.
            if (elderGuardian) {
                flavorConfig.AddFlavor("Elder");
                config.Transform.scale = Vector3.one * 0.66f;
            }
            else {
                config.Transform.scale = Vector3.one * 0.7f;
            }
        }

        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            if (null == flower)
                return;

            // The counter advances only for petals, so guardians mixed in among the children do
            // not use up petal anchors.
            int count = 0;
            foreach (var petal in flower.Children)
            {
                if (petal.GetAttribute(LotusAttributes.CardType).Value == CardTypes.Petal) {
                    SetPetalPosition (petal, getConfig(cards, petal), count, petalFlavors);
                    count++;
                }
            }

            int crawlingGuardianSlot = 0;
            int flyingGuardianSlot = 0;
            foreach (var child in flower.Children) {
                if (child.GetAttribute(LotusAttributes.CardType).Value == CardTypes.Guardian)
                {
                    var color = matchData.Entities.PlayersByAccountID [child.OwningPlayerID].GetOne<PlayerData>().Color;
                    // A guardian counts as elder when its NumberOfGuardians exceeds 1. A null
                    // value compares false, so a missing value gives a regular guardian.
                    var elderGuardian = (child.GetAttribute(LotusAttributes.NumberOfGuardians).Value) > 1;
                    // Crawling and flying anchors each keep their own slot counter, clamped to the
                    // last anchor of that list.
                    if (Colors.Invalid == color || Colors.Green == color) {
                        SetGuardianPosition (child, getConfig (cards, child), color, 
                            crawlingGuardianAnchors [Mathf.Min(crawlingGuardianSlot, crawlingGuardianAnchors.Length-1)],
                            guardianFlavors, elderGuardian);
                        crawlingGuardianSlot++;
                    }
                    else {
                        SetGuardianPosition (child, getConfig (cards, child), color, 
                            flyingGuardianAnchors [Mathf.Min(flyingGuardianSlot, flyingGuardianAnchors.Length-1)],
                            guardianFlavors, elderGuardian);
                        flyingGuardianSlot++;
                    }
                }
            }
        }

        public override int Layer
        {
            get { return (int)MatchCardLayer.RHUD; }
        }
    }
}
