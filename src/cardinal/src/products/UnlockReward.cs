/*
 * Reward definition holding one integer, read from JSON under the name attributeName.
 */
using JsonFx.Json;

namespace cardinal.src.products {
	public class UnlockReward : solnerex.core.products.RewardDefinition {
		[ JsonName( "attributeName" ) ]
		public readonly int AttributeName;

		public UnlockReward( int attributeName ) {
			AttributeName = attributeName;
		}
	}
}
