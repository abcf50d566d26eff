namespace cardinal.store.commands
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using cardinal.src.dialogs;
    using cardinal.src.ui.commands;
    using solnerex.core;
    using solnerex.core.archetypes;
    using solnerex.core.commands;
    using solnerex.core.commerce.messages.incoming;
    using solnerex.core.data;
    using solnerex.core.data.composition;
    using solnerex.core.localization;
    using solnerex.core.session;
    using hydra.commerce;
    using hydra.commerce.commands;

    /// <summary>
    /// Let a player purchase one or more catalog products.
    /// </summary>
    public class PurchaseProductsCommand : Command
    {
        /// <summary>
        /// Product package requested for purchase.
        /// </summary>
        private readonly ArchetypeComponent archetypeComponent;

        /// <summary>
        /// Commerce product type to purchase.
        /// </summary>
        private readonly string purchaseType;

        /// <summary>
        /// Shows the processing spinner.
        /// </summary>
        private ShowSpinner spinner;

        /// <summary>
        /// Command executor.
        /// </summary>
        private CommandExecutor executor;

        /// <summary>
        /// A value indicating whether waiting for a purchase response.
        /// </summary>
        private bool waitingForResponse = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseProductsCommand"/> class.
        /// </summary>
        /// <param name="archetypeComponent">Product package to purchase.</param>
        /// <param name="purchaseType">Purchase type.</param>
        public PurchaseProductsCommand(ArchetypeComponent archetypeComponent, string purchaseType)
        {
            // Neither argument is null-checked; a null component fails only in execute for gold
            // purchases.
            this.archetypeComponent = archetypeComponent;
            this.purchaseType = purchaseType;
            this.Progress = 0.0f;
            // Resolved at construction, so the command must be created after the executor exists.
            this.executor = Finder.FindOrThrow<CommandExecutor>();
        }

        /// <summary>
        /// Gets the state text.
        /// </summary>
        public string StateText { get; private set; }

        /// <summary>
        ///  Gets the purchase progress.
        /// </summary>
        public float Progress { get; private set; }

        /// <summary>
        ///  Gets a value indicating whether purchase was successful.
        /// </summary>
        public bool PurchaseSuccessful { get; private set; }

        /// <summary>
        /// Gets the localized text of the purchase fail reason.
        /// </summary>
        public LocalizableText FailReason { get; private set; }

        /// <inheritdoc cref="Command.execute"/>
        protected override IEnumerator execute()
        {
            var sessionProvider = SessionProvider.Find();
            // Listeners are added before the request is written so a fast response cannot be
            // missed.
            sessionProvider.AddListener<ProductsPurchased>(this.handlePurchased);
            sessionProvider.AddListener<ProductPurchaseFailure>(this.handleFailure);
            sessionProvider.AddListener<SessionProvider.Disconnected>(this.handleDisconnect);

            this.spinner = new ShowSpinner(0.0f);

            // A purchase type other than these two sends nothing and never clears
            // waitingForResponse.
            if (this.purchaseType == "GoldCurrency")
            {
                StateText = L.LT("store.buyingProduct", this.archetypeComponent.GetOne<NameData>().Name);
                // Halfway once the request is sent; set to 1.0 only after the response and spinner
                // close.
                this.Progress = 0.5f;
                PurchaseProducts purchaseEvent = new PurchaseProducts(
                    new List<ArchetypeID>() { this.archetypeComponent.ArchetypeID }, this.purchaseType);
                sessionProvider.Write(purchaseEvent);
                this.executor.Execute(this.spinner);
            }
            else if (this.purchaseType == "RealCurrency")
            {
                // Thrown after the listeners were added, and they are not removed on this path.
                throw new InvalidOperationException("RealCurrency purchase transactions not implemented!");
            }

            // Ends only when one of the three handlers runs: purchased, failed or disconnected.
            while (this.waitingForResponse)
            {
                yield return null;
            }

            sessionProvider.RemoveListener<ProductsPurchased>(this.handlePurchased);
            sessionProvider.RemoveListener<ProductPurchaseFailure>(this.handleFailure);
            sessionProvider.RemoveListener<SessionProvider.Disconnected>(this.handleDisconnect);

            // The spinner was only executed for gold purchases, so its state is checked before
            // closing.
            if (this.spinner.State != DialogState.CLOSED)
            {
                yield return this.spinner.CloseAndWait();
            }

            this.Progress = 1.0f;
        }

        /// <summary>
        /// Receive response from product purchase request.
        /// </summary>
        /// <param name="msg">Product purchased event.</param>
        private void handlePurchased(ProductsPurchased msg)
        {
            this.StateText = L.LT("store.purchaseComplete");
            this.waitingForResponse = false;
            this.PurchaseSuccessful = true;
        }

        /// <summary>
        /// Handle failure response from product purchase request.
        /// </summary>
        /// <param name="msg">Product purchase failure event.</param>
        private void handleFailure(ProductPurchaseFailure msg)
        {
            this.StateText = L.LT("store.purchaseFailed");
            this.waitingForResponse = false;
            this.PurchaseSuccessful = false;
            this.FailReason = msg.Error;
        }

        /// <summary>
        /// Handle disconnect from session provider.
        /// </summary>
        /// <param name="evt">Session disconnected event.</param>
        private void handleDisconnect(SessionProvider.Disconnected evt)
        {
            // A disconnect leaves StateText and FailReason as they were.
            this.waitingForResponse = false;
            this.PurchaseSuccessful = false;
        }
    }
}
