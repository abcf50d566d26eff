/*
 * Shows a localized playmat tooltip for an entity, worded by whether the entity belongs to player
 * one and by the serialized tip type. A coroutine waits until the match data is initialized, then
 * creates the tooltip instance and records player one's account ID. Each update then shows or
 * hides that tooltip to follow the mouse-over component's Activated flag.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.ui.ugui.tooltips;
using solnerex.core.localization;
using cardinal.src.ui;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.util.instantiation;
using UnityEngine;
using System;
using System.Collections;

namespace cardinal.src.ui {
	[RequireComponent(typeof(ActiveOnMouseOver))]
	public class PlaymatUGUITooltipSource : VersionedSubscriber<EntityComponent> {
		HackyUGUIStringTooltip tooltip;
		ActiveOnMouseOver delay;
		
		[SerializeField] TipType TooltipType;
		
		AccountID player1ID;

		override protected void start() {
			base.start();
			StartCoroutine(waitForInit());
		}

		IEnumerator waitForInit() {
			var match = Finder.FindOrThrow<HydraMatchData>();
			while(!match.Initialized) yield return null;

			delay = this.GetComponent<ActiveOnMouseOver>();
			var instantiator = gameObject.GetMonoInterfaceOrThrow<ITriggeredInstantiator>();
			tooltip = instantiator.Instantiate().GetComponent<HackyUGUIStringTooltip>();

			player1ID = match.Player1AccountID;			
		}
		
		enum TipType {
			Deck,
			Mana
		}

		override protected void dirtyUpdate() {
			var isPlayer1 = model.OwningPlayerID == player1ID;
			
			switch(this.TooltipType) {
				case TipType.Deck:
					// Deck tips pass the entity's child count to the string, so a deck entity with
					// 20 children gives the deck text formatted with 20.
					if(isPlayer1)
						tooltip.Data = L.LT("match.tooltip.playerDeck", model.Children.Count);
					else
						tooltip.Data = L.LT("match.tooltip.opponentDeck", model.Children.Count);
					break;
				case TipType.Mana:
					if(isPlayer1)
						tooltip.Data = L.LT("match.tooltip.playerPower");
					else
						tooltip.Data = L.LT("match.tooltip.opponentPower");
					break;
				default:
					Debug.LogError("No tooltip for type:" + TooltipType);
					break;
			}
		}

		override protected void update() {
			base.update();
			
			// The null check skips this step until the coroutine has created the tooltip, and
			// comparing with activeSelf means SetActive is called only when the state actually
			// changes.
			if (tooltip != null && tooltip.gameObject.activeSelf != delay.Activated) {
				tooltip.gameObject.SetActive(delay.Activated);
			}
		}
	}
}
