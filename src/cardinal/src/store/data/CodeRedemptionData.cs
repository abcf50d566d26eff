/*
 * Holds the state of one code redemption, shared by the dialog's UI parts: a state, a failure
 * reason and the redeemed products. Every transition method sets all three together and then calls
 * markDirty, so versioned subscribers can refresh from a consistent snapshot.
 */
namespace cardinal.src.store.data
{
    using solnerex.core.archetypes;
    using solnerex.core.data.composition;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class CodeRedemptionData : VersionedDataComponent
    {
        public enum States
        {
            Ready,

            Validating,

            Success,

            Failure,
        }

        public States State { get; private set; }

        public string FailReason { get; private set; }

        /// <summary>
        /// Products are cleared, so a failure never shows products left from an earlier success.
        /// </summary>
        public void Fail(string value)
        {
            FailReason = value;
            redeemed.Clear();
            State = States.Failure;

            markDirty();
        }

        /// <summary>
        /// The list is cleared before copying, so products don't accumulate across redemptions; any
        /// old reason is dropped.
        /// </summary>
        public void Success(IList<ArchetypeComponent> redeemed)
        {
            this.redeemed.Clear();
            this.redeemed.AddRange(redeemed);

            FailReason = null;
            State = States.Success;

            markDirty();
        }

        public void StartValidation()
        {
            FailReason = null;
            redeemed.Clear();
            State = States.Validating;

            markDirty();
        }

        public void Reset()
        {
            FailReason = null;
            redeemed.Clear();
            State = States.Ready;

            markDirty();
        }

        /// <summary>
        /// Exposed only through the read-only ProductsRedeemed view made in the constructor; the
        /// view follows later changes to this list.
        /// </summary>
        private readonly List<ArchetypeComponent> redeemed;

        public readonly ReadOnlyCollection<ArchetypeComponent> ProductsRedeemed;

        public CodeRedemptionData()
        {
            this.redeemed = new List<ArchetypeComponent>();

            this.ProductsRedeemed = this.redeemed.AsReadOnly();
        }
    }
}
