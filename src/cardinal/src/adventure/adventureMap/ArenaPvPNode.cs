/*
 * Adventure-map node that stands for the PvP opponent. Awake creates a material loader whose
 * callback puts the opponent's avatar material on the renderer. On a match, FlyOut finds the
 * opponent's avatar image for that loader and fills opponentIntro with the opponent's name and
 * title. Node updates only snap the node to defeated when it is complete and no state change is
 * pending.
 */
using cardinal.src.avatars;
using cardinal.src.account;

using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.u5bundles.bundles.caching;
using solnerex.u5bundles.bundles;
using hydra.enums;
using UnityEngine;
using cardinal.cards.data;

namespace cardinal.src.adventure.adventureMap
{

    public class ArenaPvPNode : ArenaNodeBase
    {
        [SerializeField]
        Renderer imageRenderer;

        [SerializeField]
        private new SubscriptionProvider opponentIntro;

        private BundleLoader<Material> loader;



        private void Awake()
        {
            // The loader builds its asset name from the "{0}_avatar_mat" pattern and calls
            // handleLoaderChanged when its asset changes, so FlyOut only has to set AssetName.
            loader = new BundleLoader<Material>(new ComponentTracker(this), "{0}_avatar_mat", handleLoaderChanged);

        }
        void Start()
        {
            SetOpponentNumber(8);
        }

        public override void UpdateSelection(bool isSelected)
        {
            base.UpdateSelection(isSelected);
            if (isSelected)
            {
                animator.SetTrigger("Selected");
            }
            else
            {
                animator.ResetTrigger("Selected");
            }

        }

        public override void FlyOut(bool isMatch)
        {
            base.Exit(isMatch);
            if (isMatch)
            {
                var model = DataProvider.Get<MatchModel>();
                var availableAvatars = Finder.FindOrThrow<PlayerAvatarProvider>();
                var avatarID = model.PvPOpponentAvatar;
                //get the Avatar image
                foreach (ArchetypeComponent avatar in availableAvatars.AvailableAvatars)
                {
                    CardImageData image;
                    if (avatar.ArchetypeID == avatarID && avatar.TryGetOne(out image))
                    {
                        loader.AssetName = image.Image;
                    }
                }

                //Get the intro data
                var title = new AccountTitleData(model.PvPOpponentTitle);
                var name = new BasicName(model.PvPOpponentName);
                opponentIntro.Data = new DataComposition(name, title);
            }
        }

        public override bool IsVictory()
        {
            // A node without a model never counts as a victory.
            return model != null && model.State == AdventureNodeState.Complete;
        }


        public override void EntranceFinished()
        {
            // A pending state change starts only after the entrance animation has finished.
            if (HasPendingStateChange)
            {
                beginStateChange();
            }
        }

        protected override void updateNode(AdventureNodeModel nodeModel, bool animated)
        {
            // A pending change takes priority, so the instant defeat is skipped. States other than
            // Complete leave the node untouched.
            if (!HasPendingStateChange)
            {
                if (nodeModel.State == AdventureNodeState.Complete)
                {
                    DefeatInstant();
                }
            }
        }

        public override string GetName()
        {
            return "PvP Opponent";
        }

        /// <summary>
        /// Puts the avatar material on the node once the loader has it.
        /// </summary>
        private void handleLoaderChanged()
        {
            // Material is assigned only for a non-null asset, so a failed or cleared load keeps
            // the current material.
            if (loader.Asset != null)
            {
                imageRenderer.material = loader.Asset;
            }
        }
    }
}
