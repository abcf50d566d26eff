/*
 * Scores one point for every YouExchangedPetal event with no further condition, and zero for every
 * other event type.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class ExchangePetalCards : ChallengeDefinition
	{
		public ExchangePetalCards (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			YouExchangedPetal exchangedEvt = evt as YouExchangedPetal;
			// Each exchange counts separately, so three exchanges in one turn score 3.
			if (exchangedEvt != null) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.ExchangePetalCards";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeExchange1";
			}
		}
	}
}
