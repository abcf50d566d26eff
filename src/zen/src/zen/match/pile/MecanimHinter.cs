/*
 * Each pass drives Animator bools that hint at the current selection. It first switches off Hinted
 * and Selected on animators it set last pass. It then sets Hinted on entities offered by the
 * current list choice, and Selected on entities already picked in that choice and in each parent
 * choice. Every marked entity's ancestors are marked too, and each marked animator gets a bool
 * named for the entity's pile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.rendererManagement;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.match;
using solnerex.core.match.selection;
using src.match.renderManagement.flavoredRenderProvider;
using solnerex.core.util;

namespace zen.src.zen.match.pile {
	public class MecanimHinter : global::solnerex.core.rendererManagement.RenderRequester {
        private MatchData matchData;
        private Selection selection;
        /// <summary>
        /// Every pile name ever set. It is never cleared, so an animator has all earlier pile bools
        /// switched off before its current one is set.
        /// </summary>
        private HashSet<string> seenPiles = new HashSet<string>();
        /// <summary>
        /// These lists can hold an animator several times when it is reached through more than one
        /// entity; it is then reset more than once.
        /// </summary>
        private List<Animator> previouslyHinted = new List<Animator>();
        private List<Animator> previouslySelected = new List<Animator>();

        protected override void start() {
            base.start();
            matchData = Finder.FindOrThrow<MatchData>();
            selection = Finder.FindOrThrow<Selection>();
        }

        protected override void updateCards (System.Collections.Generic.IDictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration> icards)
        {
            var cards = (System.Collections.Generic.Dictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration>)icards;

            foreach (Animator animator in previouslyHinted)
                animator.SetBoolQuietly("Hinted", false);
            foreach (Animator animator in previouslySelected)
                animator.SetBoolQuietly("Selected", false);
            previouslyHinted.Clear();
            previouslySelected.Clear();

            var listChoice = selection.CurrentChoice as IEntityListSelection;
            if (listChoice != null) {
                foreach (EntityID entityID in listChoice.AvailableSelections) {
                    // Walks from the entity up through Parent to the root, so every entity
                    // containing an offered one is hinted as well.
                    for (EntityComponent entity = matchData.Entities[entityID]; entity != null; entity = entity.Parent) {
                        VisibilityConfiguration vconfig = getConfig(cards, entity);
                        GameObjectConfig gameObjectConfig = vconfig.GetOne<GameObjectConfig>();
                        
                        var animator = gameObjectConfig.Animator;
                        if (animator != null) {
                            // Clearing all known pile bools first leaves only the current pile's
                            // bool true on this animator.
                            foreach (string seenPile in seenPiles)
                                animator.SetBoolQuietly(seenPile, false);
                            
                            var pileName = matchData.GetPileNameFor(entity);
                            animator.SetBoolQuietly(pileName, true);
                            seenPiles.Add(pileName);
                            
                            animator.SetBoolQuietly("Hinted", true);
                            // Selected is cleared here, but the later loop can set it again. An
                            // entity that is both offered and already picked ends with both bools
                            // true.
                            animator.SetBoolQuietly("Selected", false);
                            previouslyHinted.Add(animator);
                        }
                    }
                }
            }

            // Follows choice parents, so selections from each enclosing choice stay marked, not
            // just those of the current one.
            for (ISelectionNode choice = selection.CurrentChoice; choice != null; choice = choice.Parent) {
                listChoice = choice as IEntityListSelection;

                if (listChoice != null) {
                    foreach (EntityID selectionID in listChoice.PreviousSelections) {
                        for (EntityComponent entity = matchData.Entities[selectionID]; entity != null; entity = entity.Parent) {
                            VisibilityConfiguration vconfig = getConfig(cards, entity);
                            GameObjectConfig gameObjectConfig = vconfig.GetOne<GameObjectConfig>();
                            var animator = gameObjectConfig.Animator;
                            if (animator != null) {
                                foreach (string seenPile in seenPiles)
                                    animator.SetBoolQuietly(seenPile, false);
                                
                                var pileName = matchData.GetPileNameFor(entity);
                                animator.SetBoolQuietly(pileName, true);
                                seenPiles.Add(pileName);
                                
                                animator.SetBoolQuietly("Selected", true);
                                previouslySelected.Add(animator);
                            }
                        }
                    }
                }
            }
        }

        public override int Layer {
            get {
                return 288;
            }
        }
    }
}
