/*
 * Challenge that scores 1 for each ZenMatchEndedEvent whose Winner flag is set. Losses and every
 * other event type score 0, and the name and icon are fixed strings.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class WinAGame : ChallengeDefinition
	{
		public WinAGame(int id, int number) : base(id, number) { }

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			ZenMatchEndedEvent x = evt as ZenMatchEndedEvent;
			return x != null && x.Winner ? 1 : 0;
		}

		public override string Name
		{
			get
			{
				return string.Format("Win a game.");
			}
		}

		public override string Icon
		{
			get
			{
				return string.Format("ChallengeIcons/challengeIcon_First");
			}
		}
	}
}
