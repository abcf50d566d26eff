/*
 * Drives the match's spectator button. Once match data is initialized, it binds to the observer
 * model. A spectator sees a leave button that exits spectator mode, while a player who is being
 * watched sees an observer count and can toggle a list of names. Each refresh rebuilds the viewer
 * compositions that the list displays.
 */
using cardinal.match.spectator.data;
using cardinal.src.match;
using solnerex.core;
using solnerex.core.ui.ugui.tooltips;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.commands;
using solnerex.core.layout.itemlist;
using cardinal.src.match.spectator.messages.incoming;
using cardinal.src.match.commands;

namespace cardinal.src.social.ui
{
	public class DisplaySpectatorMenu : VersionedView<ObserverModel>
	{
		HydraMatchData matchData;

		[SerializeField]
		private Button menuButtonDisplay;
		[SerializeField]
		private Text menuButtonLabel;
        [SerializeField]
        private GameObject ObserverListAnchor;
		[SerializeField]
		private StringTooltipSource tooltipSource;
		[SerializeField]
		private ItemList itemList;
		
		string spectatorLabelValue = "spectator.button.leave.text";
		string spectatorTooltip = "spectator.button.leave.tooltip";
		string playerLabelValue = "spectator.button.observers.text";
		string playerTooltip = "spectator.button.observers.tooltip";
		List<DataComposition> ViewersList = new List<DataComposition>();

		protected override void Start()
		{
			base.Start();
			StartCoroutine(StartInit());
        }

		IEnumerator StartInit()
		{
			// Without match data in the scene, Model is never assigned and the button keeps its
			// scene state.
			matchData = Finder.TryFind<HydraMatchData>();
			if(matchData != null)
			{
				// Polls once per frame until the match data reports that it is initialized.
				while(!matchData.Initialized) { yield return null; }

				Model = matchData.ObserverModel;

				if(Model.IsObserving)
				{
					menuButtonLabel.text = L.LT(spectatorLabelValue);
					menuButtonDisplay.gameObject.SetActive(true);
					tooltipSource.TooltipString = L.LT(spectatorTooltip);
				}
			}
		}
		
		protected override void dirtyUpdate()
		{
			// Spectator setup happens only in StartInit; refreshes update only the player view.
			if(!Model.IsObserving)
			{
				ViewersList = ViewersToCompositions(Model.Observers.Values);
				menuButtonLabel.text = L.LT(playerLabelValue, ViewersList.Count);
				tooltipSource.TooltipString = L.LT(playerTooltip);
				// The button shows only while someone is observing, and the list is hidden when
				// nobody is.
				menuButtonDisplay.gameObject.SetActive(Model.IsBeingObserved);
				itemList.SetData(ViewersList);

				if(!Model.IsBeingObserved)
				{
					ObserverListAnchor.SetActive(false);
				}
			}
		}

		public void Event_SpectatorModeOption()
		{
			if(Model.IsObserving)
			{
				Finder.FindOrThrow<CommandExecutor>().Execute(new ExitSpectatorMode());
			}
			else
			{
				toggleObserversList();
			}
		}

		private List<DataComposition> ViewersToCompositions(IEnumerable<HydraObserverInfo> viewersList)
		{
			var result = new List<DataComposition>();
			
			foreach (var viewer in viewersList)
			{
		    	// Each viewer becomes a composition holding only its username, which
		    	// SpectatorRenderer reads.
		    	DataComposition composition = new DataComposition(new SpectatorDataComponent (viewer.Username));
		    	result.Add (composition);
			}

			return result;
		}

        private void toggleObserversList()
        {
			// Flips visibility and pushes the cached viewers again whenever the list is opened.
			ObserverListAnchor.SetActive (!ObserverListAnchor.activeSelf);
			if (ObserverListAnchor.activeSelf) 
			{
				itemList.SetData (ViewersList);
			}
        }
	}
}
