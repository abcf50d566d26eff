/*
 * Challenge that scores 1 for each DedicateLanternsEvent of one configured dedication type. Two
 * static tables map that type to its display name and to its icon resource name. Name and Icon
 * therefore work only for the six types listed in those tables.
 */
using System.Collections.Generic;
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.definitions {
	public class MakeTypeDedications : ChallengeDefinition {
		/// <summary>
		/// Display names do not always match the enum: One_Of_Each is shown as "Seven Unique", so
		/// Name reads "Make Seven Unique dedications."
		/// </summary>
		private static readonly Dictionary<DedicationTypes, string> dedicationNames = new Dictionary<DedicationTypes, string>() {
			{ DedicationTypes.Four_Of_A_Kind, "Four of a Kind" },
			{ DedicationTypes.Three_Pair, "Three Pair" },
			{ DedicationTypes.One_Of_Each, "Seven Unique" },
			{ DedicationTypes.Full_House, "Full House" },
			{ DedicationTypes.Five_Of_A_Kind, "Five of a Kind" },
			{ DedicationTypes.Five_Unique, "Five Unique" }
		};
		/// <summary>
		/// Icon reads this table; a type missing from it makes the indexer throw
		/// KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<DedicationTypes, string> dedicationIcons = new Dictionary<DedicationTypes, string>() {
			{ DedicationTypes.Four_Of_A_Kind, "challengeIcon_DedicationFour_Of_A_Kind" },
			{ DedicationTypes.Three_Pair, "challengeIcon_DedicationThree_Pair" },
			{ DedicationTypes.One_Of_Each, "challengeIcon_DedicationOne_Of_Each" },
			{ DedicationTypes.Full_House, "challengeIcon_EmpDed_Full_House" },
			{ DedicationTypes.Five_Of_A_Kind, "challengeIcon_EmpDed_Five_Of_A_Kind" },
			{ DedicationTypes.Five_Unique, "challengeIcon_EmpDed_Five_Unique" }
		};

		private readonly DedicationTypes Type;

		public MakeTypeDedications(int id, int number, DedicationTypes type, params string[] tags) : base(id, number) {
			this.Type = type;
			this.TaggedAs(tags);
		}

		protected override int scoreEvent(OfflineChallenges.Event evt) {
			DedicateLanternsEvent x = evt as DedicateLanternsEvent;
			// Any other event type, or a dedication of a different type, scores 0.
			return x != null && Type == x.DedicationType ? 1 : 0;
		}

		public override string Name {
			get {
				return string.Format("Make {0} dedications.", dedicationNames[Type]);
			}
		}

		public override string Icon {
			get {
				return dedicationIcons[Type];
			}
		}
	}
}
