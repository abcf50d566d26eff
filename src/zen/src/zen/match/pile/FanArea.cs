/*
 * Lays out the children of an entity supplied by the parent, plus any manually added overrides, as
 * a fan. Each card sits on an arc of the given radius and is rotated about the up axis to follow
 * the arc. Each card is also raised by verticalSpacing per index, and its own radius is shifted by
 * radiusSpacing. The entity arrives later, through a coroutine started on enable, and updateCards
 * does nothing until it is set. When any card's parent is owned by the first player account, the
 * cards are sorted by petal count and then by guardian count.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.account;
using solnerex.core;
using solnerex.core.prefabs.implementations.byflavor;
using System.Collections.Generic;
using System;
using System.Linq;
using solnerex.core.rendererManagement;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using zen.attributes;
using solnerex.core.util;

namespace zen.src.zen.match.pile
{
    public class FanArea : RenderRequester
    {
        [SerializeField]
        private float spacing = 1;

        [SerializeField]
        private float verticalSpacing = 0.05f;

        [SerializeField]
        private float radius = 10;

        [SerializeField]
        private float radiusSpacing = -0.1f;

        [SerializeField]
        private MatchCardLayer layer = MatchCardLayer.PlayAreas;

        /// <summary>
        /// These entities are rendered alongside the entity's own children until ClearOverrides
        /// empties the list.
        /// </summary>
        private List<EntityComponent> childOverrides = new List<EntityComponent>();

        [SerializeField]
        private string[] flavors = new string[] { };

        private EntityComponent entity = null;
        private MatchData matchData = null;

        protected override void start()
        {
            base.start();
            matchData = Finder.FindOrThrow<MatchData>();
        }

        public void AddOverride (EntityComponent entity) {
            childOverrides.Add (entity);
        }

        public void ClearOverrides () {
            childOverrides.Clear ();
        }


        void OnEnable()
        {
            StartCoroutine(GetEntity());
        }

        private IEnumerator GetEntity()
        {
            // Polls once per frame until the parent SubscriptionProvider has data, then takes its
            // entity.
            var ctx = GetComponentInParent<SubscriptionProvider>();
            while (ctx.Data == null) yield return null;
            entity = ctx.Data.GetOne<EntityComponent>();
        }

        HashSet<EntityComponent> toRenderSet = new HashSet<EntityComponent>();
        List<EntityComponent> toRender = new List<EntityComponent>();

        /// <summary>
        /// Nulls sort last, then entities sort ascending by petal count, then by guardian count.
        /// Hash codes break ties, so distinct entities with equal counts still get an order. Both
        /// attributes are read with Value.Value, so each non-null entity must carry them.
        /// </summary>
        public static int ComparePetals (EntityComponent a, EntityComponent b)
        {
            if (null == a && null == b)
                return 0;
            if (null == a)
                return 1;
            if (null == b)
                return -1;

            var pa = a.GetAttribute (LotusAttributes.NumberOfPetals).Value.Value;
            var pb = b.GetAttribute (LotusAttributes.NumberOfPetals).Value.Value;

            var ga = a.GetAttribute (LotusAttributes.NumberOfGuardians).Value.Value;
            var gb = b.GetAttribute (LotusAttributes.NumberOfGuardians).Value.Value;

            if (pa != pb)
                return pa.CompareTo (pb);
            if (ga != gb)
                return ga.CompareTo (gb);
            return a.GetHashCode ().CompareTo (b.GetHashCode ());
        }

        protected override void updateCards (IDictionary<DataComposition, VisibilityConfiguration> icards)
        {
            if (null == entity)
                return;

            // The cast requires the caller to pass a concrete Dictionary.
            var cards = (Dictionary<DataComposition, VisibilityConfiguration>)icards;
            toRenderSet.Clear ();
            toRender.Clear ();

            // Only the first player account decides whether the cards are sorted.
            var account = matchData.Entities.PlayerAccounts [0];
            bool anyCommanderRunes = false;

            foreach (var c in entity.Children)
            {
                if (c.Parent.OwningPlayerID == account)
                    anyCommanderRunes = true;
                toRenderSet.Add (c);
            }

            // Because the set drops duplicates, an override that is already a child is laid out
            // only once.
            foreach (var c in childOverrides) {
                if (c.Parent.OwningPlayerID == account)
                    anyCommanderRunes = true;
                toRenderSet.Add (c);
            }


            int nChildren = toRenderSet.Count;
            toRender.AddRange (toRenderSet);
            if (anyCommanderRunes)
                toRender.Sort (ComparePetals);
            var count = toRenderSet.Count ();

            for (var i = 0; i < count; ++i)
            {
                var child = toRender [i];
                var config = (LotusConfiguration)getConfig (cards, child);
                // The angle in radians is centred on zero. With 4 cards, spacing 1 and radius 10,
                // i = 0..3 gives -0.15, -0.05, 0.05 and 0.15.
                var rad = (i-nChildren/2f+0.5f) * spacing / radius;

                config.Show = true;
                // The arc centre is pushed back by radius, so a card at angle zero sits at the
                // local origin. The same centred offset times radiusSpacing changes each card's
                // radius; with -0.1, cards 0 and 3 of four get radius 10.15 and 9.85. The rotation
                // converts radians to degrees about the up axis.
                config.Transform = new LocalTransform(
                    Vector3.back * radius + 
                    new Vector3 (Mathf.Sin (rad), verticalSpacing * i, Mathf.Cos (rad)) * (radius + ((i - nChildren / 2f + 0.5f) * radiusSpacing)),
                    Vector3.one,
                    Quaternion.AngleAxis (rad * 180 / 3.1415927f, Vector3.up)).ToGlobal (transform);
                config.hierarchyData.Parent = transform;
                config.flavorConfig.AddFlavors (flavors);
            }
        }

        public override int Layer
        {
            get { return (int)layer; }
        }

        /// <summary>
        /// Draws an editor preview of a four-card fan as small cyan spheres. It uses the same
        /// formula as updateCards, since i-1.5 equals i-4/2+0.5.
        /// </summary>
        public void OnDrawGizmosSelected () {
            Gizmos.color = Color.cyan;
            for (int i = 0; i<4; ++i) {
                var rad = (i-1.5f) * spacing / radius;
                GlobalTransform gt = new LocalTransform(
                    Vector3.back * radius + 
                    new Vector3 (Mathf.Sin (rad), verticalSpacing * i, Mathf.Cos (rad)) * (radius + ((i - 4 / 2f + 0.5f) * radiusSpacing)),
                    Vector3.one,
                    Quaternion.AngleAxis (rad * 180 / 3.1415927f, Vector3.up)).ToGlobal (transform);
                Gizmos.DrawSphere (gt.position, 0.033f);
            }
            
        }
    }
}
