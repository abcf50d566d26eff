/*
 * Drives one reward container in the 3D reward scene through its states. It starts at INIT. It
 * moves to Dropping when the drop starts and to Dropped when the container animator signals drop
 * complete. StingersComplete makes it Clickable. OpenContainer moves it to Opening, and the
 * animator's show-reward signal moves it to Opened. Start instantiates the container animator and
 * wires its callbacks here. PlayIntro may come before or after Start, and both call tryPlay, so
 * the drop begins at whichever comes last. A click while Clickable enqueues this controller on the
 * RewardController's open queue and spawns the queue VFX.
 */
using cardinal.data;
using cardinal.src.cardsScreen;
using cardinal.src.rewards.data;
using solnerex.core;
using solnerex.core.audio;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input.click;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class Reward3DController : MonoBehaviour
    {
        #region Variables

        [SerializeField] private string endQueueVFXTriggerName = "EndQueue";
        [SerializeField] private RewardContainerAnimator containerPrefab;
        [SerializeField] private Transform containerRoot;
        [SerializeField] private TriggeredInstantiator rewardContents3D;
        private TriggeredInstantiator rewardContents2D;
        [SerializeField] private TriggeredInstantiator dustEffect;
        [SerializeField] private TriggeredInstantiator flashEffect;
        /// <summary>
        /// This is the lower bound for VFXDelay when neither revealed object has a longer
        /// RevealedRewardDelay.
        /// </summary>
        [SerializeField] private float VFXDefaultDelay = 0.75f;

        private RewardContainerAnimator container;
        private RewardController rewardController;
        /// <summary>
        /// This flag makes a click enqueue the reward only once, however often it is clicked while
        /// Clickable.
        /// </summary>
        private bool rewardEnqueued;

        private Animator rewardQueueVFXInstance;

        #region GameObject Stuff

        private GameObject reward2DObject;
        private GameObject reward3DObject;

        #endregion

        private bool started;

        #region PlayRequested

        private bool playRequested;

        #region Early Press Stuff

        private RewardComponent reward;

        #endregion

        #endregion

        #endregion

        #region Events

        [SerializeField] private UnityEngine.Events.UnityEvent _dropComplete = new UnityEngine.Events.UnityEvent();
        [SerializeField] private UnityEngine.Events.UnityEvent _openStarted = new UnityEngine.Events.UnityEvent();

        public UnityEngine.Events.UnityEvent dropComplete { get { return _dropComplete; } }
        public UnityEngine.Events.UnityEvent openStarted { get { return _openStarted; } }

        #endregion Events

        #region Properties

        public RewardStates State { get; private set; }

        public bool PlayRequested
        {
            get { return playRequested; }
        }

        public DataComposition RewardComposition
        {
            get { return reward.Composition; }
        }

        /// <summary>
        /// Returns the largest of the two revealed objects' RevealedRewardDelay values and
        /// VFXDefaultDelay. A missing object or component counts as -1. Example: one object has
        /// 1.2, the other has none, and the default is 0.75. The result is Max(1.2, -1, 0.75) =
        /// 1.2.
        /// </summary>
        public float VFXDelay
        {
            get
            {
                float delay2D = -1f;
                if (reward3DObject != null)
                {
                    RevealedRewardDelay revealedRewardDelay = reward3DObject.GetComponentInChildren<RevealedRewardDelay>();
                    if (revealedRewardDelay != null)
                    {
                        delay2D = revealedRewardDelay.VfxDelay;
                    }
                }

                float delay3D = -1f;
                if (reward2DObject != null)
                {
                    RevealedRewardDelay revealedRewardDelay = reward2DObject.GetComponentInChildren<RevealedRewardDelay>();
                    if (revealedRewardDelay != null)
                    {
                        delay3D = revealedRewardDelay.VfxDelay;
                    }
                }

                return Mathf.Max(delay3D, delay2D, VFXDefaultDelay);
            }
        }

        #endregion

        #region Unity Methods

        private void Start()
        {
            started = true;

            // The container is a child of containerRoot and owned by this controller. Its
            // animation callbacks drive the state changes below.
            container = GameObjectUtil.Instantiate(containerPrefab, containerRoot);
            container.onDropComplete.AddListener(dropCompleted);
            container.onShowReward.AddListener(showReward);
            container.onDustEffect.AddListener(playDustEffect);
            container.onFlashEffect.AddListener(playFlashEffect);
            // The animator is evaluated once with zero delta before tryPlay may set the drop
            // trigger.
            container.ForceUpdate();

            tryPlay();

            transform.AddListener<ClickedEvent>(onClick);
            // rewardController is only needed by onClick, which reads its queue and VFX prefab.
            Finder.TryFind(out rewardController);
        }

        #region Destruction

        private void OnDestroy()
        {
            dropComplete.RemoveAllListeners();
            openStarted.RemoveAllListeners();

            transform.RemoveListener<ClickedEvent>(onClick);
        }

        #endregion

        #endregion

        #region PlayRequest

        /// <summary>
        /// This stores the reward and the 2D contents instantiator used later by showReward. It
        /// works whether or not Start has run yet.
        /// </summary>
        public void PlayIntro(RewardComponent reward, TriggeredInstantiator rewardContents2D)
        {
            playRequested = true;
            this.reward = reward;
            this.rewardContents2D = rewardContents2D;

            tryPlay();
        }

        private void tryPlay()
        {
            // All three conditions must hold. The INIT check also keeps a second call from
            // dropping the container twice.
            if (started && playRequested && State == RewardStates.INIT)
            {
                container.Drop();
                State = RewardStates.Dropping;
            }
        }

        #endregion

        #region Setup

        /// <summary>
        /// Called before the drop finishes, this starts a coroutine. The coroutine polls each frame
        /// until dropCompleted sets Dropped, then makes the reward Clickable.
        /// </summary>
        public void StingersComplete()
        {
            if (State == RewardStates.Dropped)
            {
                State = RewardStates.Clickable;
            }
            else
            {
                StartCoroutine(waitForDroppedState());
            }
        }

        private System.Collections.IEnumerator waitForDroppedState()
        {
            while (State != RewardStates.Dropped)
            {
                yield return null;
            }
            State = RewardStates.Clickable;
        }
        #endregion

        #region Opening

        private void onClick()
        {
            if (!rewardEnqueued && State == RewardStates.Clickable)
            {
                rewardEnqueued = true;
                rewardQueueVFXInstance = GameObjectUtil.Instantiate(rewardController.RewardQueueVFXPrefab, transform);
                rewardController.RewardsToOpenQueue.Enqueue(this);
            }
        }

        public void OpenContainer()
        {
            // rewardQueueVFXInstance is only created in onClick, so this method expects the reward
            // to have been clicked and enqueued first.
            rewardQueueVFXInstance.SetTrigger(endQueueVFXTriggerName);
            // openStarted fires only on the first call. container.Open runs on every call, which
            // sets the open trigger again.
            if (State != RewardStates.Opening)
            {
                State = RewardStates.Opening;
                openStarted.Invoke();
            }
            container.Open();
        }

        #endregion

        #region Animator Callbacks

        private void dropCompleted()
        {
            // The drop callback only counts while Dropping, so stray animator signals in other
            // states are ignored.
            if (State == RewardStates.Dropping)
            {
                State = RewardStates.Dropped;
                dropComplete.Invoke();
            }
        }

        private void showReward()
        {
            if (State == RewardStates.Opening)
            {
                // The 3D contents are optional. The 2D contents always come from the instantiator
                // passed to PlayIntro.
                if (rewardContents3D != null)
                {
                    reward3DObject = rewardContents3D.Instantiate();
                    // Both revealed objects receive the reward's composition through their
                    // SubscriptionProvider, so subscribers such as RevealedReward3D see the model.
                    reward3DObject.GetComponent<SubscriptionProvider>().Data = reward.Composition;
                }
                reward2DObject = rewardContents2D.Instantiate();
                reward2DObject.GetComponent<SubscriptionProvider>().Data = reward.Composition;
                State = RewardStates.Opened;
            }
        }

        private void playDustEffect()
        {
            dustEffect.Instantiate();
        }

        private void playFlashEffect()
        {
            // Card rewards never get the flash, and a missing flashEffect is skipped.
            if (flashEffect != null && reward.ContentType != InternalRewardType.Type.Card)
            {
                flashEffect.Instantiate();
            }
        }

        #endregion
    }
}
