/*
 * Resizes an avatar's sphere collider according to whether any card in that player's two support
 * areas is currently selectable: the large settings apply when none is, and the default settings
 * apply otherwise. modelChanged fetches the selection indicators and picks the support-area child
 * lists for the player that matches the model, and dirtyUpdate then scans those lists. The version
 * override adds the selection version to the reported version.
 */
using cardinal.match.selection;
using cardinal.src.collections;
using solnerex.core;
using solnerex.core.match;
using System;
using UnityEngine;

namespace cardinal.src.match.selection
{
    /// <summary>
    /// The collider size is smaller when the avatar's associated support areas become selectable.
    /// </summary>
    [RequireComponent(typeof(SphereCollider))]
    public class AvatarColliderSwap : VersionedSubscriber<EntityComponent>
    {
        /// <summary>
        /// Serializable so that both size presets can be edited in the Inspector.
        /// </summary>
        [Serializable]
        private struct SphereColliderInfo
        {
            public Vector3 Center;
            public float Radius;

            public void Apply(SphereCollider collider)
            {
                collider.center = Center;
                collider.radius = Radius;
            }
        }


        private HintingModel selection;
        private CombinedVersionedList<EntityComponent> supportEntities;
        private SphereCollider avatarCollider;

        [SerializeField]
        private SphereColliderInfo largeCollider = default(SphereColliderInfo);
        [SerializeField]
        private SphereColliderInfo defaultCollider = default(SphereColliderInfo);

        public AvatarColliderSwap()
        {
            // Starts as an empty combined list, so a dirtyUpdate that runs before modelChanged
            // finds no support entities and applies the large collider.
            supportEntities = new CombinedVersionedList<EntityComponent>();
        }

        protected override void start()
        {
            avatarCollider = gameObject.GetComponent<SphereCollider>();
        }

        protected override void modelChanged()
        {
            selection = HydraSelectionControl.Get().Indicators;

            HydraMatchMessageConsumer consumer = Finder.FindOrThrow<HydraMatchMessageConsumer>();
            var tt = consumer.SelectionModel;
            // Any model that is not player 1's is treated as player 2.
            if(tt.Entities.Player1.Player == model)
            {
                supportEntities = new CombinedVersionedList<EntityComponent>(
                    tt.Entities.Player1.LeftSupportArea.Children,
                    tt.Entities.Player1.RightSupportArea.Children
                );
            }
            else
            {
                supportEntities = new CombinedVersionedList<EntityComponent>(
                    tt.Entities.Player2.LeftSupportArea.Children,
                    tt.Entities.Player2.RightSupportArea.Children
                );
            }
        }

        protected override void dirtyUpdate()
        {
            var noneInteractable = true;
            // Stops at the first selectable support entity. For example, one selectable card in
            // the right area is enough to select the default size.
            for (int i = 0; i < supportEntities.Count; i++)
            {
                if (selection.Selectable.Contains(supportEntities[i].EntityID))
                {
                    noneInteractable = false;
                    break;
                }
            }

            if(noneInteractable)
            {
                largeCollider.Apply(avatarCollider);
            }
            else
            {
                defaultCollider.Apply(avatarCollider);
            }
        }

        protected override ulong version
        {
            // A null selection adds 0. For example, a base version of 5 and a selection version of
            // 3 report 8.
            get { return base.version + (selection == null ? 0 : selection.Version); }
        }
    }
}
