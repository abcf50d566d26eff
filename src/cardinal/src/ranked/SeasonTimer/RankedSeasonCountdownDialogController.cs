/*
 * Runs the ranked season countdown dialog. It picks the constellation animator's display mode, may
 * show a one-time tutorial voice prompt, and handles the switch to a season progress view and the
 * closing animation. Awake blocks closing by modal click and Escape, and modelChanged re-enables
 * them only when no tutorial prompt is shown. Otherwise update closes the dialog once the prompt
 * reaches CLOSED. The first card click, or a click on the unknown-reward button, swaps in the card
 * info prefab that start begins loading, waiting in a coroutine if the load is still running.
 */
using System.Collections;
using cardinal.cards.data;
using cardinal.dialogs;
using cardinal.preferences;
using cardinal.src.dialogs;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.localization;
using cardinal.src.tutorials;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.events;
using solnerex.core.settings.serverSettings.definitions;
using solnerex.core.ui.ugui;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ranked.SeasonTimer
{
    [RequireComponent(typeof(FlatDialog), typeof(DialogCloseOnEscape), typeof(DialogCloseOnModalClick))]
    class RankedSeasonCountdownDialogController : Subscriber<RankData>
    {
        /// <summary>
        /// Animator trigger and integer parameter names, which must match the constellation
        /// animator's controller.
        /// </summary>
        private const string CloseConstellationModal = "CloseConstellationModal";
        private const string DisplayModeParam = "CurrentDisplayMode";
        /// <summary>
        /// Cast to int for DisplayModeParam, so member order fixes the values 0, 1 and 2 the
        /// controller sees.
        /// </summary>
        private enum DisplayMode
        {
            Constellation,
            ConstellationWithTimer,
            SeasonProgress
        }

        [SerializeField] private Transform cardInfoRoot;
        [SerializeField, ResourcesReference] private string cardInfo;
        [SerializeField] private Animator constellationAnimator;
        [SerializeField] private AnimatedPrompt tutorialPromptPrefab;
        [SerializeField] private RectTransform tutorialAnchor;
        [SerializeField] private GameObject instructionLabel;
        [SerializeField] private GameObject constellationInstantiator;
        [SerializeField] private Button unknownRewardButton;

        private AnimatedPrompt promptInstance;
        private GameObject cardInfoInstance;
        /// <summary>
        /// Latches after the first click so further clicks don't create a second card info
        /// instance.
        /// </summary>
        private bool showingCardInfo = false;
        private FlatDialog dialog;
        private ResourceRequest cardInfoRequest;
        private RankedSeasonTimerDialogData timerData;
        private DialogCloseOnModalClick closeOnModal;
        private DialogCloseOnEscape closeOnEscape;
        /// <summary>
        /// float.MaxValue means no auto-close is scheduled; update compares it with Time.time each
        /// frame.
        /// </summary>
        private float closeAtTime = float.MaxValue;

        /// <summary>
        /// Both dismissal paths are toggled together, so the user can't dismiss the dialog while a
        /// tutorial prompt is pending.
        /// </summary>
        private void setCanClose(bool allow)
        {
            closeOnModal.enabled = allow;
            closeOnEscape.enabled = allow;
        }

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out dialog);
            GameObjectUtil.GetComponentOrThrow(this, out closeOnModal);
            GameObjectUtil.GetComponentOrThrow(this, out closeOnEscape);
            setCanClose(false);
            // Close requests from the dialog go to animateClosed instead of closing at once.
            dialog.CloseRequest.AddListener(animateClosed);

            if (constellationAnimator != null)
            {
                constellationAnimator.SetInteger(DisplayModeParam, (int)DisplayMode.Constellation);
                // Clears a close trigger set earlier so the outro doesn't fire as soon as the
                // dialog opens.
                constellationAnimator.ResetTrigger(CloseConstellationModal);
            }
        }

        protected override void start()
        {
            base.start();
            transform.AddListener<CardClicked>(handleCardClick);
            unknownRewardButton.onClick.AddListener(handleCardClick);
            // Loading starts here so a click can often use the asset without waiting;
            // showSeasonProgress handles the case where it isn't done.
            cardInfoRequest = Resources.LoadAsync(cardInfo);
        }

        protected override void onDestroy()
        {
            transform.RemoveListener<CardClicked>(handleCardClick);
            unknownRewardButton.onClick.RemoveListener(handleCardClick);
            base.onDestroy();
        }

        private void handleCardClick()
        {
            if (!showingCardInfo)
            {
                showingCardInfo = true;
                showSeasonProgress();
            }
        }

        protected override void update()
        {
            base.update();

            // The prompt is destroyed once its own animation reports CLOSED, and the dialog closes
            // with it, since click and Escape closing stay disabled on that path.
            if (promptInstance != null && promptInstance.State == AnimatedPrompt.States.CLOSED)
            {
                Destroy(promptInstance.gameObject);
                promptInstance = null;
                dialog.Close();
            }
            else if (closeAtTime < Time.time)
            {
                dialog.Close();
                // Resetting the sentinel stops Close from being called again on every later frame.
                closeAtTime = float.MaxValue;
            }
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            // Timer data in the model switches the animator to the timer variant of the
            // constellation view, and it also supplies ShowTutorials to shouldShowTutorialPrompt.
            if (Model.TryGetOne(out timerData))
            {
                constellationAnimator.SetInteger(DisplayModeParam, (int)DisplayMode.ConstellationWithTimer);
            }


            string text;
            if (shouldShowTutorialPrompt(out text))
            {
                promptInstance = GameObjectUtil.Instantiate(tutorialPromptPrefab, tutorialAnchor);
                promptInstance.ConfigureAnchor(RectTransformAnchorPreset.FullStretch());

                promptInstance.Show(new AnimatedPrompt.Model
                {
                    AutoClose = false,
                    HasVO = true,
                    Text = text
                });
            }
            else
            {
                setCanClose(true);

                // The instruction label is only turned on here, when the model holds a previous
                // rank; nothing here turns it off.
                if (Model.Previous != null)
                {
                    instructionLabel.SetActive(true);
                }

                AutoCloseData autoClose;
                if (Data.TryGetOne(out autoClose))
                {
                    // A zero or negative duration leaves auto-close off. Example: Duration 5 at
                    // Time.time 12 closes the dialog on the first frame after time 17.
                    if (autoClose.Duration > 0f)
                    {
                        closeAtTime = Time.time + autoClose.Duration;
                    }
                }
            }
        }

        /// <summary>
        /// When a constellation instantiator exists, its child Animator gets an Outro trigger. Then
        /// one closing path is chosen, in this order: the constellation animator's close trigger,
        /// the card info animator's CloseCardInfo, or an immediate Event_SignalClosed when neither
        /// exists.
        /// </summary>
        private void animateClosed()
        {
            if (constellationInstantiator != null)
            {
                var animatorToDisappear = constellationInstantiator.GetComponentInChildren<Animator>();
                if (animatorToDisappear == null)
                    Debug.LogWarning("Found constellationInstantiator but could not find Animator");
                else
                    animatorToDisappear.SetTrigger("Outro");
            }

            if (constellationAnimator != null)
            {
                constellationAnimator.SetTrigger(CloseConstellationModal);
            }
            else if (cardInfoInstance != null)
            {
                var animator = cardInfoInstance.GetComponent<RankedSeasonTimerCardInfoAnimator>();
                if (animator == null)
                {
                    Debug.LogWarning("Found cardInfoInstance but could not find RankedSeasonTimerCardInfoAnimator");
                    // The close is completed directly here because no card info animation can be
                    // started.
                    dialog.Event_SignalClosed();
                }
                else
                {
                    animator.CloseCardInfo();
                }
            }
            else
            {
                Debug.LogError(GetType().Name + " No handler for skip!", this);
                dialog.Event_SignalClosed();
            }
        }

        private void showSeasonProgress()
        {
            // If the asynchronous load has finished, the transition runs now; otherwise a
            // coroutine polls once per frame.
            if (cardInfoRequest.isDone)
            {
                transitionToProgress();
            }
            else
            {
                StartCoroutine(waitThenTransition());
            }
        }

        IEnumerator waitThenTransition()
        {
            while (!cardInfoRequest.isDone)
            {
                yield return null;
            }
            transitionToProgress();
        }

        private void transitionToProgress()
        {
            // The loaded asset is cast to GameObject, so cardInfo must name a GameObject prefab.
            cardInfoInstance = GameObjectUtil.Instantiate((GameObject) cardInfoRequest.asset, cardInfoRoot);
            constellationAnimator.SetInteger(DisplayModeParam, (int) DisplayMode.SeasonProgress);

            var animatorToDisappear = constellationInstantiator.GetComponentInChildren<Animator>();
            if (animatorToDisappear != null)
            {
                animatorToDisappear.SetTrigger("Outro");
            }
        }

        /// <summary>
        /// Returns at most one prompt per call, testing in order: the general constellation
        /// message, the legend message, the Lord message and the first-star message. Each Prefs
        /// flag is read as a bool and cleared when its prompt is chosen, so a message plays again
        /// only if its flag is set again. Nothing is shown unless an AccountProvider exists and is
        /// initialized, or when timer data turns tutorials off. Example: a non-legend rank in the
        /// Lord constellation with 2 stars, constellation message already seen and the Lord flag
        /// still set, returns "tutorial.ranked.VO2".
        /// </summary>
        private bool shouldShowTutorialPrompt(out string promptText)
        {
            promptText = string.Empty;
            var showPrompt = false;
            AccountProvider account;

            if (Finder.TryFind(out account) && account.Initialized &&
                (timerData == null || timerData.ShowTutorials))
            {
                if (Prefs.ShowConstellationMessage)
                {
                    showPrompt = true;
                    Prefs.ShowConstellationMessage.Set(false);
                    promptText = "tutorial.ranked.VO1";
                }
                else if (Model.Current.IsLegend)
                {
                    if (Prefs.ShowRankedLegendMessage)
                    {
                        // is legend
                        showPrompt = true;
                        Prefs.ShowRankedLegendMessage.Set(false);
                        promptText = "tutorial.ranked.VO3";
                    }
                }
                else
                {
                    var constellationRank = ((ConstellationRank) Model.Current);

                    // Star rank reached Lord of Hydra
                    if (RankUtil.RankToConstellationName(Model.Current) == RankUtil.ConstellationNames.Lord && constellationRank.Stars >= 2 && Prefs.ShowRankedReachedLordMessage)
                    {
                        showPrompt = true;
                        Prefs.ShowRankedReachedLordMessage.Set(false);
                        promptText = "tutorial.ranked.VO2";
                    }
                    else if (constellationRank.Stars <= 0 && Prefs.ShowRankedReachedSerpentMessage)
                    {
                        // star rank, 1st star shown
                        showPrompt = true;
                        Prefs.ShowRankedReachedSerpentMessage.Set(false);
                        promptText = "tutorial.ranked.VO4_01";
                    }
                }
            }
            return showPrompt;
        }
    }
}
