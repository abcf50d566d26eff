/*
 * Shows MatchHistoryItemDetails for the history item under the cursor or under an active press,
 * and keeps that panel on screen. Start waits for the tray and the match model, tracks a single
 * press through the tray's down and up events, and in ranked matches registers with the pause
 * pool. Each Update finds the hovered item (or none while a drag is in progress), locks the model
 * while details are shown, and sets pooledTime whenever the panel opens or closes. ProcessDelta
 * consumes that pooled time. OnDestroy removes the listeners and the pause-pool registration.
 */
using System.Collections;
using UnityEngine;
using cardinal.layout;
using cardinal.src.match;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using RectUtil = cardinal.src.ui.RectUtil;

namespace game.src.match.history
{
    // Controls the display and positioning of the MoZ (Moment of Zen).
    //
    public class MatchHistoryZoom : MonoBehaviour, IPausePoolSource
    {
        [SerializeField]
        private RectTransformBounds parent;

        [SerializeField]
        private MatchHistoryItemDetails details;

        /// <summary>
        /// Seconds loaded into pooledTime when the panel becomes visible.
        /// </summary>
        [SerializeField]
        private float activeMozPauseTime = 5.0f;

        /// <summary>
        /// Seconds loaded into pooledTime when a visible panel is hidden.
        /// </summary>
        [SerializeField]
        private float betweenMozPauseTime = 1.0f;

        private MonoBounds detailBounds;
        private Canvas canvas;
        private InputManager input;
        private MatchHistoryModel model;
        private DragProvider dragProvider;
        private PauseTimePool pausePool;

        private Press activePress;
        private MatchHistoryItemOverview focusItem;
        private MatchHistoryItem itemModel;
        private InputSample? previousSample;
        private Bounds? bounds;

        /// <summary>
        /// Pause time still to be handed out through ProcessDelta.
        /// </summary>
        private float pooledTime;

        private void Awake()
        {
            details.gameObject.SetActive(false);
            detailBounds = details.GetComponent<MonoBounds>();
        }

        private IEnumerator Start()
        {
            var tray = GameObjectUtil.GetComponentOrThrow<MatchHistoryTray>(gameObject);
            var matchModel = MatchModel.Find();
            while (false == tray.Initialized || false == matchModel.Initialized)
                yield return null;

            model = tray.Model;
            input = InputManager.Find();
            Finder.FindOrThrow<DragProvider>(out dragProvider);

            // OnDestroy fetches the tray again and removes these same two handlers.
            tray.transform.AddListener<DownEvent>(pressStart);
            tray.transform.AddListener<UpEvent>(pressEnd);

            canvas = parent.GetComponentInParent<Canvas>();

            if (MatchType.RANKED == matchModel.MatchType)
            {
                pausePool = PauseTimePool.Find();
                pausePool.AddSource(this);
            }
        }

        private void OnDestroy()
        {
            if (null != pausePool)
            {
                pausePool.RemoveSource(this);
            }

            var tray = GameObjectUtil.GetComponentOrThrow<MatchHistoryTray>(gameObject);

            tray.transform.RemoveListener<DownEvent>(pressStart);
            tray.transform.RemoveListener<UpEvent>(pressEnd);
        }

        private void pressStart(DownEvent evt)
        {
            // Only the first press is tracked. Later presses are ignored until it ends.
            if (null == activePress)
            {
                activePress = evt.Press;
            }
        }

        private void pressEnd(UpEvent evt)
        {
            // Only the release of the tracked press clears it.
            if (activePress == evt.Press)
            {
                activePress = null;
            }
        }

        private InputSample? getSample()
        {
            InputSample? sample;
            // The cursor takes priority. A press is used only while it has not been released, that
            // is, while Up is still null.
            if (input.Cursor != null)
            {
                sample = input.Cursor.Value;
            }
            else if (null != activePress && null == activePress.Up)
            { 
                sample = activePress.Current;
            }
            else
            {
                sample = null;
            }

            return sample;
        }

