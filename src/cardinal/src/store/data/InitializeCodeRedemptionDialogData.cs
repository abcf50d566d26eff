/*
 * Sets up one code redemption dialog instance. Start gives its subscription provider a fresh
 * composition holding new redemption data. Initialize fires the opening animation trigger and
 * enables input on the canvas group and collider. The close event invokes onClosed at most once.
 */
namespace cardinal.src.store.data
{
    using solnerex.core.data.composition;
    using UnityEngine.Events;
    using UnityEngine;

    [RequireComponent(typeof(Animator))]
    public class InitializeCodeRedemptionDialogData : MonoBehaviour
    {
        [SerializeField]
        private BoxCollider dialogCollider;

        [SerializeField]
        private UnityEvent _onClosed = new UnityEvent();

        public UnityEvent onClosed { get { return _onClosed; } }

        private bool closed;

        private void Start()
        {
            // Each dialog gets its own data, so a newly opened dialog starts in the default Ready
            // state.
            GetComponent<SubscriptionProvider>().Data = new DataComposition(new CodeRedemptionData());
        }

        private void OnDestroy()
        {
            onClosed.RemoveAllListeners();
        }

        public void Initialize(string openIdleTrigger)
        {
            GetComponent<Animator>().SetTrigger(openIdleTrigger);

            var canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            dialogCollider.enabled = true;
        }

        public void Event_SignalClosed()
        {
            // The closed guard makes repeated close signals invoke listeners only once.
            if (!closed)
            {
                closed = true;
                _onClosed.Invoke();
            }
        }
    }
}
