/*
 * Challenge that scores 1 for every TilePlayedWithoutRotating event and 0 for anything else. That
 * event carries no data, so its type alone decides the score; the constructor attaches the given
 * tags.
 */
using offlineChallenges;
using zen.src.challenges.events;


namespace zen.src.challenges.definitions
{
	public class PlayATileWithoutRotatingIt: ChallengeDefinition
	{
		public PlayATileWithoutRotatingIt(int id, int number, params string[] tags) : base(id, number) => this.TaggedAs(tags);

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			TilePlayedWithoutRotating x = evt as TilePlayedWithoutRotating;
			return x == null ? 0 : 1;
		}

		public override string Name
		{
			get
			{
				return string.Format("Play a tile without rotating it.");
			}
		}

		public override string Icon
		{
			get
			{
				return string.Format("ChallengeIcons/challengeIcon_TileRotateX");
			}
		}
	}
}
