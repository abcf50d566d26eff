/*
 * Drives a two-step targeting offer. In step one the player picks a source entity from the keys of
 * the message's target map. In step two the player works through that source's ordered phrases,
 * each an entity list or a custom choice. Each confirmed phrase appends a response. When the
 * phrases run out, or the player passes, sendAndEnd writes one outgoing selection with the
 * step-one pick, the responses and the message counter, records FinalSelection and completes the
 * offer. The shared model holds the pick, the selectable and selected indicators and the button
 * state read by the UI.
 */
namespace cardinal.match.selection
{

    using System.Collections.Generic;
    using System.Linq;
    using cardinal.match.messages;
    using cardinal.match.prediction;
    using cardinal.src.match.selection;
    using solnerex.core;
    using solnerex.core.data.providers;
    using solnerex.core.localization;
    using solnerex.core.match;
    using solnerex.core.match.selection.messages;
    using solnerex.core.session;


    /// <summary>
    /// Supplies common functionality for offers that select targets of a card, power or some other similar action.
    /// Similar offers may use an instance of this class, but otherwise can't be shared due to variations in behaviour.
    /// Can be used as-is for generic cases.
    /// </summary>
    public class SelectionWithTargets : OfferLogic
    {
        /// <summary>
        /// Its TargetMap maps each step-one candidate to the ordered phrases to resolve once that
        /// candidate is chosen.
        /// </summary>
        public readonly SelectionWithTargetsRequired Message;
        private readonly LocalizedString prompt;
        private readonly HydraOfferModel model;
        private readonly SessionProvider session;
        /// <summary>
        /// Copied from the message and echoed back in every outgoing selection.
        /// </summary>
        private readonly int counter;
        /// <summary>
        /// Responses gathered in phrase order during step two; cleared whenever step one starts
        /// again.
        /// </summary>
        private readonly List<TargetResponse> responses = new List<TargetResponse>();
		public readonly bool IsReactionOffer;
        public readonly bool AllowsReselect;

        public class TargetTypes
        {
            public const string Reaction = "Reaction";
        }

        /// <summary>
        /// Index into the chosen source's phrase array; step2 sets it to -1 so the first advance
        /// lands on 0.
        /// </summary>
        int phraseIndex;
        Steps step;

