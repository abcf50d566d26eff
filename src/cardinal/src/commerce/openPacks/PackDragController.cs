/*
 * Lets the player drag a card pack from a source object into a drop area. It tracks an idle,
 * dragging or over-drop-area state and reports each change through OnDragStateChanged. Listeners
 * added in Start on the source (click, drag start, drag end, press) change the state. Each frame,
 * Update samples either the cursor or the drag press, decides whether the pack is over the drop
 * area, and moves a spawned copy of the pack onto a horizontal plane under the mouse. On
 * non-mobile platforms a primary click starts a sticky drag that follows the cursor with no button
 * held. Active gates all handling.
 */
using cardinal.src.common;
using solnerex.core;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.input.drag;
using solnerex.core.session;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.commerce.openPacks
{
    [RequireComponent(typeof(Animator))]
    public class PackDragController : MonoBehaviour
    {
        /// <summary>
        /// Can only be set from outside. When it is false, every input handler and Update do
        /// nothing. Disconnecting from the session clears it.
        /// </summary>
        public bool Active { private get; set; }
        [SerializeField] private Transform dropArea = null;
        /// <summary>
        /// Height above the source at which the drag plane sits. The dragged copy is projected onto
        /// that plane.
        /// </summary>
        [SerializeField] private float planeYOffset = 5.0f;

        [SerializeField] private Transform dragPackSource = null;
        [SerializeField] private Transform dragPackPrefab = null;
        [SerializeField] private Camera dragCamera = null;

        public enum DragState
        {
            IDLE,
            Dragging,
            DraggedIntoDropArea,
        }

        /// <summary>
        /// Raised by the currentDragState setter only when the state really changes. It gets the
        /// old state and the new state.
        /// </summary>
        public delegate void DragStateChanged(DragState oldState, DragState newState);
        public DragStateChanged OnDragStateChanged;

        private Plane dragPlane;
        private Transform dragPackInstance;
        private DragRotation dragPackRotation;
        /// <summary>
        /// Press that began a real drag. It is null during a sticky click, and then Update samples
        /// inputManager.Cursor instead.
        /// </summary>
        private Press dragPress;

        private InputManager inputManager;
        private EventNotifierManager eventNotifierManager;
        private Animator packsAnimator;

        private DragProvider dragProvider;

        private SessionProvider sessionProvider;

        private DragState _currentDragState = DragState.IDLE;
        private bool _showPackHint = false;

        private bool stickyClickActive = false;
        /// <summary>
        /// Earliest Time.time at which a sticky drag may end. A click at t = 10.0 gives 10.2, so
        /// the click's own release cannot end the drag at once.
        /// </summary>
        private float stickyClickReleaseTime = 0;
        private float sickyClickMinimumTime = 0.2f;

        private UnityEvent onPackPressed = new UnityEvent();

        void Start()
        {
            inputManager = InputManager.Find();
            // The input events come from the pack source, so only presses on the pack itself
            // start, end or signal a drag.
            dragPackSource.AddListener<solnerex.core.input.click.ClickedEvent>(packClicked);
            dragPackSource.AddListener<DragStartedEvent>(packDragStarted);
            dragPackSource.AddListener<DragEndedEvent>(packDragEnded);
            dragPackSource.AddListener<DownEvent>(packPressed);

            packsAnimator = GetComponent<Animator>();

            Finder.TryFind(out dragProvider);

            eventNotifierManager = EventNotifierManager.FindOrThrow();
            // Escape ends the drag through the same path as a drag end.
            eventNotifierManager.Register("EscapePressed", -1, escapePressed);

            Finder.FindOrThrow(out sessionProvider);
            sessionProvider.AddListener<SessionProvider.Disconnected>(disconnectHandler);
        }

        void OnDestroy()
        {
            dragPackSource.RemoveListener<solnerex.core.input.click.ClickedEvent>(packClicked);
            dragPackSource.RemoveListener<DragStartedEvent>(packDragStarted);
            dragPackSource.RemoveListener<DragEndedEvent>(packDragEnded);
            dragPackSource.RemoveListener<DownEvent>(packPressed);
            OnPackPressed.RemoveAllListeners();
            eventNotifierManager.UnRegister("EscapePressed", -1, escapePressed);
            if (sessionProvider != null)
            {
                sessionProvider.RemoveListener<SessionProvider.Disconnected>(disconnectHandler);
            }
        }

        private bool escapePressed()
        {
            // Passing null is fine because packDragEnded never reads its argument.
            packDragEnded(null);
            return false;
        }

        private void packClicked(solnerex.core.input.click.ClickedEvent click)
        {
            // On desktop a primary click starts a sticky drag rather than needing the button to be
            // held.
            if (!Application.isMobilePlatform && Active && click.IsPrimaryPress())
            {
                stickyClickActive = true;
                stickyClickReleaseTime = Time.time + sickyClickMinimumTime;
                // Leaving IDLE here makes the setter spawn the drag copy. dragPress is then
                // cleared so Update follows the cursor.
                currentDragState = DragState.Dragging;
                dragPress = null;

                dragProvider.IsDragging = true;
            }
        }

        private void packDragStarted(DragStartedEvent drag)
        {
            if (Active && drag.IsPrimaryPress())
            {
                currentDragState = DragState.Dragging;
                // The press is kept so Update can read its current sample on each frame of the
                // drag.
                dragPress = drag.Press;
                Finder.TryFind<DragProvider>().IsDragging = true;
            }
        }

        private void packDragEnded(DragEndedEvent drag)
        {
            if (Active)
            {
                // Going to IDLE destroys the copy. If the previous state was DraggedIntoDropArea,
                // listeners treat this change as the drop.
                currentDragState = DragState.IDLE;
                dragPress = null;
                Finder.TryFind<DragProvider>().IsDragging = false;
            }
        }

        private void packPressed(DownEvent start)
        {
            if (Active && start.IsPrimaryPress())
            {
                OnPackPressed.Invoke();
            }
        }

        /// <summary>
        /// The setter does the object work before it notifies. IDLE destroys the copy. Dragging
        /// from IDLE spawns one. Dragging from DraggedIntoDropArea keeps the existing copy, and
        /// entering DraggedIntoDropArea touches no objects.
        /// </summary>
        private DragState currentDragState
        {
            get
            {
                return _currentDragState;
            }  

            set
            {
                if (_currentDragState != value)
                {
                    DragState oldState = _currentDragState;
                    _currentDragState = value;
                    switch (_currentDragState)
                    {
                        case DragState.IDLE:
                            GameObjectUtil.Destroy(dragPackInstance.gameObject);
                            break;
                        case DragState.Dragging:
                            if (oldState == DragState.IDLE)
                            {
                                configureDragObject();
                            }
                            break;
                    }
                    // The event fires after the copy has been created or destroyed, so listeners
                    // see the finished change.
                    OnDragStateChanged(oldState, _currentDragState);
                }
            }
        }

        /// <summary>
        /// The copy spawns at the source, and the plane faces up at the source height plus the
        /// offset: a source at y = 1 with offset 5 gives a plane at y = 6. The rotation helper
        /// starts from the current mouse position.
        /// </summary>
        private void configureDragObject()
        {
            dragPackInstance = GameObjectUtil.Instantiate(dragPackPrefab);
            dragPackInstance.position = dragPackSource.position;

            dragPlane = new Plane(Vector3.up, dragPackSource.position + new Vector3(0, planeYOffset, 0));

            dragPackRotation = dragPackInstance.GetComponentInChildren<DragRotation>();
            dragPackRotation.StartDrag(Input.mousePosition);
        }

        private bool showPackHint
        {
            set
            {
                // The animator is only written when the hint value changes.
                if (_showPackHint != value)
                {
                    _showPackHint = value;
                    packsAnimator.SetBool("PackHinted", _showPackHint);
                }
            }
        }

        void Update()
        {
            if (Active)
            {
                showPackHint = inputManager.IsMouseOver(dragPackSource);

                // A right-button release on this frame keeps the pack out of the drop area, so it
                // cannot count as dropped.
                bool rightClick = false;
                if (Input.GetMouseButtonUp(1))
                {
                    rightClick = true;
                }

                bool movePack = false;
                switch (currentDragState)
                {
                    case DragState.Dragging:
                    case DragState.DraggedIntoDropArea:
                        // A sticky drag follows the live cursor. A held drag follows its own
                        // press.
                        InputSample dragSample = stickyClickActive ? inputManager.Cursor.Value : dragPress.Current;

                        movePack = true;
                        // This is assigned every frame, but the setter ignores an unchanged value,
                        // so the event fires only when the pack enters or leaves the drop area.
                        currentDragState = (dragSample.Contains(dropArea) && !rightClick) ? DragState.DraggedIntoDropArea : DragState.Dragging;
                        break;
                }

                // A sticky drag may end only once the minimum time has passed. After that, any
                // press that ends away from the pack ends the drag.
                if (!Application.isMobilePlatform && stickyClickActive && Time.time >= stickyClickReleaseTime)
                {
                    // clear the sticky click if we've detected a press ended and the mouse is not over the pack
                    if (inputManager.AnyPressEnded)
                    {
                        if (inputManager.Cursor.HasValue && !inputManager.IsMouseOver(dragPackSource))
                        {
                            // Going to IDLE from DraggedIntoDropArea counts as a drop, just as in
                            // packDragEnded.
                            currentDragState = DragState.IDLE;
                            stickyClickActive = false;
                            Finder.TryFind<DragProvider>().IsDragging = false;
                        }
                    }
                }

                if (movePack)
                {
                    // Find world position on our plane and move object there
                    float camToPlaneDist;
                    // The ray from the camera through the mouse meets the drag plane at
                    // camToPlaneDist, and the copy is placed at that point.
                    Ray camRay = dragCamera.ScreenPointToRay(Input.mousePosition);
                    dragPlane.Raycast(camRay, out camToPlaneDist);
                    Vector3 worldPoint = camRay.GetPoint(camToPlaneDist);

                    dragPackInstance.position = worldPoint;

                    // Tilt comes from the rotation helper mapping the mouse position to a
                    // rotation.
                    dragPackInstance.rotation = dragPackRotation.PositionToRotation(Input.mousePosition);
                }
            }
        }

        /// <summary>
        /// Its listeners run on a primary press on the pack and are removed in OnDestroy.
        /// </summary>
        public UnityEvent OnPackPressed
        {
            get
            {
                return onPackPressed;
            }
        }

        private void disconnectHandler()
        {
            Active = false;
        }
    }
}
