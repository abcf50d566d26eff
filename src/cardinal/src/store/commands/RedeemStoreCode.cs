/*
 * Base command for redeeming a store code. Subclasses supply execute, set Succeeded or
 * FailureReason, and add the products they obtained through the protected helpers. The product
 * list is private and exposed only through a read-only view built once in the constructor.
 */
namespace cardinal.src.store.commands
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using solnerex.core.archetypes;
    using solnerex.core.commands;

    public abstract class RedeemStoreCode : Command
    {
        private readonly List<ArchetypeComponent> redeemedProducts;

        public readonly ReadOnlyCollection<ArchetypeComponent> RedeemedProducts;

        protected RedeemStoreCode(string code)
        {
            this.redeemedProducts = new List<ArchetypeComponent>();

            // The view wraps the same list, so products added later show through it while callers
            // still cannot change it.
            this.RedeemedProducts = this.redeemedProducts.AsReadOnly();

            this.code = code;
        }

        protected readonly string code;

        /// <summary>
        ///     The external reason for why this code failed to redeem
        /// </summary>
        public string FailureReason { get; protected set; }

        public bool Succeeded { get; protected set; }

        protected void addRedeemedProduct(ArchetypeComponent product)
        {
            redeemedProducts.Add(product);
        }

        protected void addRedeemedProducts(IList<ArchetypeComponent> products)
        {
            redeemedProducts.AddRange(products);
        }
    }
}
