/*
 * Stores the chosen story difficulty in the player preference rather than in a field, so every
 * instance reads the same value. Select writes it and marks the component dirty only on a change,
 * while the constructor always marks it dirty.
 */
using cardinal.preferences;
using solnerex.core.data.composition;
using solnerex.core.settings.playerPrefs.definitions;
using hydra.enums;

namespace cardinal.src.stories.data
{
	public class SelectedDifficulty : VersionedDataComponent
	{
		public SelectedDifficulty(DifficultyLevel difficulty)
		{
			Select(difficulty);
			markDirty();
		}

		public DifficultyLevel Difficulty
		{
			get { return Prefs.SelectedStoryDifficulty; }
		}

		public void Select(DifficultyLevel difficulty)
		{
			if (Difficulty != difficulty)
			{
				Prefs.SelectedStoryDifficulty.Set(difficulty);
				markDirty();
			}
		}

		public override string ToString()
		{
			return base.ToString() + " : " + Difficulty;
		}
	}
}
