/*
 * Drives a lantern exchange selection on a TradeTargetsNode. On entry it does one of three things.
 * If the node allows an emperor exchange and Player1 holds at least two favor tokens, it shows a
 * choice between emperor and standard exchange. If the node allows an emperor exchange with fewer
 * tokens, it goes straight to a wild-only emperor exchange. Otherwise it goes straight to the
 * standard exchange. TradeEnter, reached directly or through the choice callbacks, presents the
 * bank, enables clicks on valid bank and hand entities and shows the prompt. idle then turns
 * clicks into selections, refreshes state and prompt text, and advances the node when allowed;
 * exitFromAdvance closes the animators only on cancel.
 */
using System;
using System.Collections;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.platform;
using solnerex.core.selection.selectionNodeCommands;
using UnityEngine;
using UnityEngine.Serialization;
using zen.attributes;
using zen.data;
using zen.enums;
using zen.match;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers;
using RunCommandsInCurve = zen.src.match.animations.commands.RunCommandsInCurve;
using RunCommandsInStationaryRequester = zen.src.match.animations.commands.RunCommandsInStationaryRequester;
using zen.src.match.effects.zenEffects.effectMessages;
using zen.src.zen.match.pile;

namespace zen.src.match.selection.commands {
	using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
	public class TradeSelectionCommand : SelectionCommand {
		ZenClickAndDrag clickAndDrag;
		TradeTargetsNode cachedNode;

		AnchorProvider anchorRoot;
		Animator bankRoot;
		Animator choiceRoot;
		State exchangeState;
		ZenMatchData matchData;

		/// <summary>
		/// Stays null when the match has no wild playmat pile; TradeEnter then enables every valid
		/// bank entry, and wild checks compare against null.
		/// </summary>
		private EntityID wildLanternPile = null;
		/// <summary>
		/// Set only when an emperor exchange is possible without two favor tokens, and only changes
		/// the prompt text.
		/// </summary>
		private bool wildExchangeOnly = false;

		public TradeSelectionCommand(SelectionCommand previous, bool cancelled) 
				: base(previous, cancelled) {
			matchData = Finder.FindOrThrow<ZenMatchData>();

			if ( matchData.Entities.PlaymatLanternsWild != null ) {
				wildLanternPile = matchData.Entities.PlaymatLanternsWild.EntityID;
			}
		}

		/// <summary>
		/// Text depends on exchangeState; in an emperor exchange the node's own prompt replaces the
		/// custom text once the bank selection is complete.
		/// </summary>
		string Prompt{
			get{
				switch(exchangeState){
					case State.Choice:
						return "Exchange a Lantern? Select an exchange to make.";
					case State.StandardExchange:
						return Node.Prompt.DisplayText;
					case State.EmperorExchange:
						// Only allow the player to select two unique lanterns or one wild lantern (no wild and a regular).
						if(cachedNode.IsBankSelected){
							return Node.Prompt.DisplayText;
						}
						if(wildExchangeOnly){
							return "Exchange for a wild Lantern? Select a Lantern to exchange.";
						}
						
						return "Exchange a Lantern? Select a wild or two unique lanterns to receive.";
				}
				return "";
			}
		}


		/// <summary>
		/// Node is assumed to be a TradeTargetsNode; the anchors and click handler found here are
		/// reused by every later step.
		/// </summary>
		protected override IEnumerator enterFromAdvance() {
			anchorRoot = Finder.FindOrThrow<AnchorProvider>();
			bankRoot = anchorRoot.BankRoot;
			choiceRoot = anchorRoot.EmperorExchangeChoiceRoot;

			cachedNode = Node as TradeTargetsNode;
			clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();

			if(cachedNode.CanMakeEmperorExchange){
				// If the player has two favors, we need to make another choice whether to use standard exchange or emperor exchange.
				if(matchData.Entities.Player1.Player.GetAttribute<int?>(ZenAttributes.FavorTokens).Value.GetValueOrDefault() >= 2){
					exchangeState = State.Choice;
					choiceRoot.enabled = true;
					anchorRoot.EmperorExchangeChoiceShown = true;
					choiceRoot.SetBool("Presented", true);
					choiceRoot.SetBool("CloseOnClick", false);
					choiceRoot.SetBool("ShowLake", false);

					// Hide and Show are handed over as callbacks; they toggle ShowLake on
					// whichever animator matches the current state.
					Finder.FindOrThrow<PromptRenderer>().Show(
						Prompt, 
						PromptRenderer.PromptType.EmperorExchangeChoice, 
						Hide,
						Show
					);


					// Slot 0 starts the emperor exchange and slot 1 the standard one; both
					// callbacks end up in TradeEnter.
					choiceRoot.GetComponent<CustomChoiceRenderer>().InstallChoice(0, EmperorExchangeChoice);
					choiceRoot.GetComponent<CustomChoiceRenderer>().InstallChoice(1, StandardExchangeChoice);
				}else{
					wildExchangeOnly = true;
					yield return TradeEnter(State.EmperorExchange);
				}
			}else{
				// Since we can't make an emperor exchange, automatically go to the standard exchange prompt.
				yield return TradeEnter(State.StandardExchange);
			}
		}
		

