/*
 * Fires selected or deselected events for one difficulty. A full model change always fires one,
 * while a dirty update fires only when the selection moves onto or away from this difficulty.
 */
using cardinal.src.stories.data;
using solnerex.core.data;
using solnerex.core.data.composition;
using hydra.enums;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.stories.storylanding
{
	public class SelectedDifficultyRenderer : VersionedSubscriber<SelectedDifficulty>
	{
		[SerializeField] private UnityEvent onDifficultySelected;
		[SerializeField] private UnityEvent onDifficultyDeselected;
		[SerializeField] private DifficultyLevel difficulty;

		private DifficultyLevel oldDifficulty;

		protected override void modelChanged()
		{
			updateDifficulty();

			oldDifficulty = Model.Difficulty;
		}

		protected override void dirtyUpdate()
		{
			if (Model.Difficulty != oldDifficulty)
			{
				// This reduces to the new or the old value being this renderer's difficulty. For a
				// Hard renderer, Normal to Easy fires nothing, Normal to Hard fires selected, and
				// Hard to Easy fires deselected.
				if ( Model.Difficulty == difficulty || (Model.Difficulty != difficulty && oldDifficulty == difficulty) )
				{
					updateDifficulty();
				}
			}

			oldDifficulty = Model.Difficulty;
		}

		private void updateDifficulty()
		{
			if (Model.Difficulty == difficulty)
			{
				onDifficultySelected.Invoke();
			}
			else
			{
				onDifficultyDeselected.Invoke();
			}
		}
	}
}
