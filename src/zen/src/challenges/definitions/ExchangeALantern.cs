/*
 * Challenge that counts lantern exchanges. Every MadeExchangeEvent adds its Number to the score,
 * so one event reporting 2 counts 2; other events add nothing.
 */
using offlineChallenges;

namespace zen.src.challenges.definitions
{
	public class ExchangeALantern : ChallengeDefinition
	{
		public ExchangeALantern(int id, int number) : base(id, number) { }

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			MadeExchangeEvent x = evt as MadeExchangeEvent;
			if (x != null)
			{
				return x.Number;
			}
			return 0;
		}

		public override string Name
		{
			get
			{
				return string.Format("Exchange a lantern.");
			}
		}

		public override string Icon
		{
			get
			{
				return string.Format("ChallengeIcons/challengeIcon_SwapTokens");
			}
		}
	}
}