		/// <summary>
		/// Sets exchangeState before its one-second wait, so idle leaves its Choice loop at once
		/// while clicks stay disabled until the wait ends.
		/// </summary>
		IEnumerator TradeEnter(State state){
			exchangeState = state;
			bankRoot.enabled = true;
			choiceRoot.enabled = true;
			anchorRoot.bankShown = true;
			bankRoot.SetBool("Presented", true);

			bankRoot.SetBool("CloseOnClick", false);
			yield return new WaitForSeconds(1);

			// Only let the player pick a wild lantern if they're making an emperor exchange.
			if(state == State.EmperorExchange || wildLanternPile == null){
				clickAndDrag.EnableClick(cachedNode.ValidInBank);
			}else{
				// Otherwise disallow picking up wild.
				clickAndDrag.EnableClick(cachedNode.ValidInBank.Where(a => a != wildLanternPile));
			}

			clickAndDrag.EnableClick(cachedNode.ValidInHand);
			bankRoot.SetBool("HighlightSupply", true);
			
			Finder.FindOrThrow<PromptRenderer>().Show(
				Prompt, 
				PromptRenderer.PromptType.Exchange, 
				Hide,
				Show
			);
		}


		/// <summary>
		/// A callback cannot yield, so TradeEnter is started through CommandUtil.Execute instead.
		/// </summary>
		void StandardExchangeChoice(){
			// Close the choice animator.
			choiceRoot.SetBool("Presented", false);
			CommandUtil.Execute(TradeEnter(State.StandardExchange));

			anchorRoot.EmperorExchangeChoiceShown = false;
			choiceRoot.GetComponent<CustomChoiceRenderer>().Uninstall();
		}

		void EmperorExchangeChoice(){
			anchorRoot.EmperorExchangeChoiceShown = false;
			CommandUtil.Execute(TradeEnter(State.EmperorExchange));
			// Close the choice animator.
			choiceRoot.SetBool("Presented", false);
			choiceRoot.GetComponent<CustomChoiceRenderer>().Uninstall();
		}

		/// <summary>
		/// No click is processed while the choice is open; the first loop spins until a choice
		/// callback changes the state.
		/// </summary>
		protected override IEnumerator idle() {
			while ( exchangeState == State.Choice ) {
				yield return null;
			}
			while ( !Finished ) {
				if ( clickAndDrag.lastClicked != null ) {
					// Clicks on entities outside AvailableSelections are ignored but still refresh
					// the bank flag and prompt and are cleared below.
					if(cachedNode.AvailableSelections.Contains(clickAndDrag.lastClicked.EntityID)){
						if(cachedNode.PreviousSelections.Contains(clickAndDrag.lastClicked.EntityID)){
							cachedNode.Unselect(clickAndDrag.lastClicked.EntityID);
						}else{
							SelectBankLantern(clickAndDrag.lastClicked.EntityID);
							UpdateFilteredOutSelections();
						}
					}

					UpdateBankSelected();
					bankRoot.SetBool("HighlightSupply", !cachedNode.IsBankSelected);
					Finder.FindOrThrow<PromptRenderer>().UpdatePromptText(Prompt);
					// Cleared so each click is handled exactly once.
					clickAndDrag.lastClicked = null;
				}
				// Checked every frame, so the node advances as soon as its own rules allow, even
				// without a new click.
				if ( Node.MayAdvance ) {
					cachedNode.Advance();
				}

				yield return null;
			}
		}

		/// <summary>
		/// Example: in an emperor exchange, blue then red gives a count of 2 and marks the bank
		/// selected; a lone wild also does. In the Choice state the flag is left unchanged.
		/// </summary>
		void UpdateBankSelected(){
			if(exchangeState == State.StandardExchange){
				cachedNode.IsBankSelected = cachedNode.SelectedBank.Count == 1;
			}else if(exchangeState == State.EmperorExchange){
				cachedNode.IsBankSelected = cachedNode.SelectedBank.Count == 2 || (cachedNode.SelectedBank.Contains(wildLanternPile));
			}
		}

