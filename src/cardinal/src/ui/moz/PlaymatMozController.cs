/*
 * Chooses which content handler, if any, shows the playmat's shared content renderer for the
 * source under the pointer. Each Update first filters the watcher's source: it shows nothing
 * before the match is initialized, for entities not yet introduced, or for cards that are still
 * animating. It then requires the same source data across frames, plus a rest report, before
 * showing anything. The rest report comes from the renderer manager through
 * IRenderRequester.UpdateCards, which sets cardAtRest for the data stored in lastFrameSource. A
 * handler is picked by a priority chain on the source's entity, and the renderer is either
 * reparented under that handler or deactivated when none applies.
 */
using System.Collections.Generic;
using cardinal.renderer.configData;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.ui.moz;
using solnerex.core.ui.moz.implementations;
using hydra.match;
using UnityEngine;
using cardinal.src.match.selection;
using cardinal.match.data;

namespace cardinal.src.ui.moz
{
    public sealed class PlaymatMozController : MonoBehaviour, IRenderRequester
    {
        #region UnitySerializedFields       
        [SerializeField]
        private MozMarkupWatcher sourceWatcher;

        [SerializeField]
        private CardinalMozContentRenderer contentRenderer;
		[SerializeField]
		private CardinalMozContentHandler cardsInHandMoz;
		[SerializeField]
		private CardinalMozContentHandler cardsInPlayMoz;
		[SerializeField]
		private CardinalMozContentHandler discardMoz;
		[SerializeField]
		private CardinalMozContentHandler otherMatchEntitiesMoz;
		[SerializeField]
		private CardinalMozContentHandler defaultMoz;
        #endregion UnitySerializedFields

        /// <summary>
        /// Resolved in Start and read by Update and the handler checks, so Start must have run
        /// first.
        /// </summary>
        private HydraMatchData match;
        private HydraSelectionControl selectionControl;
        private CardinalMozContentHandler[] cachedHandlerList;
        private IMozSource lastFrameSource;
        private OverflowUI overflow;

        private RendererManager renderManager;
        /// <summary>
        /// Written by UpdateCards and read by Update; any change of source resets it to false until
        /// the next report.
        /// </summary>
        private bool cardAtRest;

        //the handler for currentSource, if it is active
        private CardinalMozContentHandler currentHandler;

        #region MonobehaviourMethods
        private void Start()
        {
            Finder.FindOrThrow(out overflow);

            Finder.FindOrThrow(out renderManager);

            // FindOrThrow throws if one of these is missing, which leaves the later fields unset.
            match = Finder.FindOrThrow<HydraMatchData>();
            selectionControl = Finder.FindOrThrow<HydraSelectionControl>();

            // Starts hidden, and is shown only after a handler receives a source.
            contentRenderer.Deactivate();

            foreach (var handler in getAllHandlers())
            {
                handler.CurrentContent = contentRenderer;
            }

            // Registering makes the renderer manager call UpdateCards, which is the only place
            // cardAtRest becomes true.
            renderManager.Register(this);

        }

        private void OnDestroy()
        {
            // Null when Start never reached the lookup, in which case nothing was registered.
            if (renderManager != null)
            {
                renderManager.Unregister(this);
            }
        }

        private void Update()
        {
            var currentSource = sourceWatcher.CurrentMozSource;

            // Each of these filters turns the source into null, and below, a null source also
            // resets the rest state.
            if(currentSource != null)
            {
                if(!match.Initialized)
                {
                    currentSource = null;
                }
                else if(currentSource.SourceData != null)
                {
                    if (currentSource.SourceData.TryGetOne(out EntityComponent entity) &&
                        !entity.Introduced)
                    {
                        currentSource = null;
                    }
                    
                    else if (currentSource.SourceData.TryGetOne(out CardAnimationData animation) && 
                        !animation.AtRest)
                    {
                        currentSource = null;
                    }
                }
            }
            
            //reset the moz if we are animating
            if(lastFrameSource == null || currentSource == null ||  
                lastFrameSource.SourceData != currentSource.SourceData)
            {
                // Any new, missing or changed source is recorded and hidden for this frame. For
                // example, hovering card A after nothing sets lastFrameSource to A and shows
                // nothing; once UpdateCards reports A at rest and the next Update sees A again,
                // the source passes. Moving from A straight to card B also goes through this
                // branch, so the content is hidden before it reappears for B.
                lastFrameSource = currentSource;
                cardAtRest = false;
                currentSource = null;
            }

            // Even an unchanged source stays hidden until the latest UpdateCards call has found it
            // at rest.
            if (!cardAtRest)
            {
                currentSource = null;
            }

            //reshow the moz using new visibility data
            CardinalMozContentHandler handler = getHandlerForSource(currentSource);

            // Handlers are only switched when the chosen handler differs. A new source under the
            // same handler has already passed through a null frame above, so it is assigned on the
            // frame the handler comes back.
            if(currentHandler != handler)
            {
                if(currentHandler != null)
                {
                    currentHandler.CurrentSource = null;
                }

                currentHandler = handler;

                if(handler != null)
                {
                    handler.CurrentSource = currentSource;

                    // Keeps the renderer's world position while moving it under the chosen
                    // handler.
                    contentRenderer.transform.SetParent(handler.transform, true);
                }
                else if(handler == null)
                {
                    // With no handler there is nothing to show, so the shared renderer is hidden
                    // directly.
                    contentRenderer.Deactivate();
                }
            }
        }
        #endregion MonobehaviourMethods

        #region PublicMethods

