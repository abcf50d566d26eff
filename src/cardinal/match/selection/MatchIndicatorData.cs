/*
 * Works out a card's selection hint and indicator flags on demand from the selection control's
 * hinting model and the card's entity. Reading MatchHint, Indicators or Version first calls
 * update. On first use, update finds the hinting model, then recomputes only when the hinting or
 * entity version differs from the values it last stored. attaching must run before any read,
 * because update and Version use the components it fetches.
 */
using solnerex.core.data.composition;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.ids;

using System;
using System.Linq;

using cardinal.match.flags;

using hydra.match;

using UnityEngine;

using ID = solnerex.core.ids.TypedID<solnerex.core.match.EntityID>;
using hydra.enums;

namespace cardinal.match.selection {
    public class MatchIndicatorData : VersionedDataComponent {
        private ControllingPlayerData controllingPlayer;
        private EntityComponent entity;
        private HydraKeywordData keywordData;

        private MatchHint hint;
        private HintingModel hinting;
        /// <summary>
        /// Both start at 0, so nothing is recomputed until a source version differs from its stored
        /// value, and until then hint keeps its default.
        /// </summary>
        private ulong cachedHinting;
        private ulong cachedEntity;
        private bool isMousedOver;

		public MatchIndicatorData() {
			this.isMousedOver = false;
			this.mutableMatchIndicators = new MatchIndicators();
			// Read-only view over the same indicator set, handed out through Indicators so callers
			// cannot change the flags.
			this.unsafeMatchIndicators = new ReadOnlyMatchIndicators(mutableMatchIndicators);

		}

        /// <summary>
        /// Clearing hinting makes the next update look up the selection control again.
        /// </summary>
        private void selectionControlDestroyed() {
            hinting = null;
        }

        protected override void attaching(DataComposition composition) {
            base.attaching(composition);
            controllingPlayer = composition.GetOne<ControllingPlayerData>();
            entity = composition.GetOne<EntityComponent>();
            keywordData = composition.GetOne<HydraKeywordData>();
        }

		private readonly MatchIndicators mutableMatchIndicators;
		private readonly ReadOnlyMatchIndicators unsafeMatchIndicators;

        public MatchHint MatchHint {
            get {
                update();
                return hint;
            }
        }

		// Updates hinting, caches stuff, and refreshes hint.
		private void update() {
			if (hinting == null) {
				//We need a reference to the hinting model
				HydraSelectionControl control = Finder.FindOrThrow<HydraSelectionControl>();
				//Hook into when it gets destroyed, so that we can remove the reference that the hinting model causes to this data and allow us to be garbage collected.
				control.OnDestroyed.AddListener(selectionControlDestroyed);
				//Update hinting
				this.hinting = control.Indicators;
			}


            //If there are updates
			if(cachedHinting != hinting.Version || cachedEntity != entity.Version) {
                //Store them for next time
				cachedHinting = hinting.Version;
				cachedEntity = entity.Version;

                //Determine the hint

                MatchHint newHint;
                bool selectable = hinting.Selectable.Contains(entity.EntityID);
                bool selected = hinting.Selected.Contains(entity.EntityID);
                // Selectable and selected gives Unselect, selectable only gives Select, and not
                // selectable gives NONE, even when the Selected flag is true.
                if(selectable) {
                    if(selected) {
                        newHint = MatchHint.Unselect;
                    } else {
                        newHint = MatchHint.Select;
                    }
                } else {
                    newHint = MatchHint.NONE;
                }

                //Set indicators

                mutableMatchIndicators.Set(MatchIndicators.Selected, selected);
				// True only for the one entity whose ID equals the hinting model's playable
				// selection.
				mutableMatchIndicators.Set(MatchIndicators.SelectionPlayable, hinting.SelectionPlayable == entity.EntityID);

                // The Reaction flag is set only for cards in a reaction pile that carry the
                // Prophecy keyword, and is cleared everywhere else.
                if(entity.Parent.IsReactionPile()) {
                    mutableMatchIndicators.Set(MatchIndicators.Reaction, this.keywordData.Has(hydra.enums.Keywords.Prophecy));
                } else {
                    mutableMatchIndicators.Set(MatchIndicators.Reaction, false);
                }

                //If the hint is dirty
                if(hint != newHint) {

                    //Update the hint
                    hint = newHint;

                    //Mark self as dirty
                    markDirty();
                }
            }
		}

		// Includes the tutorial highlight, which can also control the
		// presentation of a unit.
		public void SetTutorialIndicator(string name, bool value) {
			// Three names drive the same flag. An unknown name is only logged and leaves the
			// indicators unchanged.
			switch (name) {
				case "TutorialHighlight":
				case "laneIndicator":
                case "strengthIndicator":
					this.mutableMatchIndicators.Set(MatchIndicators.TutorialHighlight, value);
					break;
				case "PresentedCreatureHighlight":
					this.mutableMatchIndicators
						.Set(MatchIndicators.PresentedUnitHighlight, value);
					break;
				default:
					Debug.LogError("Unexpected tutorial indicator: " + name);
					break;
			}
		}

		public bool IsMousedOver {
			get {
				return isMousedOver;
			}
			set {
				// markDirty runs only when the value actually changes.
				if(isMousedOver != value) {
					isMousedOver = value;
					markDirty();
				}
			}
		}

        public ReadOnlyMatchIndicators Indicators {
            get {
                update();
                return unsafeMatchIndicators;
            }
        }

		// We're versioned by the hinting and indicators.
		public override ulong Version {
            get {
                update();
                // Summing lets a change in any part move the total, e.g. base 3, indicators 5,
                // player 2 and keywords 1 give 11.
                return
                    base.Version +
					mutableMatchIndicators.Version +
					controllingPlayer.Version +
					keywordData.Version;
            }
		}

		public override DataComponent Clone() {
			// Only the mouse-over state carries across. The indicators, hint and stored versions
			// start fresh, and setting true on the new copy marks it dirty.
			MatchIndicatorData copy = new MatchIndicatorData();
			copy.IsMousedOver = IsMousedOver;
			return copy;
		}
    }
}
