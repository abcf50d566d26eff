/*
 * Deck-editor flavour of the content renderer. Mock config data starts in Zoom mode. Each config
 * update forces Zoom, parents the card to targetParent with an identity local transform, disables
 * its collider and selects the draft or non-draft animator controller. Whether the scene is a
 * draft is read once from the DeckEditScene's subscription data and cached. Card stacks are
 * unwrapped to their item, both for the shown card and for the hangers.
 */
using cardinal.card.data;
using cardinal.renderer.configData;
using cardinal.adventure;
using solnerex.core;
using solnerex.core.rendererManagement.configData;
using hydra.deckeditor.data;
using UnityEngine;
using solnerex.core.data.composition;

namespace cardinal.src.ui.moz
{
    public class DeckEditorMozContentRenderer : CardinalMozContentRenderer
    {
        #region UnitySerializedFields
        [SerializeField]
        private RuntimeAnimatorController draftAnimController;
        [SerializeField]
        private RuntimeAnimatorController nonDraftAnimController;
        #endregion UnitySerializedFields

        /// <summary>
        /// Filled on the first config update and never cleared, so the draft flag stays fixed for
        /// the lifetime of this object.
        /// </summary>
        private DataComposition deckSceneData;
        private bool inDraft;

        public override int Layer
        {
            get
            {
                return 9;
            }
        }
        protected override VisibilityConfiguration generateMockRenderConfigData()
        {
            var vizConfig = base.generateMockRenderConfigData();
            var deckEditModeData = vizConfig.Add(new DeckEditorRendererMode());
            deckEditModeData.Mode = DeckEditorRendererMode.Modes.Zoom;
            
            return vizConfig;
        }

        protected override void updateRenderConfigData(VisibilityConfiguration visConfig)
        {
            //call the base
            base.updateRenderConfigData(visConfig);

            if(deckSceneData == null)
            {
                // FindOrThrow throws if no DeckEditScene exists when the first update arrives.
                deckSceneData = Finder.FindOrThrow<DeckEditScene>().GetComponent<SubscriptionProvider>().Data;
                inDraft = deckSceneData.Has<DraftData>();
            }

            if(mozAnimator != null)
            {
                // Reassigned on every update from the cached flag.
                mozAnimator.runtimeAnimatorController = inDraft ? draftAnimController : nonDraftAnimController;
            }

            //our own logic after the config data updates
            visConfig.GetOne<DeckEditorRendererMode>().Mode = DeckEditorRendererMode.Modes.Zoom;
            var transformData = visConfig.GetOne<TransformData>();
            transformData.Parent = targetParent;
            // An identity local transform under targetParent places the card exactly at the
            // parent, and the global transform is then computed from that pair.
            transformData.LocalTransform = LocalTransform.IdentityTransform;
            visConfig.Transform = transformData.ToGlobal();
            visConfig.GetOne<ColliderData>().ColliderDisabled = true;
        }

        protected override DataComposition getDataCompositionForHangers()
        {
            if (TargetData == null)
            {
                return null;
            }

            // The hangers describe the same data that is shown, so a card stack passes its item to
            // both.
            return generateShownDataForTargetData(TargetData);
        }

        protected override DataComposition generateShownDataForTargetData(DataComposition targetData)
        {
            if (targetData == null)
            {
                return null;
            }

            if (targetData.TryGetOne(out CardStack cardStack))
            {
                // A CardStack target shows its item; any other target falls back to the base.
                return cardStack.GetItem();
            }

            return base.generateShownDataForTargetData(targetData);

        }
    }
}
