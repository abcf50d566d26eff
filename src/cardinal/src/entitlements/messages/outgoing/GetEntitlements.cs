/*
 * Empty outgoing message; ShowEntitlementsAwarded sends it and waits for an EntitlementsAwarded
 * reply.
 */
using core.data.JSON;

namespace cardinal.src.entitlements.messages.outgoing {
    [SolnerexJsonMessage(false)]
    public class GetEntitlements {

        public GetEntitlements() {
        }
    }
}