        private void Update()
        {
            if (null != model)
            {
                if (false == dragProvider.IsDragging)
                {
                    var sample = getSample();

                    // The hit test runs again only when there was no previous sample or the
                    // position has moved. When a sample disappears, this frame keeps the old item;
                    // the next frame has no previous sample, so it clears itemModel one frame
                    // later.
                    if (false == previousSample.HasValue || (sample.HasValue && previousSample.Value.Position != sample.Value.Position))
                    {
                        if (sample.HasValue)
                        {
                            // If the sample is still over the current focus item, that item is
                            // kept without a new lookup.
                            if (null != focusItem && sample.Value.Contains(focusItem.transform))
                            { 
                                itemModel = focusItem.Model;
                            }
                            else
                            {
                                var item = GameObjectUtil.GetComponentFromSample<MatchHistoryItemOverview>(sample.Value);
                                // A renderer that is not initialized counts as nothing under the
                                // sample.
                                if (null == item || false == item.Initialized)
                                {
                                    focusItem = null;
                                    itemModel = null;
                                }
                                else
                                {
                                    focusItem = item;
                                    itemModel = focusItem.Model;
                                }
                            }
                        }
                        else
                        {
                            itemModel = null;
                        }
                    }

                    previousSample = sample;
                }
                else
                {
                    // A drag clears the item, which hides the panel below.
                    itemModel = null;
                }

                // Acts only when the displayed model differs from the resolved one. Locked stays
                // true exactly while a detail is shown.
                if (details.Model != itemModel)
                {
                    if (null == itemModel)
                    {
                        model.Locked = false;
                        // pooledTime is reset only on the change from visible to hidden, and it
                        // overwrites any time left over.
                        if (details.gameObject.activeSelf)
                        {
                            pooledTime = betweenMozPauseTime;
                            details.gameObject.SetActive(false);
                        }
                        details.Model = null;
                    }
                    else
                    {
                        model.Locked = true;
                        details.Model = itemModel;
                        // Repositions with force on every change of item. itemModel only comes
                        // from focusItem, so focusItem is not null here.
                        positionMoz(true);
                        if (false == details.gameObject.activeSelf)
                        {
                            pooledTime = activeMozPauseTime;
                            details.gameObject.SetActive(true);
                        }
                    }
                }

                if (null != focusItem)
                {
                    // While an item is focused, the panel is checked every frame and repositioned
                    // only when its bounds change.
                    positionMoz(false);
                }
            }
        }

        /**
         * If the detailBounds have changed or forced positioning is occurring, the moz
         * will shift itself onto screen.
         */
        private void positionMoz(bool forced)
        {
            if (forced || false == bounds.HasValue || bounds.Value != detailBounds.Bounds)
            {
                // Caches the current detail bounds, so calls that are not forced do nothing until
                // those bounds change.
                bounds = detailBounds;

                // Starts at the focus item's world position, and then the clamp offset below
                // shifts the anchored position.
                details.transform.position = focusItem.transform.position;

                var screenRect = RayUtil.GetLargestVisibleScreenRect(parent.transform, bounds.Value);
                var canvasRect = RectUtil.ScreenRectToCanvasRect(screenRect, canvas);

                canvasRect.center += details.RectTransform.anchoredPosition;

                var parentRect = RectUtil.GetCanvasRect(parent, canvas);

                var center = canvasRect.center;

                // If it can't be contained, this mod will center it.
                //
                if (canvasRect.width >= parentRect.width)
                {
                    center.x = parentRect.center.x;
                }
                // Otherwise, limit it to inside of bounds on the X
                //
                else if (canvasRect.xMin < parentRect.xMin)
                {
                    // For example, a panel with xMin -20 inside a parent with xMin 0 moves right
                    // by 20.
                    center.x += parentRect.xMin - canvasRect.xMin;
                }
                else if (canvasRect.xMax > parentRect.xMax)
                {
                    center.x -= canvasRect.xMax - parentRect.xMax;
                }
            
                // Only limit by the top
                //
                if (canvasRect.yMax > parentRect.yMax)
                {
                    // For example, yMax 520 against a parent yMax of 500 moves the panel down by
                    // 20. The bottom edge is never clamped.
                    center.y -= canvasRect.yMax - parentRect.yMax;
                }

                var offset = center - canvasRect.center;
                if (offset != Vector2.zero)
                {
                    details.RectTransform.anchoredPosition += offset;
                }
            }
        }
        
        #region IPausePoolSource Members

        bool IPausePoolSource.Indefinite
        {
            // The pause time is always finite and comes from pooledTime.
            get { return false; }
        }

        float IPausePoolSource.ProcessDelta(float delta)
        {
            // Returns the part of delta that the pool could not absorb. For example, with
            // pooledTime 1.0, a delta of 0.3 leaves 0.7 and returns 0; a following delta of 0.9
            // sets pooledTime to 0 and returns 0.2.
            var remaining = pooledTime - delta;
            pooledTime = Mathf.Max(0, remaining);
            if (remaining < 0)
            {
                return -remaining;
            }
            return 0;
        }

        #endregion
    }
}
