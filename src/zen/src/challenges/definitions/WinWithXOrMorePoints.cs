/*
 * Challenge that scores 1 when a ZenMatchEndedEvent reports a win with at least the configured
 * points; the amount argument goes to the base as its number.
 */
using offlineChallenges;
using zen.src.challenges.events;


namespace zen.src.challenges.definitions
{
	public class WinWithXOrMorePoints : ChallengeDefinition
	{
		private readonly int points;

		public WinWithXOrMorePoints(int id, int amount, int points) : base(id, amount) => this.points = points;

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			ZenMatchEndedEvent x = evt as ZenMatchEndedEvent;
			// The check is inclusive: with points 100, a win on 100 scores 1, while a win on 99 or
			// a loss on 120 scores 0.
			return x != null && x.Score >= points && x.Winner ? 1 : 0;
		}

		public override string Name
		{
			get
			{
				return string.Format("Win with {0} or more points.", points);
			}
		}

		public override string Icon
		{
			get
			{
				return string.Format("ChallengeIcons/challengeIcon_Star");
			}
		}
	}
}
