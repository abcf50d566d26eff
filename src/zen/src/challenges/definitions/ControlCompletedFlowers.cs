/*
 * Filters events by type, by control and by petal count, returning 1 for a match and 0 otherwise.
 * The configured petal count also suffixes the Name key and the Icon path.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	/// <summary>
	/// Scores completed flowers of the configured petal count that you control.
	/// </summary>
	public class ControlCompletedFlowers : ChallengeDefinition
	{
		private int numberOfPetals;

		public ControlCompletedFlowers (int id, int numberOfPetals, int amount) : base(id, amount)
		{
			this.numberOfPetals = numberOfPetals;
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			FlowerCompleted completedEvent = evt as FlowerCompleted;
			// Only control is required, not completion: a 4-petal flower that an opponent
			// completed but you control scores when numberOfPetals is 4.
			if (completedEvent != null && completedEvent.youControlled && completedEvent.numberOfPetals == numberOfPetals) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.ControlCompletedFlowers." + numberOfPetals;
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeControl"+numberOfPetals;
			}
		}
	}
}