		/// <summary>
		/// Hand entities are selected directly without touching the bank selection; id comes from
		/// lastClicked, so both refer to the same entity.
		/// </summary>
		void SelectBankLantern(EntityID id){
			if(cachedNode.ValidInHand.Contains(id)){
				cachedNode.Select(clickAndDrag.lastClicked.EntityID);
			}else{
				if(exchangeState == State.StandardExchange){
					// Can only pick one lantern in the bowl, so unselect the last one.
					cachedNode.ClearBankSelection();
					cachedNode.Select(id);
				}else if(exchangeState == State.EmperorExchange){
					// Can pick two lanterns in the bowl, but picking a wild lantern, or picking after one, 
					// clears all other current selections.
					if(wildLanternPile == id || cachedNode.SelectedBank.Contains(wildLanternPile)){
						cachedNode.ClearBankSelection();
					}

					cachedNode.Select(id);
				}
			}
		}

		void Hide(){
			switch(exchangeState){
				case State.Choice:
					choiceRoot.SetBool("ShowLake", true);
					break;
				case State.StandardExchange:
				case State.EmperorExchange:
					bankRoot.SetBool("ShowLake", true);
					break;
			}
		}

		void Show(){
			switch(exchangeState){
				case State.Choice:
					choiceRoot.SetBool("ShowLake", false);
					break;
				case State.StandardExchange:
				case State.EmperorExchange:
					bankRoot.SetBool("ShowLake", false);
					break;
			}
		}

		/// <summary>
		/// Waits for the prompt to finish hiding before touching the animators.
		/// </summary>
		protected override IEnumerator exitFromAdvance() {
			yield return Finder.FindOrThrow<PromptRenderer>().Hide();

			if ( cachedNode.WasCancelled ) {
				bankRoot.SetBool("Presented", false);
				choiceRoot.SetBool("Presented", false);
				bankRoot.SetBool("CloseOnClick", true);

				// Polls layer 0 of both animators each frame until both reach Unpresented, so
				// neither is disabled mid-animation.
				while(!bankRoot.GetCurrentAnimatorStateInfo(0).IsName("Unpresented") 
				|| !choiceRoot.GetCurrentAnimatorStateInfo(0).IsName("Unpresented")){
					yield return null;
				}

				// When CurrentPlatform is 2 the bank animator stays enabled; the choice animator
				// is disabled on every platform.
				if(PlatformUtil.CurrentPlatform != 2){
					bankRoot.enabled = false;
				}

				choiceRoot.enabled = false;
				Finder.FindOrThrow<AnchorProvider>().bankShown = false;
			}

			// Runs whether or not the node was cancelled.
			clickAndDrag.DisableClick();
		}

		/// <summary>
		/// Rebuilt from scratch after each new selection: each coloured playmat pile in
		/// SelectedBank filters out Player1's pile of the same colour. For example, a selected
		/// playmat red adds Player1's red pile. The wild pile has no mapping.
		/// </summary>
		void UpdateFilteredOutSelections(){

			cachedNode.FilteredOutSelections.Clear();
			var pm = matchData.Entities.Player1;

			if ( cachedNode.SelectedBank.Contains(matchData.Entities.PlaymatLanternsWhite.EntityID) ) {
				cachedNode.FilteredOutSelections.Add(pm.LanternsWhite.EntityID);
			}
			if ( cachedNode.SelectedBank.Contains(matchData.Entities.PlaymatLanternsBlue.EntityID) ) {
				cachedNode.FilteredOutSelections.Add(pm.LanternsBlue.EntityID);
			}
			if ( cachedNode.SelectedBank.Contains(matchData.Entities.PlaymatLanternsRed.EntityID) ) {
				cachedNode.FilteredOutSelections.Add(pm.LanternsRed.EntityID);
			}
			if ( cachedNode.SelectedBank.Contains(matchData.Entities.PlaymatLanternsGreen.EntityID) ) {
				cachedNode.FilteredOutSelections.Add(pm.LanternsGreen.EntityID);
			}
			if ( cachedNode.SelectedBank.Contains(matchData.Entities.PlaymatLanternsBlack.EntityID) ) {
				cachedNode.FilteredOutSelections.Add(pm.LanternsBlack.EntityID);
			}
			if ( cachedNode.SelectedBank.Contains(matchData.Entities.PlaymatLanternsOrange.EntityID) ) {
				cachedNode.FilteredOutSelections.Add(pm.LanternsOrange.EntityID);
			}
			if ( cachedNode.SelectedBank.Contains(matchData.Entities.PlaymatLanternsPurple.EntityID) ) {
				cachedNode.FilteredOutSelections.Add(pm.LanternsPurple.EntityID);
			}
		}

		enum State{
			Choice,
			StandardExchange,
			EmperorExchange
		}
	}
}
