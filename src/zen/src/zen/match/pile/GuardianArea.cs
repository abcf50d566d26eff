/*
 * Places the children of an entity supplied by the parent onto anchor transforms. Each child is
 * tagged with flavors plus its owner's colour name. A child whose NumberOfGuardians is exactly 2
 * goes to the single elder anchor with the elder flavors. Other children use their SlotPosition
 * or, when it is unset, the next running index. The colour string is cached and recomputed only
 * when the owning player changes between children.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.account;
using solnerex.core;
using solnerex.core.prefabs.implementations.byflavor;
using System.Collections.Generic;
using solnerex.core.rendererManagement;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using zen.attributes;
using zen.data;
using zen.enums;

namespace zen.src.zen.match.pile
{
    public class GuardianArea : RenderRequester
    {
        [SerializeField]
        private Transform elderAnchor = null;

        [SerializeField]
        private Transform[] anchors = null;

        [SerializeField]
        private string[] flavors = null;

        [SerializeField]
        private string[] elderFlavors = null;

        private EntityComponent entityComponent = null;

        private MatchData matchData = null;

        protected override void start()
        {
            matchData = Finder.FindOrThrow<MatchData>();
            base.start();
        }

        private void OnEnable()
        {
            StartCoroutine(GetEntity());
        }

        private IEnumerator GetEntity()
        {
            var ctx = GetComponentInParent<SubscriptionProvider>();
            while (ctx.Data == null) yield return null;
            entityComponent = ctx.Data.GetOne<EntityComponent>();
        }

        /// <summary>
        /// These fields persist across updates, so consecutive children of the same player reuse
        /// the string instead of calling ToString again.
        /// </summary>
        private PlayerData cachedPlayer = null;
        private string cachedColor = null;

        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> icards)
        {
            // The cast requires the caller to pass a concrete Dictionary.
            var cards = (Dictionary<DataComposition, VisibilityConfiguration>)icards;
            if (null == entityComponent)
                return;

            int count = 0;


            foreach (var child in entityComponent.Children)
            {
                Transform anchor;
                var chosenFlavors = flavors;

                if (child.GetAttribute(LotusAttributes.NumberOfGuardians).Value == 2) {
                    anchor = elderAnchor;
                    chosenFlavors = elderFlavors;
                } else {
                    // The running counter counts only unslotted children, independent of any
                    // SlotPosition values. It indexes anchors directly, so it must stay below
                    // anchors.Length.
                    var pos = child.GetAttribute(LotusAttributes.SlotPosition).Value;
                    if (pos == null) {
                        pos = count;
                        count++;
                    }
                    anchor = anchors[pos.Value];
                }


                var config = (LotusConfiguration)getConfig(cards, child);
                config.Transform = new GlobalTransform (anchor);
                config.Show = true;

                var flavorConfig = config.flavorConfig;

                flavorConfig.AddFlavors (chosenFlavors);
                // The owner lookup requires every child's OwningPlayerID to be present in
                // PlayersByAccountID.
                var player = matchData.Entities.PlayersByAccountID [child.OwningPlayerID].GetOne<PlayerData>();
                if (cachedPlayer != player) {
                    cachedPlayer = player;
                    cachedColor = cachedPlayer.Color.ToString ();
                }
                flavorConfig.AddFlavor (cachedColor);
            }
        }

        public override int Layer
        {
            get { return (int)MatchCardLayer.PlayAreas; }
        }
    }
}