        public Steps Step
        {
            get
            {
                return step;
            }
        }
        public EntityID Step1Selection { get { return this.model.Step1Selection; } }
        public TargetInformation CurrentTargetPhrase
        {
            get
            {
                // Null outside step two or when the offer is not running.
                if (Running && Step == Steps.Two)
                {
                    return Message.TargetMap[model.Step1Selection][phraseIndex];
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// Set from the current custom-choice phrase and left as is after that phrase is confirmed.
        /// </summary>
        public LocalizableText[] CustomChoices { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="cardinal.match.selection.SelectionWithTargets"/> class.
        /// </summary>
        /// <param name="message">Messsage.</param>
        /// <param name="model"></param>
        public SelectionWithTargets(SelectionWithTargetsRequired message, HydraOfferModel model) : base(model.Buttons)
        {
            // The prompt comes from the match consumer's selection model, so setting it here
            // changes that shared prompt.
            TrueTimelineMatchData matchData = Finder.FindOrThrow<HydraMatchMessageConsumer>().SelectionModel;
            Message = message;
            this.model = model;
            this.prompt = matchData.Prompt;
            this.session = DataProvider.Get<SessionProvider>();
            this.counter = Message.Counter;
            FinalSelection = null;
            // Reaction offers are recognised only by the TargetType string.
            IsReactionOffer = message.TargetType == TargetTypes.Reaction;
            // Decided from the message prompt; lets a full phrase selection be replaced by a new
            // pick.
            AllowsReselect = allowsReselect(matchData, message);
        }
        static bool allowsReselect(TrueTimelineMatchData match, SelectionWithTargetsRequired message)
        {
            return Prompts.AllowReselect((LocalizedString)message.Prompt);
        }

        /// <summary>
        /// Select one of the presented custom choices.
        /// </summary>
        /// <param name="selectedIndex">Index of the chosen <see cref="CustomChoices"/>.</param>
        public void SelectCustomChoice(int? selectedIndex)
        {
            if (this.RunState != RunStates.Running)
            {
                throw new NotRunning();
            }

            // confirmPhrase reads this with .Value, so a choice must be stored before a
            // custom-choice phrase is confirmed.
            this.model.CustomChoiceSelection = selectedIndex;
        }
        /// <summary>
        /// Backs out of a choice in step 2.
        /// </summary>
        protected override void cancel()
        {
            // only supported in step 2
            if (step == Steps.Two)
            {
                // Restores the offer's own prompt, which step two replaced with phrase prompts. It
                // then re-enters step one with fromCancel true, so an IgnoreFirst offer passes
                // instead of auto-selecting its single source again.
                this.prompt.Set(this.Message.Prompt);
                this.step1(true);
            }
        }

        /// <summary>
        /// Confirms the current step 2 selection.
        /// </summary>
        protected override void confirm()
        {
            // only supported in step 2
            if (step == Steps.Two)
            {
                this.confirmPhrase();
            }
            else
            {
                // Step one has no confirm, because a source is chosen by selecting it.
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Called when closed.
        /// </summary>
        protected override void end()
        {
            this.prompt.Set((LocalizableText)null);
            this.reset();
        }

        /// <summary>
        /// Starts the offer.
        /// </summary>
        protected override void execute()
        {
            Finder.FindOrThrow<PrescienceAuthority>().Clear();
            this.prompt.Set(this.Message.Prompt);
            this.step1(false);
        }

        /// <summary>
        /// Pass the selection.
        /// </summary>
        protected override void pass()
        {
            // Both steps reset the model before sending. sendAndEnd then reads Step1Selection from
            // the reset model to choose between Response.Pass and a full response.
            if (step == Steps.One)
            {
                this.reset();
                this.sendAndEnd();
            }
            else if (step == Steps.Two)
            {
                this.reset();
                this.sendAndEnd();
            }
        }

        /// <summary>
        /// Resets model data to pre-execution state.
        /// </summary>
        protected override void reset()
        {
            this.model.Reset();
        }

        /// <summary>
        /// Notifies of a selection.
        /// </summary>
        protected override void select(EntityID entity)
        {
            // Only entities that the current step marked selectable are accepted; any other entity
            // throws.
            if (!this.model.Indicators.Selectable.Contains(entity))
            {
                throw new System.InvalidOperationException();
            }

            if (step == Steps.One)
            {
                this.selectStep1(entity);
            }
            else if (step == Steps.Two)
            {
                this.selectStep2(entity);
            }
        }
        public class Response
        {
            public readonly EntityID Step1Selection;
            public readonly System.Collections.ObjectModel.ReadOnlyCollection<TargetResponse> Responses;
            public Response(EntityID step1Selection, IEnumerable<TargetResponse> responses)
            {
                Step1Selection = step1Selection;
                // Copies into a new list, so clearing the offer's responses later leaves this
                // result intact; null becomes an empty list.
                Responses = new List<TargetResponse>(responses ?? new TargetResponse[] { }).AsReadOnly();
            }
            /// <summary>
            /// Shared pass result with no step-one entity and no responses.
            /// </summary>
            public static Response Pass = new Response(null, null);
        }
        public Response FinalSelection { get; private set; }

        /// <summary>
        /// Returns null when the key is missing or its value is not a boolean, so callers can
        /// supply a default with ??.
        /// </summary>
        static bool? getBoolParam(IDictionary<string, object> selectionParams, string key)
        {
            bool? result = null;
            object value;
            if (selectionParams.TryGetValue(key, out value))
            {
                result = value as bool?;
            }

            return result;
        }

        /// <summary>
        /// Performs step one.
        /// </summary>
        private void step1(bool fromCancel)
        {
            this.step = Steps.One;
            this.responses.Clear();

            this.model.Step1Selection = null;
            this.model.Indicators.Reset();
            // Step one offers exactly the keys of the target map.
            this.model.Indicators.Selectable.UnionWith(this.Message.TargetMap.Keys);
            this.updateTargetStrengths(this.Message);

            this.model.Buttons.AllowCancel = false;
            this.model.Buttons.CancelLabel = SelectionLabels.NONE;
            this.model.Buttons.AllowConfirm = false;
            this.model.Buttons.ConfirmLabel = SelectionLabels.NONE;

            // Forced offers cannot be passed in step one.
            this.model.Buttons.AllowPass = !Message.Forced;
            this.model.Buttons.PassLabel = SelectionLabels.EndTurn;
            // Taken from the server's GreenEndTurnButton parameter; a missing or non-boolean value
            // counts as false.
            this.model.Buttons.ServerSuggestedPass = getBoolParam(Message.SelectionParams, "GreenEndTurnButton") ?? false;


            if (this.model.Indicators.Selectable.Count == 0)
            {
                prompt.Set((LocalizableText)null);
            }

            // IgnoreFirst offers skip the step-one choice: there must be exactly one source, and
            // it is selected automatically to go straight to step two. After a cancel the offer is
            // passed instead. If that pass ends the offer, the Running check skips the
            // auto-select.
            if (this.Message.IgnoreFirst)
            {
                if (fromCancel)
                {
                    this.Pass();
                }

                if (this.Running)
                {
                    if (this.model.Indicators.Selectable.Count != 1)
                    {
                        throw new System.Exception("Too many selections for IgnoreFirst!");
                    }

                    this.select(this.Message.TargetMap.Keys.First());
                }
            }
        }

        /// <summary>
        /// Selects a target in step 1.
        /// </summary>
        private void selectStep1(EntityID entity)
        {
            this.model.Step1Selection = entity;

            this.step2();
        }

        /// <summary>
        /// Performs step 2.
        /// </summary>
        private void step2()
        {
            this.step = Steps.Two;

            this.phraseIndex = -1;
            this.nextTargetingPhrase();
        }

        /// <summary>
        /// Advances to the next targeting phrase (or ends the offer if we're out of them).
        /// </summary>
        private void nextTargetingPhrase()
        {
            this.model.Indicators.Reset();
            ++this.phraseIndex;
            var phrases = this.Message.TargetMap[this.model.Step1Selection];
            // Phrases whose Selected flag is false are skipped by recursing to the next index, and
            // moving past the end sends the offer. Example: with three phrases where only the
            // second is Selected, the first advance goes from -1 to 0, skips to 1 and shows that
            // phrase. Confirming then goes to 2, skips to 3 and sends.
            if (this.phraseIndex < phrases.Length)
            {
                // For IgnoreFirst offers, cancelling leads to a pass, so cancel is allowed only
                // when the offer is not forced; in other offers cancel returns to step one.
                if (this.Message.IgnoreFirst)
                {
                    this.model.Buttons.AllowCancel = !this.Message.Forced;
                }
                else
                {
                    this.model.Buttons.AllowCancel = true;
                }

                this.model.Buttons.CancelLabel = SelectionLabels.Step2Cancel;

                if (!phrases[this.phraseIndex].Selected)
                {
                    this.nextTargetingPhrase();
                }
                else
                {
                    this.model.Indicators.Selected.Clear();
                    this.updatePhrase();
                }
            }
            else
            {
                this.sendAndEnd();
            }
        }

        /// <summary>
        /// Updates the UI for the current phrase.
        /// </summary>
        private void updatePhrase()
        {
            var phrase = this.Message.TargetMap[this.model.Step1Selection][this.phraseIndex];

            // Dispatches on the phrase's runtime type; any other type throws.
            if (phrase is EntityListTargetInformation)
            {
                this.updatePhrase((EntityListTargetInformation) phrase);
            }
            else if (phrase is CustomChoiceTargetInformation)
            {
                this.updatePhrase((CustomChoiceTargetInformation) phrase);
            }
            else
            {
                throw new System.InvalidOperationException("Unexpected phrase type: " + phrase.GetType());
            }
        }

        private void autoConfirmPhrase()
        {
            // Confirms automatically unless the prompt requires confirmation; called only after a
            // phrase reaches its full selection.
            if (!Prompts.RequiresConfirmation(this.prompt))
            {
                this.confirm();
            }
        }

        private void updatePhrase(EntityListTargetInformation phrase)
        {
            var current = this.model.Indicators.Selected.Count;

            this.model.Buttons.ServerSuggestedPass = false;
            // In step two, pass is offered only for unforced IgnoreFirst offers, and only before
            // anything is picked.
            this.model.Buttons.AllowPass = (this.Message.IgnoreFirst && !this.Message.Forced) && current == 0;
            this.prompt.Set(phrase.TargetPrompt);
            this.model.Buttons.PassLabel = SelectionLabels.Step2Pass;
            this.model.Buttons.ConfirmLabel = SelectionLabels.Step2Confirm;

            var done = false;

            // A phrase is full when every valid target or the required number is picked. Example:
            // NumberToSelect 2 with five valid targets is full at two picks, and with one valid
            // target it is full at one. When full, confirm is enabled and selectable narrows to
            // the picked entities unless reselect is allowed.
            if (current == phrase.ValidTargets.Length || current == phrase.NumberToSelect)
            {
                if (this.AllowsReselect)
                {
                    this.model.Indicators.Selectable.Set(phrase.ValidTargets);
                }
                else
                {
                    this.model.Indicators.Selectable.Set(this.model.Indicators.Selected);
                }

                this.model.Buttons.AllowConfirm = true;

                done = true;
            }
            else if (phrase.MinimumToSelect >= 0 && current >= phrase.MinimumToSelect)
            {
                this.model.Indicators.Selectable.Set(phrase.ValidTargets);
                this.model.Buttons.AllowConfirm = true;
            }
            else
            {
                this.model.Indicators.Selectable.Set(phrase.ValidTargets);
                this.model.Buttons.AllowConfirm = false;
            }

            this.updateTargetStrengths(phrase);

            if (done)
            {
                this.autoConfirmPhrase();
            }
        }

        private void updatePhrase(CustomChoiceTargetInformation phrase)
        {
            this.model.Buttons.AllowConfirm = true;
            // Custom-choice phrases are always confirmable; the chosen index comes from
            // SelectCustomChoice.
            this.CustomChoices = phrase.Choices;
        }

        /// <summary>
        /// Scratch map shared by both updateTargetStrengths overloads and cleared after each use.
        /// </summary>
        private Dictionary<EntityID, TargetStrength> tempTargetMap = new Dictionary<EntityID, TargetStrength>();

        /// <summary>
        /// Gives each hinted entity the strength it is listed under. If an entity appears under
        /// several strengths, the last pair iterated wins, and unlisted entities get DEFAULT.
        /// </summary>
        private void updateTargetStrengths(EntityListTargetInformation phrase)
        {
            foreach (var pair in phrase.HintTargetMap)
            {
                TargetStrength strength = pair.Key;
                if (pair.Value == null)
                {
                    continue;
                }
                foreach (EntityID id in pair.Value)
                {
                    tempTargetMap[id] = strength;
                }
            }
            model.Indicators.SetTargetStrengths(tempTargetMap, TargetStrength.DEFAULT);
            tempTargetMap.Clear();
        }


        /// <summary>
        /// For step one, a source gets EFFECT strength if any of its entity-list phrases hints
        /// EFFECT targets; every other source gets INVALID. The break stops at the first such
        /// phrase, which also keeps Add from meeting the same key twice.
        /// </summary>
        private void updateTargetStrengths(SelectionWithTargetsRequired message)
        {
            foreach (var pair in message.TargetMap)
            {
                foreach (TargetInformation phrase in pair.Value)
                {
                    EntityListTargetInformation eList = phrase as EntityListTargetInformation;
                    List<EntityID> valids;
                    if (eList != null && eList.HintTargetMap.TryGetValue(TargetStrength.EFFECT, out valids) && valids != null && valids.Count > 0)
                    {
                        tempTargetMap.Add(pair.Key, TargetStrength.EFFECT);
                        break;
                    }
                }
            }
            model.Indicators.SetTargetStrengths(tempTargetMap, TargetStrength.INVALID);
            tempTargetMap.Clear();
        }

        /// <summary>
        /// Confirms the current targeting phrase.
        /// </summary>
        private void confirmPhrase()
        {
            var phrase = this.Message.TargetMap[this.model.Step1Selection][this.phraseIndex];

            if (phrase is EntityListTargetInformation)
            {
                this.confirmPhrase((EntityListTargetInformation) phrase);
            }
            else if (phrase is CustomChoiceTargetInformation)
            {
                this.confirmPhrase((CustomChoiceTargetInformation) phrase);
            }
            else
            {
                throw new System.InvalidOperationException("Unexpected phrase type: " + phrase.GetType());
            }
        }

        private void confirmPhrase(EntityListTargetInformation phrase)
        {
            // Records the current Selected set as this phrase's response, then advances to the
            // next phrase.
            this.responses.Add(new EntityListTargetResponse(this.model.Indicators.Selected));
            this.nextTargetingPhrase();
        }

        private void confirmPhrase(CustomChoiceTargetInformation phrase)
        {
            this.responses.Add(new IntTargetResponse(this.model.CustomChoiceSelection.Value));
            // Clears the stored choice so the next custom-choice phrase starts without one.
            this.model.CustomChoiceSelection = null;
            this.nextTargetingPhrase();
        }

        /// <summary>
        /// Selects a target in step 2.
        /// </summary>
        private void selectStep2(EntityID entity)
        {
            // Clicking a picked entity unpicks it. Otherwise, when reselect is allowed and the
            // phrase is already full, the old picks are cleared first so the new entity replaces
            // them. Example: with NumberToSelect 1 and one pick, a click on another entity swaps
            // the pick.
            if (!this.model.Indicators.Selected.Remove(entity))
            {
                if (AllowsReselect && model.Indicators.Selected.Count > 0)
                {
                    var phrase = this.CurrentTargetPhrase as EntityListTargetInformation;
                    if (phrase != null && this.model.Indicators.Selected.Count == phrase.NumberToSelect)
                    {
                        this.model.Indicators.Selected.Clear();
                    }
                    model.Indicators.Selected.Add(entity);
                }
                else
                    model.Indicators.Selected.Add(entity);
            }

            // Re-evaluates buttons and selectable targets, which may auto-confirm a phrase that is
            // now full.
            this.updatePhrase();
        }

        /// <summary>
        /// Sends the message and ends.
        /// </summary>
        private void sendAndEnd()
        {
            // The message is written first, then FinalSelection is recorded; a null step-one
            // selection is recorded as a pass.
            this.session.Write(Outgoing.SelectionWithTargets(this.Message.GameID, this.model.Step1Selection, this.responses, this.counter));
            if (this.model.Step1Selection == null)
            {
                FinalSelection = Response.Pass;
            }
            else
            {
                FinalSelection = new Response(this.model.Step1Selection, responses);
            }
            this.end();
            // Completion is set after end() has cleared the prompt and reset the model.
            this.RunState = RunStates.Completed;
        }

        #region Nested Types

        public enum Steps
        {
            One,
            Two,
        }

        #endregion
    }
}
