/*
 * Base class for components that set an animator bool while any tracked deck-editor filter is
 * active. Subclasses supply the filters, which are fetched again on each data change. Every update
 * scans them, and the private setter writes to the animator only when the combined result differs
 * from the last value written.
 */
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.match;
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.ui.deckBuilder {
	public abstract class FiltersActiveAnimator : Subscriber {
		[SerializeField] Animator animator;
		
		[SerializeField] string parameter = "IndicatorOn";
		private int parameterHash;
		
		private DeckEditFilter[] filters;
		
		private bool _anmatorActiveState = false;
		
		protected abstract DeckEditFilter[] getTrackedFilters();
		
		override protected void start() {
			this.parameterHash = Animator.StringToHash(this.parameter);
		}
		
		override protected void dataChanged() {
			this.filters = getTrackedFilters();
		}
		
		override protected void update() {
			var anyActive = false;
			for(var i = 0; i < filters.Length; ++i) {
				if(filters[i].Active) {
					anyActive = true;
					break;
				}
			}
			animatorActiveState = anyActive;
		}
		
		private bool animatorActiveState {
			set {
				if(_anmatorActiveState != value) {
					_anmatorActiveState = value;
					this.animator.SetBool(this.parameterHash, this._anmatorActiveState);
				}
			}
		}
	}
}
