/*
 * Challenge scored once for each ReceiveLanternsEvent that delivers at least a set number of
 * lanterns of one color. It reads the count from the static ReceiveLanternsEvent.LanternsRecieved
 * table, which the most recently constructed event filled.
 */
using System.Linq;
using offlineChallenges;
using zen.enums;
using zen.src.challenges.events;
using zen.src.challenges.definitions;

namespace zen.src.challenges.definitions
{
	public class CollectXColorLanternsFromASingleTilePlacement : ChallengeDefinition
	{
		private readonly Colors color;
		private readonly int numberOfLanterns;

		public CollectXColorLanternsFromASingleTilePlacement(int id, int number, int numberOfLanterns, Colors color) : base(id, number) {
			this.color = color;
			this.numberOfLanterns = numberOfLanterns;
		}

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			ReceiveLanternsEvent x = evt as ReceiveLanternsEvent;
			// The threshold is inclusive: with numberOfLanterns 3, a count of 3 or 4 scores 1,
			// while a count of 2 or a missing color scores 0.
			return x != null && ReceiveLanternsEvent.LanternsRecieved.ContainsKey(color) && ReceiveLanternsEvent.LanternsRecieved[color] >= numberOfLanterns ? 1 : 0;
		}

		public override string Name
		{
			get
			{
				return string.Format("Collect {0} {1} Lanterns from a single Tile Placement", numberOfLanterns, color);
			}
		}

		public override string Icon
		{
			get
			{
				return string.Format("ChallengeIcons/challengeIcon_StartLanterns{0}_4", color);
			}
		}
	}
}
