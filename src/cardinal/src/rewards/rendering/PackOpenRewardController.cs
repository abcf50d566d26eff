/*
 * Controls the pack reward on the rewards page. Every frame, once the session is initialized,
 * Update checks four things: every reward on the page is open, the ShowPackTutorial preference is
 * on, and the doinker is neither showing nor already shown. If all hold, it starts a coroutine.
 * That coroutine waits for any card upgrade dialog to finish and moves the PackOpenRewardDoinker's
 * instantiator over this object as seen by the UI camera. It then activates and fires the
 * instantiator and posts a tutorial message. Clicking this object after every reward is open
 * changes the scene to OpenPack.
 */
using System.Collections;
using cardinal.preferences;
using cardinal.scenes;
using cardinal.src.cardsScreen;
using cardinal.src.rewards.data;
using cardinal.src.tutorials;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.events;
using solnerex.core.input.click;
using solnerex.core.session;
using UnityEngine;
using cardinal.tutorial;

namespace cardinal.src.rewards.rendering
{
    public class PackOpenRewardController : MonoBehaviour
    {
        #region Variables

        //Settings
        [SerializeField] private TriggeredInstantiator flashEffect;

        //Dependencies
        private RewardController rewardController;

        //Data
        private SessionProvider session;

        //Optimizing
        private bool doinked;
        /// <summary>
        /// showingDoinker stops Update from starting the coroutine again on every frame while it
        /// waits on the upgrade dialog. doinked makes the doinker a one-time effect.
        /// </summary>
        private bool showingDoinker;
        private TriggeredInstantiator doinkerInstantiator;

        #endregion

        #region Properties

        public RewardStates State { get; private set; }

        #endregion

        #region Unity Methods

        private void Start()
        {
            transform.AddListener<ClickedEvent>(onClick);
            // FindOrThrow makes Start fail in a scene that has no PackOpenRewardDoinker.
            doinkerInstantiator = Finder.FindOrThrow<PackOpenRewardDoinker>().gameObject.GetComponent<TriggeredInstantiator>();
            session = SessionProvider.Find();
        }

        private void OnDestroy()
        {
            transform.RemoveListener<ClickedEvent>(onClick);
        }

        private bool shouldShowDoinker
        {
            get
            {
                bool shouldShow = false;
                // Before the session is initialized, the doinker never shows, whatever the other
                // flags say.
                if (session.Initialized)
                {
                    shouldShow = (!showingDoinker && !doinked && AllRewardsOpened() && (bool)Prefs.ShowPackTutorial);
                }

                return shouldShow;
            }
        }

        private void Update()
        {
            if (shouldShowDoinker)
            {
                StartCoroutine(showPackDoinker());
            }
        }

        #endregion


        private void onClick()
        {
            // Clicks do nothing until every reward on the page is open.
            if (AllRewardsOpened())
            {
                PreviousSceneState previousState = null;

                if ((bool) Prefs.ShowPackTutorial)
                {
                    // While the tutorial preference is on, the change carries a Campaign
                    // previous-scene state. Otherwise it passes null.
                    previousState = new PreviousSceneState(SceneName.Campaign, true);
                }

                // doinked is set inside the coroutine before the doinker is placed and activated.
                // So it can be true while the doinker has not appeared yet.
                if (doinked)
                {
                    doinkerInstantiator.gameObject.SetActive(false);
                }

                CommandUtil.Execute(new ChangeScene(SceneName.OpenPack, previousState, false, true));
            }
        }

        private bool AllRewardsOpened()
        {
            // The RewardController is looked up on first use and cached. Later calls only read
            // PageCompletelyOpened.
            if (rewardController == null)
            {
                rewardController = Finder.FindOrThrow<RewardController>();
            }
            return rewardController.PageCompletelyOpened;
        }


        private void playFlashEffect()
        {
            flashEffect.Instantiate();
        }

        private IEnumerator showPackDoinker()
        {
            showingDoinker = true;

            var upgradeDialog = Finder.TryFind<CardUpgradeDialogController>();

            if (upgradeDialog != null)
            {
                // The doinker is held back frame by frame until an existing upgrade dialog reports
                // Finished.
                while (!upgradeDialog.Finished)
                {
                    yield return null;
                }
            }

            doinked = true;

            // Position doinker in UI camera scene
            var v = Camera.main.WorldToScreenPoint(transform.position);
            v.z = 1;
            Camera uiCam = Finder.FindOrThrow<PackOpenRewardDoinker>().rewardUICamera;
            doinkerInstantiator.gameObject.transform.position = uiCam.ScreenToWorldPoint(v);

            // Every child is reactivated before the instantiator fires, because onClick may have
            // deactivated the whole object.
            for (int i = 0; i < doinkerInstantiator.gameObject.transform.childCount; i++)
            {
                doinkerInstantiator.gameObject.transform.GetChild(i).gameObject.SetActive(true);
            }

            doinkerInstantiator.gameObject.SetActive(true);
            doinkerInstantiator.Instantiate();

            Finder.FindOrThrow<TutorialProvider>().Message = new TutorialMessageModel
            {
                Text = "tutorial.packOpen.VO1",
                CloseMethod = TutorialMessageModel.TutorialCloseMethod.Auto,
                HasVO = true
            };

            // Only showingDoinker is reset. doinked stays true, so Update never starts the
            // coroutine again.
            showingDoinker = false;
        }
    }
}