        /// <summary>
        /// Reports the shared renderer's Active flag, or false when no renderer is assigned.
        /// </summary>
        public bool IsAnyMozActive()
        {
            if (contentRenderer == null)
            {
                return false;
            }

            return contentRenderer.Active;
        }

        public bool IsMozed(IDataComposition data)
        {
            if (data == null)
            {
                return false;
            }

            if (contentRenderer == null)
            {
                return false;
            }

            // True only while the renderer is active and its target matches data's Composition.
            return contentRenderer.Active && data.Composition == contentRenderer.TargetData;
        }
        #endregion PublicMethods

        #region HelperMethods
        /// <summary>
        /// The checks run in priority order and the first match wins. Overflow is tested first, so
        /// a card in overflow uses cardsInPlayMoz even when it sits in a hand. For example, during
        /// an active mulligan that is not minimized, a hand card fails the hand check. It then
        /// fails the in-play check because its parent is a hand, and it is not in discard, so it
        /// lands on otherMatchEntitiesMoz.
        /// </summary>
        private CardinalMozContentHandler getHandlerForSource(IMozSource mozSource)
        {
            CardinalMozContentHandler handler;
            if (mozSource == null)
            {
                handler = null;
            }
            else if (isSourceInOverflow(mozSource))
            {
                handler = cardsInPlayMoz;
            }
            else if (isSourceForCardInHand(mozSource))
            {
                handler = cardsInHandMoz;
            }
            else if (isSourceForCardInPlay(mozSource))
            {
                handler = cardsInPlayMoz;
            }
            else if (isSourceForDiscard(mozSource))
            {
                handler = discardMoz;
            }
            else if (isSourceForAnyMatchEntity(mozSource))
            {
                handler = otherMatchEntitiesMoz;
            }
            else
            {
                handler = defaultMoz;
            }

            return handler;
        }

        private CardinalMozContentHandler[] getAllHandlers()
        {
            if (cachedHandlerList == null)
            {
                cachedHandlerList = new CardinalMozContentHandler[]
                {
                    cardsInHandMoz,
                    cardsInPlayMoz,
                    discardMoz,
                    otherMatchEntitiesMoz,
                    defaultMoz
                };
            }

            return cachedHandlerList;
        }

        private bool isSourceInOverflow(IMozSource mozSource)
        {
            if (!mozSource.SourceData.TryGetOne(out EntityComponent inEnt))
            {
                return false;
            }

            // Compares the selection's overflow card with the source's entity; a source without an
            // EntityComponent is never in overflow.
            return selectionControl.CardInOverflow == inEnt;

        }

        private bool isSourceForCardInHand(IMozSource mozSource)
        {
            // Entities that are not registered in the match are skipped, even when their parent is
            // a hand.
            if (mozSource.SourceData.TryGetOne(out EntityComponent inEnt) &&
                match.Entities.All.ContainsKey(inEnt.EntityID))
            {
                if (EntityUtil.IsCard(inEnt) &&
                    (inEnt.Parent.EntityID == match.Entities.Player1.Hand.EntityID ||
                    inEnt.Parent.EntityID == match.Entities.Player2.Hand.EntityID))
                {
                        // While a mulligan is active and not minimized, hand cards are not treated
                        // as hand cards here.
                        if (match.Mulligan.Active &&
                            !match.Mulligan.Minimized)
                        {
                            return false;
                        }

                    return true;
                }
            }

            return false;
        }

        private bool isSourceForCardInPlay(IMozSource mozSource)
        {
            // Requires a registered match card and excludes cards whose parent is a hand or the
            // remove-from-game pile, as well as discard sources.
            return mozSource.SourceData.TryGetOne(out EntityComponent enCom) &&
                !EntityUtil.IsHand(enCom.Parent) &&
                match.Entities.All.ContainsKey(enCom.EntityID) &&
                EntityUtil.IsCard(enCom) &&
                !EntityUtil.IsRemoveFromGamePile(enCom.Parent) &&
                !isSourceForDiscard(mozSource);
        }

        private bool isSourceForAnyMatchEntity(IMozSource mozSource)
        {
            return mozSource.SourceData.TryGetOne(out EntityComponent enCom) &&
                match.Entities.All.ContainsKey(enCom.EntityID);
        }

        private bool isSourceForDiscard(IMozSource mozSource)
        {
            EntityComponent component;

            // An EntityStack is checked through its entity; otherwise the source's own
            // EntityComponent is used. With neither present, the source does not count as discard.
            if (mozSource.SourceData.TryGetOne(out EntityStack stack))
            {
                component = stack.Entity;
            }
            else
            {
                mozSource.SourceData.TryGetOne(out component);
            }

            if (component != null &&
                EntityUtil.IsDiscard(component.Parent))
            {
                return true;
            }

            return false;
        }

        #endregion HelperMethods

        #region RendererInterface

        void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            if(lastFrameSource != null &&
				lastFrameSource.SourceData != null)
            {
                // cardAtRest ends false when the config is found but either lacks
                // CardAnimationData or reports not at rest. It ends true when the config reports
                // at rest, or when the data has no config in this batch.
                if (cards.TryGetValue(lastFrameSource.SourceData, out VisibilityConfiguration dataConfig) &&
                    !(dataConfig.TryGetOne(out CardAnimationData animData) &&
                    animData.AtRest))
                {
                    cardAtRest = false;
                }
                else
                {
                    cardAtRest = true;
                }
            }
            else
            {
                // With no recorded source, nothing can be at rest.
                cardAtRest = false;
            }
        }

        int IRenderRequester.Layer
        {
            get
            {
                return 8;
            }
        }

        #endregion RendererInterface
    }
}
