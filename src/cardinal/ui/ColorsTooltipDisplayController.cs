/*
 * Sets a deck-colors tooltip string from the colors data and forwards pointer clicks on this
 * object to the nearest Button on it or on an ancestor. updateClickDelegate runs at Awake and on
 * every dirty update. Setting ClickDelegate replaces the EventTrigger's entries with a single
 * click entry that calls that button's OnSubmit.
 */
using cardinal.src.card;
using solnerex.core.collection;
using cardinal.data;
using solnerex.core.ui.ugui;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

namespace cardinal.ui {
	[RequireComponent(typeof(StringTooltipSource))]
	public class ColorsTooltipDisplayController : VersionedSubscriber<ColorsData> {

		private StringTooltipSource tooltip;
		private Button clickDelegate;

		public ColorsTooltipDisplayController() {
		}
			
		Button ClickDelegate {
			get { return this.clickDelegate; }
			set {
				this.clickDelegate = value;					
				EventTrigger trigger = base.gameObject.GetComponent<EventTrigger>();
				// Creating the trigger and its list on first use lets the list be cleared and
				// added to below.
				if (trigger == null) {
					trigger = base.gameObject.AddComponent<EventTrigger>();
					trigger.triggers = new List<EventTrigger.Entry>();
				}
					
				if (trigger.triggers != null) {
					// Clearing first means repeated assignments leave one click entry instead of
					// piling up listeners.
					trigger.triggers.Clear();
				}
					
				if (this.clickDelegate != null) {
					var entry = new EventTrigger.Entry();
					entry.eventID = EventTriggerType.PointerClick;
					entry.callback.AddListener((eventData) => { this.clickDelegate.OnSubmit(null); } );
					trigger.triggers.Add(entry);
				}
			}
		}

		void Awake() {
			this.tooltip = base.GetComponent<StringTooltipSource>();
			this.updateClickDelegate();
		}
		
		protected override void dirtyUpdate() {
			this.tooltip.TooltipString = ColorStringUtil.GetString(model, "playmat.deck.colors.{0}");
			this.updateClickDelegate();
		}

		protected void updateClickDelegate() {
			GameObject go = this.gameObject;
			
			// The walk stops at the first Button found or at the root; if none is found,
			// ClickDelegate keeps its previous value.
			while (true) {
				Button button = go.GetComponent<Button>();
				
				if (button) {
					this.ClickDelegate = button;
					break;
				}
				
				Transform parent = go.transform.parent;
				
				if (parent != null) {
					go = parent.gameObject;
				} else {
					break;
				}
			}
		}
	}
}
