using solnerex.core.data.composition;

namespace cardinal.src.stories.data {
/// <summary>
/// Where the player stands with a story or the campaign, as the story choice shows it.
/// </summary>
public abstract class StoryStateData : DataComponent
	{
		public enum States
		{
			Unowned,
			NeverPlayed,
			Available,
			InProgress,
			Completed
		}

		public abstract States State { get; }
	}
}
