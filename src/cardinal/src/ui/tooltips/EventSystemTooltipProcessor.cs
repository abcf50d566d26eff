/*
 * Tracks which tooltip source is shown, driven by pointer enter and exit signals, and reports it
 * with its age and a version counter. SignalEnter and SignalExit only set lastActive. Every public
 * getter calls updateTooltip, which recomputes at most once per frame unless lastActive has
 * changed since the last run. A recompute drops sources that are destroyed or inactive, restarts
 * the age clock when the source changes, and raises Version through the dirty flag.
 */
using System;
using solnerex;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

namespace cardinal.src.ui.tooltips
{
	public class EventSystemTooltipProcessor : MonoBehaviour, ITooltipPressProcessor, IVersionedModel
	{
		#region IVersionedModel

		bool dirty = false;
		ulong version = 1ul;

		void markDirty() {
			dirty = true;
		}

		/// <summary>
		/// Version rises by at most one per read; while a tooltip is shown, every recompute marks
		/// dirty, so it rises on each frame it is read.
		/// </summary>
		public ulong Version { 
			get { 
				updateTooltip();
				if(dirty) {
					dirty = false;
					version++;
				}
				return version;
			}
		}

		#endregion

		public float TooltipAge {
			get {
				// Eww, no.  That should NOT be a getter, but is more semantically correct.
				updateTooltip();
				return tooltipAge;
			}
		}

		public bool TooltipIsTouch {
			get {
				updateTooltip();
				// Unity's event system gives mouse pointers negative IDs and touches their finger
				// index, so a non-negative ID means touch.
				return currentTooltip != null && lastActive.Value.PointerID >= 0;
			}
		}

		public void HideTooltip() {
			lastActive = null;
		}

		public ITooltipSource CurrentTooltip {
			get {
				updateTooltip();
				return currentTooltip;
			}
		}

		float tooltipStartRealtime = System.Single.NaN;
		ITooltipSource currentTooltip = null;

		void updateTooltip() {
			// A changed lastActive forces a second recompute within the same frame.
			if(lastUpdated != Time.frameCount || activeChanged(cachedActive, lastActive)) {
				lastUpdated = Time.frameCount;

				cachedActive = lastActive;

				if(lastActive != null) {
					if(!lastActive.Value.Tooltip.Exists()
					   || !lastActive.Value.Tooltip.isActiveAndEnabled) {
						lastActive = null;	// "de-activate"
					}
				}

				ITooltipSource newTTObj = null;
				if(lastActive != null) {
					newTTObj = lastActive.Value.Tooltip;
				}

				if(currentTooltip != newTTObj) {
					markDirty();
					currentTooltip = newTTObj;
					// Realtime is unaffected by timeScale, so the age keeps running while the game
					// is paused.
					tooltipStartRealtime = (currentTooltip == null ?
					                        System.Single.NaN :
					                        Time.realtimeSinceStartup);
				}

				if(Single.IsNaN(tooltipStartRealtime)) {
					tooltipAge = 0f;
				}
				else {
					markDirty();
					tooltipAge = Time.realtimeSinceStartup - tooltipStartRealtime;
				}
			}
		}

		int lastUpdated = -1;
		PointerInfo? lastActive;
		float tooltipAge;

		PointerInfo? cachedActive;

		struct PointerInfo
		{
			public int PointerID;
			public ITooltipSource Tooltip;
		}

		bool activeChanged(PointerInfo? a, PointerInfo? b) {
			bool result = false;
			if(a.HasValue != b.HasValue) {
				result = true;
			}
			else if(a.HasValue) {
				// The default struct Equals compares PointerID and Tooltip field by field.
				result = !a.Value.Equals(b.Value);
			}
			return result;
		}

		#region ITooltipPressProcessor

		public void SignalEnter(int pointerID, ITooltipSource tooltip) {
			// A null source is ignored, leaving any current tooltip in place.
			if(tooltip != null) {
				lastActive = new PointerInfo {
					PointerID = pointerID,
					Tooltip = tooltip
				};
			}
		}
		
		public void SignalExit(int pointerID, ITooltipSource tooltip) {
			// Only the pointer and source that entered last can clear the tooltip; exits for any
			// others are ignored.
			if(lastActive != null &&
			   lastActive.Value.PointerID == pointerID &&
			   object.ReferenceEquals(lastActive.Value.Tooltip, tooltip)) {
				lastActive = null;
				tooltipStartRealtime = Single.NaN;
			}
		}

		#endregion
	}
}
