/*
 * Runs the mulligan offer. The selectable set is fixed to the keys of the message's target map,
 * and the player toggles the cards to redraw. Each toggle plays a sound and writes an unconfirmed
 * selection to the session. Confirm is enabled only when at least one card is picked and pass only
 * when none is, so exactly one of them is available. Both lead to sendAndEnd, which plays the
 * prompt outro, marks the local player ready, queues a predicted animation, writes the final
 * selection with the message counter and completes the offer.
 */
namespace hydra.match
{
    using System.Collections.Generic;
    using cardinal.match.prediction;
    using cardinal.match.selection;
    using cardinal.src.emotes;
    using cardinal.src.match;
    using cardinal.src.match.animations;
    using cardinal.src.match.selection;
    using cardinal.match.commands.prediction;
    using solnerex.core;
    using solnerex.core.commands;
    using solnerex.core.data.providers;
    using solnerex.core.localization;
    using solnerex.core.match;
    using solnerex.core.session;

    /// <summary>
    /// Logic for the Mulligan offer.
    /// </summary>
    public class MulliganOfferLogic : OfferLogic
    {
        private readonly HydraMatchData match;
        private readonly SessionProvider session;
        /// <summary>
        /// Keys of the message's target map; these are the only entities select accepts.
        /// </summary>
        private readonly HashSet<EntityID> mulliganOptions;
        private readonly int counter;
        private readonly HydraOfferModel model;
        private readonly MulliganConfig config;
        private LocalizableText prompt;

        public MulliganOfferLogic(messages.HydraMultipleSimultaneousSelectionsRequired message, HydraOfferModel model)
            : base(model.Buttons)
        {
            this.model = model;
            this.mulliganOptions = new HashSet<EntityID>();
            foreach (var pair in message.InternalTargetMap)
            {
                this.mulliganOptions.Add(pair.Key);
            }

            this.match = DataProvider.Get<HydraMatchData>();
            this.session = DataProvider.Get<SessionProvider>();
            this.counter = message.Counter;
            this.prompt = message.Prompt;

            this.config = Finder.FindOrThrow<MulliganConfig>();
        }


        protected override void cancel()
        {
            // The mulligan offer has no cancel.
            throw new System.NotSupportedException();
        }
        protected override void confirm()
        {
            this.sendAndEnd();
        }
        protected override void end()
        {
            this.reset();
        }
        protected override void execute()
        {
            Finder.FindOrThrow<PrescienceAuthority>().Clear();
            this.match.Mulligan.ShowDialog = true;
            // Waiting begins here; sendAndEnd later reports player 1 as ready.
            this.match.Waiting.BeginWait();
            this.model.Buttons.PassLabel = SelectionLabels.MulliganPass;
            this.model.Buttons.ConfirmLabel = SelectionLabels.MulliganConfirm;
            this.updateHints();
            this.updateButtons();
            Finder.FindOrThrow<HydraMatchMessageConsumer>().SelectionModel.Prompt.Set(this.prompt);
        }
        protected override void pass()
        {
            this.reset();
            this.sendAndEnd();
        }
        protected override void reset()
        {
            this.match.Mulligan.ShowDialog = false;

            Finder.FindOrThrow<HydraMatchMessageConsumer>().SelectionModel.Prompt.Clear();

            this.model.Reset();
        }
        protected override void select(EntityID id)
        {
            if (!this.model.Indicators.Selectable.Contains(id))
            {
                throw new System.InvalidOperationException("ID not selectable.");
            }

            // Remove returning false means the card was not picked, so it is added; true means it
            // has just been unpicked.
            if (!this.model.Indicators.Selected.Remove(id))
            {
                this.model.Indicators.Selected.Add(id);
                AudioController.Play(this.config.CardSelectSound);
            }
            else
            {
                AudioController.Play(this.config.CardUnselectSound);
            }

            // Every toggle is reported to the server as unconfirmed, carrying the full current
            // set.
            this.session.Write(new messages.outgoing.HydraUnconfirmedMulliganSelection(this.match.GameID, this.model.Indicators.Selected, this.counter));
            this.updateHints();
            this.updateButtons();
        }


        private void updateHints()
        {
            this.model.Indicators.Selectable.Set(this.mulliganOptions);
        }
        private void updateButtons()
        {
            if (this.model.Indicators.Selected.Count == 0)
            {
                this.model.Buttons.AllowConfirm = false;
                this.model.Buttons.AllowPass = true;
            }
            else
            {
                this.model.Buttons.AllowConfirm = true;
                this.model.Buttons.AllowPass = false;
            }
        }


        private void sendAndEnd()
        {
            Finder.FindOrThrow<MatchPrompts>().PlayOutro();
            this.match.Waiting.Ready(match.Entities.Player1.Player.EntityID);
            // Queues a return-to-deck prediction when cards were picked and an end-of-mulligan
            // prediction otherwise.
            this.queueResponseAnimation(this.model.Indicators.Selected);
            this.session.Write(new messages.outgoing.HydraMulliganSelection(this.match.GameID, this.model.Indicators.Selected, this.counter));
            // The animation and the final message read Selected before end() resets the model, so
            // they must come before this call.
            this.end();
            this.RunState = RunStates.Completed;

            // Greeting emotes play only outside AI matches.
            if (!Finder.FindOrThrow<MatchModel>().IsAIMatch)
            {
                Finder.FindOrThrow<AutoEmoteController>().PlayGreetings();
            }
        }
        private void queueResponseAnimation(IVersionedSet<EntityID> redraw)
        {
            var queue = Finder.FindOrThrow<CommandQueue>();
            if (redraw.Count > 0)
            {
                queue.Enqueue(new PredictMulliganReturn(redraw, this.match.Entities.Player1.Deck.EntityID));
            }
            else
            {
                queue.Enqueue(new PredictEndMulligan());
            }
        }
    }
}
