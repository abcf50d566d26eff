/*
 * Waits for the adventure provider's async data. Then, when the selected adventure is in the
 * Picking state with color-selection info, it hands each external choice to the provider at the
 * same index and shows the tutorial prompt if one is set. Picking with any other kind of selection
 * info sends the player back to the Adventure scene, and other states do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using solnerex.core;
using solnerex.core.ids;

using solnerex.core.data.@async;
using cardinal.adventure;

using hydra.enums;
using solnerex.core.archetypes;

using cardinal.src.card;
using cardinal.preferences;

namespace cardinal.src.adventure.classSelect
{
	using static TextLocalization;

	public class ArenaClassPickGroup:MonoBehaviour
	{
		[SerializeField] private ArenaClassProvider[] providers;
		[SerializeField] private ArenaColorPickTutorialProvider tutorialPrompt;

		private List<ArenaClassProvider> createdRenderers = new List<ArenaClassProvider>();

		private IEnumerator Start()
		{
			AdventureProvider adventureProvider = AdventureProvider.Find();

			LoadAsyncData load = new LoadAsyncData(adventureProvider);
			while (load.MoveNext())
			{
				yield return load.Current;
			}

			if (adventureProvider.SelectedAdventure != null && adventureProvider.SelectedAdventure.State == AdventureModel.States.Picking)
			{
				var selectionInfo = adventureProvider.SelectedAdventure.PickingModel.SelectionInfo as AdventureModeColorSelectionInfo;
				if (selectionInfo != null)
				{
					// providers must hold at least as many entries as externalChoices, or the
					// indexing throws.
					for (int i = 0; i < selectionInfo.externalChoices.Count; i++)
					{
						providers[i].SetModel(selectionInfo.externalChoices[i], adventureProvider.SelectedMode.Value);
					}
					if (tutorialPrompt != null)
					{
						tutorialPrompt.Show();
					}
				}
				else
				{
                    yield return Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(SceneName.Adventure));
				}
			}
		}

		public bool Interactable
		{
			set
			{
				// Applies the value to the Button on each renderer in createdRenderers.
				for (int i = 0; i < createdRenderers.Count; i++)
				{
					createdRenderers[i].GetComponent<UnityEngine.UI.Button>().interactable = value;
				}
			}
		}
	}
}
