/*
 * Reacts to each new quest list model by walking its quest offers one at a time. Each offer is
 * started, then the coroutine waits for a selection, sends the choice as a transaction when the
 * player actually had a choice, and waits for the presentation to finish. It then waits for a
 * click or for the model's display duration to pass, and closes the enclosing dialog unless
 * closing has been turned off. Clicks come from the input manager's press-ended events and are
 * recorded by frame, so the final wait only counts a click made in the current frame.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.dailyGoals.data;
using cardinal.src.dialogs;
using cardinal.src.errorHandling;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.errorInfo;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
    /// <summary>
    /// Multiple quests handler. If there is only one quest completed then shows it to player after that auto-select. But if we have multiple then offer a choice.
    /// This operates over a single quest complete.
    /// </summary>
    public class QuestOffersProcessor : Subscriber<QuestListDisplayData>
    {
        /// <summary>
        /// modelChanged clears this whenever a listed quest shows progress, and nothing sets it
        /// back, so later model updates also leave the dialog open.
        /// </summary>
        [SerializeField]
        bool closeOnFinish = true;

        InputManager input;
        IClickConfig clickConfig;
        /// <summary>
        /// Holds the frame number of the last press that qualified as a click; -1 means no click
        /// yet.
        /// </summary>
        int lastClickFrame = -1;

        protected override void start()
        { 
            base.start();
            input = Finder.FindOrThrow<InputManager>();
            clickConfig = input.GetComponent<IClickConfig>();
            input.AddListener<PressEndedEvent>(handlePressEnded);
        }

        protected override void modelChanged()
        {
            var list = new Queue<QuestOfferData>();

            foreach (var composition in model.List)
            {
                QuestOfferData data;
                if (composition.TryGetOne(out data))
                {
                    list.Enqueue(data);
                }
                GuildQuestData questData;
                if (composition.TryGetOne(out questData))
                {
                    // Progress counts as changed only when the previous value is known (not
                    // negative) and differs from the current one. For example, previous 2 and
                    // current 3 keeps the dialog open, while previous -1 does not.
                    if ((questData.Quest != null) && (questData.Quest.CurrentProgress != questData.Quest.PreviousProgress) && (questData.Quest.PreviousProgress >= 0) )
                    {
                        closeOnFinish = false;
                    }
                }
            }

            var dialog = GameObjectUtil.GetMonoInterfaceOnAncestor<IDialog>(transform);
            if (closeOnFinish)
            {
                processOffers(list).Then(() =>
                {
                    dialog.Close();
                }).Execute();
            }
            else
            {
                processOffers(list).Execute();
            }
        }

        void handlePressEnded(PressEndedEvent evt)
        {
            if (ClickUtil.IsClick(evt.Press, clickConfig))
            {
                lastClickFrame = Time.frameCount;
            }
        }

        bool clickThisFrame
        {
            // True only during the frame in which handlePressEnded recorded a click.
            get { return lastClickFrame == Time.frameCount; }
        }

        IEnumerator processOffers(Queue<QuestOfferData> offersToProcess)
        {
            var errorHandler = new PlayerAccountErrorHandler(ErrorQueue.Find());
            while (offersToProcess.Count > 0)
            {
                var offer = offersToProcess.Dequeue();
                // BeginOffer only advances an offer that is still IDLE, and the loop below waits
                // for whoever calls SelectChoice.
                offer.BeginOffer();
                while (offer.CurrentOfferState != QuestOfferData.OfferState.SelectionMade)
                {
                    yield return null;
                }

                // Single-choice offers are chosen automatically and are not sent. Nothing is sent
                // before the account provider is initialized either.
                if (!offer.IsAutomaticChoice && Finder.FindOrThrow<AccountProvider>().Initialized)
                {
                    // Yielding the executed transaction makes the coroutine wait for it before
                    // moving on, and its errors are routed to the account error handler.
                    yield return
                        new SendQuestChoiceTransaction(offer.Selected.GetOne<AchievementComponent>().AchievementID)
                            .OrHandleError(errorHandler)
                            .Execute();
                }

                while (offer.CurrentOfferState != QuestOfferData.OfferState.PresentationComplete)
                {
                    yield return null;
                }
            }

            var waitingForInput = true;
            var elapsedTime = 0f;
            var input = InputManager.Find();
            while (waitingForInput)
            {
                // A display duration of zero or less turns the timeout off, so only a click can
                // end the wait. With a duration of 3, the wait ends on the first frame where at
                // least 3 seconds have accumulated.
                if ((input.AnyPressEnded && clickThisFrame) ||
                    ((model.DisplayDuration > 0f) && (elapsedTime >= model.DisplayDuration)))
                {
                    waitingForInput = false;
                }
                // The time is added after the check, so each check sees only the time from earlier
                // frames.
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }
    }
}
