/*
 * Binds a three-entry AI difficulty dropdown to the selected-difficulty model. The dropdown stays
 * hidden until the first dirty update shows it with the model's choice. User changes are written
 * back to the model.
 */
using solnerex.core.ui.ugui;

using UnityEngine;
using UnityEngine.UI;

using cardinal.src.profile;
using cardinal.src.deck.selection;

using solnerex.core;

namespace cardinal.src.versus.UI
{
	public class DifficultyDropdownSubscriber : VersionedSubscriber<SelectedAIDifficulty>
	{
		protected override void dirtyUpdate()
		{
			dropdown.gameObject.SetActive(true);
			dropdown.SetOptionSelected(this.model.Selected);			
		}

		void Awake()
		{
			dropdown.gameObject.SetActive(false);
			dropdown.onSelectChanged.AddListener(setDifficulty);
			dropdown.AddItem(hydra.enums.AIDifficulties.Easy);
			dropdown.AddItem(hydra.enums.AIDifficulties.Medium);
			dropdown.AddItem(hydra.enums.AIDifficulties.Hard);
		}

		private void setDifficulty(int difficultyIndex)
		{
			// The event's index is ignored and the dropdown's own selection is read instead.
			// Changes made while there is no model are dropped.
			if (model != null)
			{
				model.Selected = dropdown.GetOptionSelected();
			}
		}
	
		[SerializeField]
		DifficultyDropdown dropdown;
	}
}
