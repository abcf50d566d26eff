/*
 * Gives a story node its difficulty level, taken from its own attribute or, when that is null,
 * from the parent node, walking up the tree.
 */
using cardinal.src.stories.messages;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.enums;

namespace cardinal.src.stories.data {
public class StoryDifficultyLevelData : AttributeComponent<DifficultyLevel?>
	{
		private StoryDifficultyLevelData parentDifficulty;
		private StoryNodeComponent parent;

		public StoryDifficultyLevelData (ReadOnlyAttributes attributes, ReadOnlyAttributes parentAttributes = null) : base (attributes.GetAttribute<DifficultyLevel?>(hydra.attributes.HydraAttributes.StoryDifficultyLevel)) { }

		public DifficultyLevel? Difficulty
		{
			get
			{
				if (Value != null)
				{
					return Value.Value;
				}
				
				// The parent's data is looked up on first need and cached; the lookup repeats up
				// the chain until a node with its own value, or a node with no parent, is reached.
				if (parent != null && parentDifficulty == null)
				{
					parentDifficulty = parent.GetOne<StoryDifficultyLevelData>();
				}

				if (parentDifficulty != null)
				{
					return parentDifficulty.Difficulty;
				}

				return null;
			}
		}

		protected override void attaching (DataComposition composition)
		{
			base.attaching (composition);
			if (Value == null)
			{
				// The parent is recorded only when this node has no value of its own; until
				// attaching has run, a node without a value reports null.
				parent = composition.GetOne<StoryNodeComponent> ().Parent;
			}
		}

		public override string ToString ()
		{
			// A missing difficulty is written as the text "null".
			return base.ToString () + " " + (Difficulty == null ? "null" : Difficulty.Value.ToString ());
		}
	}
}
