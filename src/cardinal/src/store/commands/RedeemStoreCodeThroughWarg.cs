/*
 * Redeems a code over the session connection. It registers handlers for one success message and
 * two failure messages, writes the code, then polls once per frame until a handler clears the
 * waiting flag or five seconds pass. The success handler records an archetype for each returned ID
 * it can find and sets Succeeded. The failure handlers and the timeout each set FailureReason to a
 * localization key.
 */
namespace cardinal.src.store.commands
{
    using System;
    using System.Collections;
    using solnerex.core;
    using solnerex.core.archetypes;
    using solnerex.core.session;
    using UnityEngine;
    using messages.incoming;
    using messages.outgoing;

    public class RedeemStoreCodeThroughWarg : RedeemStoreCode
    {
        private bool waitingForServerResponse;
        private const float redemptionTimeOutAmount = 5f;

        public RedeemStoreCodeThroughWarg(string code) : base(code) { }

        protected override IEnumerator execute()
        {
            SessionProvider sessionProvider;
            Finder.FindOrThrow(out sessionProvider);

            // Listeners go on before the request is written, so a prompt reply already has a
            // handler.
            sessionProvider.AddListener<HydraCodeSuccessfullyRedeemed>(handleCodeRedemptionSuccess);
            sessionProvider.AddListener<CodeRedemptionFailure>(handleCodeRedemptionFailure);
            sessionProvider.AddListener<HydraCodeRedemptionFailure>(handleHydraCodeRedemptionFailure);
            sessionProvider.Write(new RedeemCode(code));

            waitingForServerResponse = true;

            var startTime = Time.time;
            var elapsedTime = 0f;
            var timedOut = false;
            while (waitingForServerResponse)
            {
                // Time.time is scaled game time. For example, with a start at 10.0 the loop gives
                // up on the first frame where Time.time is 15.0 or more.
                elapsedTime = Time.time - startTime;
                if (elapsedTime >= redemptionTimeOutAmount)
                {
                    timedOut = true;
                    break;
                }
                // Yields for one frame between checks, so handlers can clear the flag while this
                // waits.
                yield return null;
            }

            // Listeners are removed on both exits, reply or timeout, so later messages no longer
            // reach this command.
            sessionProvider.RemoveListener<HydraCodeSuccessfullyRedeemed>(handleCodeRedemptionSuccess);
            sessionProvider.RemoveListener<CodeRedemptionFailure>(handleCodeRedemptionFailure);
            sessionProvider.RemoveListener<HydraCodeRedemptionFailure>(handleHydraCodeRedemptionFailure);

            // A timeout leaves Succeeded false and stores a localization key as the reason.
            if (timedOut)
            {
                FailureReason = "coderedemption.failurereason.timeout.label";
            }
        }

        private void handleCodeRedemptionSuccess(HydraCodeSuccessfullyRedeemed successMessage)
        {
            var archetypes = Finder.FindOrThrow<Archetypes>();

            // A null or empty ID list is only logged; the flag is still cleared and Succeeded set,
            // so the command succeeds with no products.
            if (successMessage.ProductsArchetypeID == null || successMessage.ProductsArchetypeID.Count < 1)
            {
                Debug.LogError("Message for redeemed product contains no IDs!");
            }
            else
            {
                foreach (var id in successMessage.ProductsArchetypeID)
                {
                    ArchetypeComponent archComp;
                    // IDs missing from the archetype table are logged and skipped; the remaining
                    // IDs are still added.
                    if (archetypes.All.TryGetValue(id, out archComp))
                    {
                        addRedeemedProduct(archComp);
                    }
                    else
                    {
                        Debug.LogError(string.Format("Couldn't find an archetype component for redeemed product {0}!", id));
                    }
                }
            }

            waitingForServerResponse = false;
            Succeeded = true;
        }

        private void handleCodeRedemptionFailure(CodeRedemptionFailure failureMessage)
        {
            // The reason's display text is appended to a key prefix, so a display text T gives
            // coderedemption.failcode.T; Succeeded stays false.
            FailureReason = "coderedemption.failcode." + failureMessage.Reason.DisplayText;
            waitingForServerResponse = false;
        }

        private void handleHydraCodeRedemptionFailure(HydraCodeRedemptionFailure failureMessage)
        {
            // Same key prefix, built from the display text in the nested error's detail.
            FailureReason = "coderedemption.failcode." + failureMessage.DenuvoError.Reason.ReasonDetails.DisplayText;
            waitingForServerResponse = false;
        }
    }
}
