/*
 * Runs ShowEntitlementsAwarded only when LandingModel reports that entitlements have not yet been
 * seen.
 */
using System.Collections;
using cardinal.src.landing;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.entitlements {
	public class ShowEntitlementsAwardedIfNeeded : Command {

		public ShowEntitlementsAwardedIfNeeded() {}

	    protected override IEnumerator execute() {
			if (!Finder.FindOrThrow<LandingModel>().SeenEntitlements) {
				yield return new ShowEntitlementsAwarded();
			}
		}
	}
}
