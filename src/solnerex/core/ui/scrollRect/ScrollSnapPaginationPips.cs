using UnityEngine;
using UnityEngine.UI;

using solnerex.core.util.instantiation;

namespace solnerex.core.ui.scrollRect
{
    // Creates dots/pips that indicate the current page of a ScrollRect that is paged by a ScrollSnap.
    //
    // The pips code assumes you have already configured your ScrollRect fully, with a ScrollSnap assigned.
    // It also requires an Active Pip instantiator and an Inactive Pip instantiator, whose prefabs are
    // instantiated and destroyed as required to indicate which screen you are currently on.
    [RequireComponent(typeof(RectTransform))]
    public class ScrollSnapPaginationPips : MonoBehaviour
    {
        #region Members

        [SerializeField]
        ScrollSnap scrollSnap;

        [SerializeField]
        ChildPrefabInstantiator activePipInstantiator;

        [SerializeField]
        ChildPrefabInstantiator inactivePipInstantiator;

        #endregion

        #region Properties

        public RectTransform RectTransform { get { return transform as RectTransform; } }

        #endregion

        #region Unity Methods

        /// <summary>
        /// Subscribing in Awake lets page changes raised before Start still rebuild the pips;
        /// scrollSnap must already be assigned here.
        /// </summary>
        void Awake()
        {
            scrollSnap.onPageChange += OnPageChanged;
        }

        void Start()
        {
            // Builds the first row so pips appear even if no page change is ever raised.
            updatePips();
        }

        void OnDestroy()
        {
            // The ScrollSnap may already be destroyed during teardown, so unsubscribe only while
            // it still exists.
            if (scrollSnap != null)
                scrollSnap.onPageChange -= OnPageChanged;
        }

        #endregion

        #region Callbacks
        private void OnPageChanged(int newPage)
        {
            updatePips();
        }
        #endregion

        #region Methods

        private void updatePips()
        {
            // destroy all children... we may want to cache the last page index and only handle the difference, but
            // assume thats a premature optimization, especially since this code is only going to run at page change events
            GameObjectUtil.DestroyAllChildren(transform);

            // now create new child pips for whatever the current page count is...
            for (int n=0;n<scrollSnap.NumPages();++n)
            {
                var isActivePage = n == scrollSnap.CurrentPage();
                var pipFactory = isActivePage ? activePipInstantiator : inactivePipInstantiator;

                pipFactory.Instantiate();
            }

        }

        #endregion
    }

}
