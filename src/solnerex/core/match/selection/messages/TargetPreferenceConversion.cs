/*
 * Maps each TargetPreference to a TargetStrength, one to one, and throws for any preference
 * without a case.
 */
using System;

namespace solnerex.core.match.selection.messages {
	public static class TargetPreferenceConversion {
		public static TargetStrength PreferenceToStrength(TargetPreference preference) {
			switch (preference) {
				case TargetPreference.Optimal:
					return TargetStrength.Strong;
				case TargetPreference.Suboptimal:
					return TargetStrength.Weak;
				case TargetPreference.ForcedAttacker:
					return TargetStrength.Forced;
				case TargetPreference.Depleted:
					return TargetStrength.Depleted;
				// Any unlisted preference throws NotImplementedException.
				default:
					throw new NotImplementedException("Unsupported TargetPreference: " + preference);
			}
		}
	}
}
