/*
 * Fake redemption command that answers a few fixed test codes without contacting a server. Codes
 * are matched case-insensitively by lower-casing both sides. The timeout code fails after a fixed
 * five-second wait, and other unknown codes fail after a random one-to-three-second wait. The fail
 * paths only set FailureReason, leaving Succeeded false.
 */
namespace cardinal.src.store.commands
{
    using solnerex.core;
		using solnerex.core.archetypes;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    ///     Simulate code redemption for testing.  Any random code will fail.
    /// </summary>
    public partial class PretendToRedeemStoreCode : RedeemStoreCode
    {
        /// <summary>
        /// Fixed wait for the timeout code; it equals the limit used by the server-backed command.
        /// </summary>
        private const float redemptionTimeOutAmount = 5f;
        private const float delayMin = 1f;
        /// <summary>
        /// Bounds for randomWait; Unity's float Random.Range returns a value from 1 to 3 seconds,
        /// both ends included.
        /// </summary>
        private const float delayMax = 3f;

        public PretendToRedeemStoreCode(string code)
            : base(code)
        {
        }

        protected override IEnumerator execute()
        {
            // Both sides are lower-cased, so pretend2packs and PRETEND2PACKS both match; any code
            // not listed falls through to fail.
            if (code.ToLower() == "Pretend2Packs".ToLower())
            {
                yield return succeed();
            }
            else if (code.ToLower() == "PretendTimeout".ToLower())
            {
                yield return timeout();
            }
            else if (code.ToLower() == "Pretend2PacksAndTicket".ToLower())
            {
                // Same success path with its flag set to true, for the packs-plus-ticket code.
                yield return succeed(true);
            }
            else
            {
                yield return fail();
            }
        }

        private YieldInstruction randomWait()
        {
            return new WaitForSeconds(Random.Range(delayMin, delayMax));
        }

        private IEnumerator fail()
        {
            yield return randomWait();

            FailureReason = "Pretending to Fail";
        }

        /// <summary>
        /// True only when the archetype has product data in the Packs category and its nested
        /// product data has an item count of exactly 2; a missing component or another count gives
        /// false.
        /// </summary>
        private static bool isTwoPacks(ArchetypeComponent arch)
        {
            bool isTwoCards = false;

            HydraProductData prodData;
            HydraProductData nestedProd;
            if (arch.TryGetOne(out prodData) && prodData.StoreCategory == cardinal.store.StoreCategory.Packs &&
                prodData.TryGetOne(out nestedProd))
            {
                isTwoCards = nestedProd.ItemCount == 2;
            }

            return isTwoCards;
        }

        /// <summary>
        /// Same test as isTwoPacks but for the Tickets category with a nested item count of exactly
        /// 1.
        /// </summary>
        private static bool isTicket(ArchetypeComponent arch)
        {
            bool isTicket = false;

            HydraProductData prodData;
            HydraProductData nestedProd;
            if (arch.TryGetOne(out prodData) && prodData.StoreCategory == cardinal.store.StoreCategory.Tickets &&
                prodData.TryGetOne(out nestedProd))
            {
                isTicket = nestedProd.ItemCount == 1;
            }

            return isTicket;
        }

        /// <summary>
        /// Waits the full timeout before failing; Succeeded is never set here, so callers see a
        /// failure.
        /// </summary>
        private IEnumerator timeout()
        {
            yield return new WaitForSeconds(redemptionTimeOutAmount);

            FailureReason = "Pretending to Timeout";
        }
    }
}
