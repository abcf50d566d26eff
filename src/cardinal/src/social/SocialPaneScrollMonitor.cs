/*
 * Renders a scrolling social list in which only the rows inside the viewport have renderer
 * objects. Layout padding stands in for the other rows, so the scrollbar spans the whole list. On
 * each data change, dirtyUpdate gets the subclass's ordered list, destroys all renderers,
 * precomputes every row's position and starts UpdateRenderers. That coroutine also runs on every
 * scrollbar change and on tab selection. It turns the scroll value into a window of row indices,
 * resizes a pool of renderers, binds them to those rows and resets the padding.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.login.legaldocs;
using cardinal.src.social.data;
using cardinal.src.social.ui;
using cardinal.src.rewards.rendering.stingers;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
    public abstract class SocialPaneScrollMonitor<T, TLookup> : VersionedSubscriber<TLookup> where T : DataComponent where TLookup : ListLookup<T>
    {
        public enum LineItemType
        {
            Friend = 0,
            Request = 1,
            Blocked = 2
        };

        [SerializeField] protected SubscriptionProvider linePrototype;
        [SerializeField] private Scrollbar scrollbar;
        [SerializeField] private RectTransform viewport;
        [SerializeField] private bool minimizeMemoryUsage;
        [SerializeField] private RectTransform body;
        [SerializeField] private Image alert;
        [SerializeField] private GameObject anchor;
        [SerializeField] private VerticalLayoutGroup documentLayoutGroup;
        [SerializeField] private Toggle toggle;
        [SerializeField] private SocialButtonsAnchorController sbac;
        [SerializeField] protected Friend.FriendType ItemType;
        [SerializeField] private CanvasGroup spinner;
        [SerializeField] private CanvasGroup socialLists;

        /// <summary>
        /// Active renderers in window order: items[x] shows row first + x.
        /// </summary>
        private readonly List<SubscriptionProvider> items = new List<SubscriptionProvider>();
        /// <summary>
        /// Renderers hidden when the window shrinks wait here and are reused before any new ones
        /// are instantiated.
        /// </summary>
        private readonly Queue<SubscriptionProvider> disabledRenderers = new Queue<SubscriptionProvider>();
        /// <summary>
        /// One entry per row of orderedList, holding the row's local position and height, rebuilt
        /// on every data change.
        /// </summary>
        private readonly List<TextRectInfo> renderData = new List<TextRectInfo>();

        private IList<T> orderedList;
        private bool isInitialized;
        /// <summary>
        /// Viewport height as a fraction of the distance from the top of the list to the last row's
        /// center. It is the half-width of the visible window in the normalized scroll range.
        /// </summary>
        private float documentRenderablePortion;

        protected SocialPaneScrollMonitor()
        {
        }

        void Awake()
        {
            // Mobile and min-spec devices always minimize memory, whatever the serialized value,
            // so Clear also schedules a FreeMemoryCommand there.
            if (Application.isMobilePlatform || Finder.FindOrThrow<MemoryWatchdog>().isMemoryMinSpecDevice())
            {
                minimizeMemoryUsage = true;
            }
        }

        private void initPrototype()
        {
            // Resolved on the first dirtyUpdate from ItemType, unless a prototype was assigned in
            // the inspector.
            linePrototype = Finder.FindOrThrow<SocialListItemsMap>().GetItemRenderer(ItemType);
        }

        private void buildDataView()
        {
            // clear removes this listener, and dirtyUpdate always calls clear before building, so
            // each build registers it once.
            scrollbar.onValueChanged.AddListener(ScrollbarChanged);

            renderData.Clear();

            SubscriptionProvider prototype = linePrototype;
            RectTransform parentCache = body;
            // Needs orderedList to be non-empty. One row is instantiated from the first item only
            // to read its LayoutElement minHeight, then destroyed. Every row is given that same
            // height.
            SubscriptionProvider firstView = GameObjectUtil.InstantiateWithDataComposition(prototype, parentCache, orderedList[0].Composition);
            float minHeight = firstView.GetComponent<LayoutElement>().minHeight;

            float halfMinheight = minHeight / 2f;
            Vector3 position = firstView.transform.localPosition;

            float delta = halfMinheight * 2f + documentLayoutGroup.spacing;

            for (int i = 0; i < orderedList.Count; ++i)
            {
                // Row centers step down by minHeight plus spacing. Example: minHeight 80 and
                // spacing 10 give delta 90, with centers at -40, -130 and -220.
                position.y = -(halfMinheight + i * delta);
                renderData.Add(new TextRectInfo(position, minHeight));
            }
            Destroy(firstView.gameObject);

            // With 11 rows of the example, maxHeight is 40 + 90 * 10 = 940, and a 470-high
            // viewport gives a portion of 0.5.
            float maxHeight = halfMinheight + delta * (orderedList.Count - 1);
            documentRenderablePortion = viewport.rect.height / maxHeight;
            isInitialized = true;
            StartCoroutine(UpdateRenderers());
        }

        protected override void dirtyUpdate()
        {
            orderedList = getOrderedList();
            if (linePrototype == null)
            {
                initPrototype();
            }

            Clear();

            if (orderedList.Count == 0)
            {
                // With nothing to show, the build is skipped, but a visible pane still fades its
                // spinner out so it does not stay in a loading state.
                if (anchor.activeInHierarchy && spinner.alpha > 0f) 
                {
                    StartCoroutine(updateListVisibility());
                }
                return;
            }

            // isInitialized is false until the first build, so the alert flags only later changes
            // to a list whose tab is not selected.
            if (!toggle.isOn && isInitialized)
            {
                alert.gameObject.SetActive(true);
            }

            buildDataView();
        }

        protected abstract IList<T> getOrderedList();

        private void ScrollbarChanged(float delta)
        {
            StartCoroutine(UpdateRenderers());
        }

        public void HandleSelectedStateChanged(bool isSelected)
        {
            // Selecting the tab renders again any rows skipped while the body was inactive. The
            // alert is dismissed either way.
            anchor.SetActive(isSelected);
            if (isSelected)
            {
                StartCoroutine(UpdateRenderers());
                sbac.ClearSelectedUserData();
            }

            if (alert.gameObject.activeInHierarchy)
            {
                alert.gameObject.SetActive(false);
            }
        }

        public void Clear()
        {
            clear();
            if (minimizeMemoryUsage)
            {
                // Unity's Destroy takes effect at the end of the frame, so FreeMemoryCommand runs
                // only after a WaitForFramesAndSeconds(1) delay.
                new WaitForFramesAndSeconds(1).Then(new FreeMemoryCommand()).Execute();
            }
        }

        private IEnumerator UpdateRenderers()
        {
            // Does nothing before the first build or while the body is hidden.
            // HandleSelectedStateChanged runs it again when the tab is shown.
            if (isInitialized && body.gameObject.activeInHierarchy)
            {
                if (orderedList.Count == 0)
                {
                    yield break;
                }
                // deltaY becomes the reciprocal of the distance between the first and last row
                // centers, which maps row edges into the scroll range. With a single row it stays
                // 0.
                float minY = renderData[0].localPosition.y;
                float deltaY = Mathf.Abs(renderData[renderData.Count - 1].localPosition.y - minY);
                if (deltaY > 0f)
                {
                    deltaY = 1f / deltaY;
                }
                else
                {
                    deltaY = 0f;
                }
                // A scrollbar value of 1 is the top, so offset 0 is the start of the list. The
                // window reaches documentRenderablePortion to either side of offset.
                float offset = 1f - scrollbar.value;
                int first = -1;
                int last = -1;
                float lowerUpper = offset - documentRenderablePortion;
                float upUpper = offset + documentRenderablePortion;
                
                for (int i = 0; i < orderedList.Count; ++i)
                {
                    TextRectInfo info = renderData[i];
                    float top = Mathf.Abs((Mathf.Abs(info.localPosition.y) - info.minHeight * .5f) - Mathf.Abs(minY)) * deltaY;
                    float bottom = Mathf.Abs((Mathf.Abs(info.localPosition.y) + info.minHeight * .5f) - Mathf.Abs(minY)) * deltaY;

                    // A row is visible if its top or bottom lies inside the window, or if it spans
                    // the whole window. In the 11-row example at value 1, the window is -0.5 to
                    // 0.5. Row 5's top is 410/900, about 0.46, so it is inside. Row 6 spans
                    // 500/900 to 580/900, so it is outside. This gives first 0 and last 5.
                    if ((lowerUpper <= top && upUpper >= top) ||
                        (lowerUpper <= bottom && upUpper >= bottom) ||
                        (top <= lowerUpper && bottom >= upUpper))
                    {
                        if (first < 0)
                        {
                            first = i;
                        }
                    }
                    else if (first >= 0 && last < 0)
                    {
                        // last is the row just before the first one that falls outside after the
                        // visible run. It is at least first + 1, so two or more rows render.
                        last = Mathf.Max(i - 1, first + 1);
                    }
                }

                // If no row left the window after the run, last reaches the end of the list. If no
                // row was visible at all, first and last both become 0.
                if (last < 0)
                {
                    last = 0;
                    if (first >= 0)
                    {
                        last = renderData.Count - 1;
                    }
                }

                if (first < 0)
                {
                    first = 0;
                }

                int renderCount = last - first + 1;

                // Renderers beyond the needed count are hidden and queued for reuse, not
                // destroyed.
                while (items.Count > renderCount)
                {
                    SubscriptionProvider temp = items[items.Count - 1];
                    temp.gameObject.SetActive(false);
                    disabledRenderers.Enqueue(temp);
                    items.RemoveAt(items.Count - 1);
                }

                while (items.Count < renderCount)
                {
                    if (disabledRenderers.Count > 0)
                    {
                        SubscriptionProvider temp = disabledRenderers.Dequeue();
                        items.Add(temp);
                        temp.gameObject.SetActive(true);
                    }
                    else
                    {
                        items.Add(GameObjectUtil.InstantiateWithDataComposition(linePrototype, body, new DataComposition()));
                    }
                    
                    // While the spinner is visible, each added renderer is followed by a
                    // WaitForFramesAndSeconds(10) yield.
                    if (spinner.alpha > 0f)
                    {
                        yield return new WaitForFramesAndSeconds(10);
                    }
                }

                for (int i = first; i <= last; ++i)
                {
                    int x = i - first;
                    items[x].Data = orderedList[i].Composition;
                    items[x].gameObject.SetActive(true);
                    // Sibling index x keeps the layout group's order in step with the row order.
                    items[x].transform.SetSiblingIndex(x);
                    items[x].transform.localPosition = renderData[i].localPosition;
                }

                // Padding for the rows outside first..last keeps the content height equal to that
                // of the full list.
                UpdateScrollPadding(first, last);

                if (spinner.alpha > 0f) 
                {
                    StartCoroutine(updateListVisibility());
                }
            }
        }

        /// <summary>
        /// Padding equals the height of the rows not rendered plus one spacing for each, so the
        /// scroll range matches the full list.
        /// </summary>
        private void UpdateScrollPadding(int firstActive, int lastActive)
        {
            float top = 0f;
            float bottom = 0f;

            for (int i = 0; i < firstActive; ++i)
            {
                top += renderData[i].minHeight;

                // The layout group puts spacing only between rendered rows, not beside the
                // padding, so each hidden row brings its own.
                top += documentLayoutGroup.spacing;
            }

            for (int i = lastActive + 1; i < renderData.Count; ++i)
            {
                bottom += renderData[i].minHeight;
                bottom += documentLayoutGroup.spacing;
            }

            // Padding is stored as an int, so fractions are dropped. Example: three hidden rows of
            // 80 with spacing 10.5 total 271.5 and give a padding of 271.
            documentLayoutGroup.padding.top = (int)top;
            documentLayoutGroup.padding.bottom = (int)bottom;
        }

        private IEnumerator updateListVisibility()
        {
            // The fades run one after the other: the spinner fades to 0, then the lists fade to 1.
            yield return spinner.gameObject.GetComponent<CanvasGroupFader>().FadeTo(0f);
            yield return socialLists.gameObject.GetComponent<CanvasGroupFader>().FadeTo(1f);
        }

        private void clear()
        {
            while (disabledRenderers.Count > 0)
            {
                // Pooled renderers are moved back into items, so the loop below destroys every
                // renderer, whether active or pooled.
                items.Add(disabledRenderers.Dequeue());
            }
            while (items.Count > 0)
            {
                var child = items[0];

                Destroy(child.gameObject);
                items.RemoveAt(0);
            }

            scrollbar.onValueChanged.RemoveListener(ScrollbarChanged);
        }
    }
}
