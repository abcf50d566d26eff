namespace game.commerce.commands
{
    using System;
    using System.Collections;
    using cardinal.src.cardsScreen.commands;
    using cardinal.src.commerce;
    using cardinal.src.ui.commands;
    using solnerex.core;
    using solnerex.core.archetypes;
    using solnerex.core.commands;
    using solnerex.core.data.composition;
    using hydra.commerce;

    /// <summary>
    /// Command for melting a single card in collection.
    /// </summary>
    public class MeltOne : Command
    {
        /// <summary>
        /// Card to melt.
        /// </summary>
        private readonly ArchetypeID card;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeltOne"/> class.
        /// </summary>
        /// <param name="card">Card to melt.</param>
        public MeltOne(solnerex.core.archetypes.ArchetypeID card)
        {
            if (card == null)
            {
                throw new ArgumentNullException();
            }

            this.card = card;
        }

        /// <inheritdoc cref="Command.execute"/>
        protected override IEnumerator execute()
        {
            // The sale is started before the cutscene so the server request runs while the player
            // watches; nothing here waits on it until the cutscene ends.
            var executor = Finder.FindOrThrow<CommandExecutor>();
            
            var sell = new SellArchetypes(this.card, 1);
            executor.Execute(sell);

            // What card is it?
            var archetypes = Archetypes.Find();
            // Throws if the card is not in the archetype table, after the sale has already been
            // sent.
            var archetype = archetypes.All[this.card];

            // How much is it worth?
            var commerce = SinglesCommerceProvider.Find();
            // The shown price is looked up locally and is not taken from the sale's response.
            var price = commerce.GetSellPrice(archetype);

            // Create the cutscene and tell the player how much it's worth.
            var data = new DataComposition(
                new SoulAnimationData(archetype, price),
                new DialogTitleData("soultrap.header"));

            var showCutscene = new ShowDialog(
                cardinal.ui.DeckEditorDialogs.Find().SoulTrapOnePrefab,
                data);

            executor.Execute(showCutscene);

            // Polls once per frame until the player dismisses the cutscene.
            while (!showCutscene.Completed)
            {
                yield return null;
            }

            // A spinner appears only if the sale is still pending after the cutscene, so a fast
            // response shows no spinner at all.
            if (!sell.Completed)
            {
                var spinner = new ShowSpinner(0.0f);
                executor.Execute(spinner);

                while (!sell.Completed)
                {
                    yield return null;
                }

                // Waits for the spinner to finish closing so this command completes only after its
                // UI is gone.
                spinner.Close();

                while (!spinner.Completed)
                {
                    yield return null;
                }
            }
        }
    }
}
