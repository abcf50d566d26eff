using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using InControl;
using solnerex.core;
using solnerex.core.ids;
using solnerex.core.util;
using solnerex.core.input;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.input.context;
using solnerex.core.input.compositeModule.inputDetection;
using zen;
using zen.match;
using zen.match.camera;
using zen.src.match.data;
using System.Collections;
using zen.src.match;
using zen.src.audio;

/// <summary>
/// Allow the player to select a clickable object or move an object on the field.
/// </summary>
public class ZenClickAndDrag : RenderRequester
{
    /// <summary>
    /// Read in Update for panning and bounds; set once in start from the main camera, so Update
    /// throws until start has run.
    /// </summary>
    private zen.match.camera.TargetTrackingCamera camTarget;

	/// <summary>
	/// Render order key returned to the RenderRequester base; 112 is used as given.
	/// </summary>
	public override int Layer { get { return 112; } }

    public EntityComponent lastClicked;

	public EntityComponent dragging;

	public EntityComponent dropped;

	/// <summary>the "point" where the dragged entity was dropped on the appropriate plane. Either the ground if over the play area, or the "Hand Plane" if over UI.</summary>
	public Vector3 droppedAt;

	/// <summary> Where the entity was droped in 2D, where 0,0 is the lower left of the screen and 1,1 is the upper right</summary>
	public Vector2 droppedAtOnScreen;

    /// <summary> The current screen DPI. This might change at runtime due to monitors being unplugged etc. </summary>
    public float screenDPI;

    /// <summary>
    /// Entity IDs that report a click. Adding never removes duplicates, so an ID added twice stays
    /// in the list until DisableClick clears it.
    /// </summary>
    private List<EntityID> clickable = new List<EntityID>();

	/// <summary>
	/// Entity IDs that may be dragged once a press moves past the drag threshold; cleared only by
	/// DisableClickAndDrag.
	/// </summary>
	private List<EntityID> clickAndDraggable = new List<EntityID>();

	/// <summary>
	/// Camera target distance from the world origin beyond which the rubber band pulls back;
	/// compared against the target's magnitude.
	/// </summary>
	public float Bounds = 30f;

	public float rubberBandStrength = 2.0f;

    [SerializeField]
    private float controllerCameraPanSpeed = 10;

    [SerializeField]
    private float controllerMoveObjectUISpeed = 5;

    [SerializeField]
    private float controllerMoveObjectSpeed = 15;

    /// <summary>Should interaction be disabled?</summary>
    public bool disableSelections = false;

    /// <summary>Normal vector of the ground, set in world space.</summary>
	[SerializeField]
    private Vector3 groundNormal = Vector3.up;

    /// <summary>Virtual position of the ground, set in world space, the ground coincides with this point.</summary>
    [SerializeField]
    private Vector3 groundPosition = Vector3.zero;

    /// <summary>The ground plane built from groundNormal and groundPosition, generally in world space at 0,0,0.</summary>
    private Plane groundPlane = new Plane(Vector3.up, Vector3.zero);

    /// <summary>
    /// The plane UI elements render above in world space, usually not connected
    /// to any hand. Used to calculate the spaces over which screen positions
    /// run over.
    /// </summary>
    [SerializeField]
    private Transform handPlane = null;

    private solnerex.core.input.InputManager input;

    private InputDetector inputDetector;

    /// <summary>Last recorded engin <see cref="Press"/> input.</summary>
    private Press lastPress;

    /// <summary>Last position hit by a raycast of <see cref="lastPress"/>. </summary>
    private Vector3? lastRaycastPosition;

    /// <summary>Value of the camera target of the TargetTrackingCamera component of the main camera when the most recent screen drag press.</summary>
    private Vector3 lastPressPositionForBounds;

    /// <summary>Reference to the main camera.</summary>
    private Camera mainCamera;

    /// <summary>Reference to ZenMatchData</summary>
    private ZenMatchData matchData;

    /// <summary>Area whose scale is given to a dropped <see cref="EntityComponent"/> that is not over UI.</summary>
    private zen.src.zen.match.pile.PondArea pondArea;

    /// <summary>
    /// Entities marked interactable on the previous updateCards pass, kept so ones that drop out
    /// can be switched off.
    /// </summary>
    private List<EntityComponent> lastClickable = new List<EntityComponent>();

    /// <summary>
    /// Scratch list rebuilt each pass: last pass's entities minus this pass's, i.e. those to make
    /// non-interactable.
    /// </summary>
    private List<EntityComponent> staleClickable = new List<EntityComponent>();

    /// <summary>
    /// Drag threshold in physical inches, turned into pixels with screenDPI. At 0.1 and 200 DPI a
    /// press must move more than 20 pixels to count as a drag.
    /// </summary>
    [SerializeField]
    private float minimumDragDistanceInches = 0.1f;

    public Vector3 swipeInertia = Vector3.zero;

    [SerializeField]
    private float swipeInertiaCap = 1.0f;

    [SerializeField]
    private float swipeInertiaDrag = 0.5f;

    [SerializeField]
    private string moveTileHorizontalAxis = "Horizontal";

    [SerializeField]
    private string moveTileVerticalAxis = "Vertical";

    [SerializeField]
    private string rotateTileLeftButton = "Left";

    [SerializeField]
    private string rotateTileRightButton = "Right";

    [SerializeField]
    private LayerMask uiColliderLayer;

    private ZenClickEventPlaySound draggingSound = null;

    /// <summary>
    /// Pushed while a controller drag runs so the selected object keeps focus; must be removed on
    /// drop or clicks stay blocked.
    /// </summary>
    private InputContext inputContext = null;


	void OnDrawGizmosSelected()
	{
		// Display the ground plane
		Gizmos.DrawSphere (groundPosition, 0.05f);
		Gizmos.DrawLine (groundPosition, groundPosition + groundNormal);
		// Display the HandPlane
		Gizmos.DrawSphere (handPlane.position, 0.05f);
        Gizmos.DrawLine(handPlane.position, handPlane.position + handPlane.up);
    }

	protected override void start()
	{
		base.start();

        // Rebuilt here so edits to groundNormal or groundPosition in the inspector take effect;
        // the field initializer ignores them.
        this.groundPlane = new Plane(groundNormal, groundPosition);
		this.mainCamera = Camera.main;
		this.camTarget = Camera.main.GetComponent<zen.match.camera.TargetTrackingCamera>();
        this.input = Finder.FindOrThrow<solnerex.core.input.InputManager>();
        this.inputDetector = EventSystem.current.GetComponentOrThrow<InputDetector>();
        this.matchData = Finder.FindOrThrow<ZenMatchData>();
        this.pondArea = Finder.FindOrThrow<zen.src.zen.match.pile.PondArea>();
        this.selection = Finder.FindOrThrow<solnerex.core.match.selection.Selection>();

        // Screen.dpi is 0 when the platform cannot report it, which would make every press a drag,
        // so a fallback of 200 is used.
        if (Screen.dpi > 0)
        {
            screenDPI = Screen.dpi;
        }
        else
        {
            screenDPI = 200;
        }
	}

	private bool PressIsDrag(Press press)
	{
		// Positions are in pixels, so the inch threshold is scaled by DPI before comparing.
		return Vector3.Distance(press.Down.Position, press.Current.Position) > minimumDragDistanceInches * screenDPI;
	}

    private solnerex.core.match.selection.Selection selection;

	void Update()
	{
        // May be null when the active device has no Action1 control; every later use checks for
        // that.
        var controllerDragButton = InControl.InputManager.ActiveDevice.GetControl(InputControlType.Action1);

        // if there are no active engine inputs, it's possible drag/click was initiated by an InControl button press
        // engine input takes precedent because of Unity standalone, which allows the mouse to emulate Events,
        // and has priority if present
        // if no DragButton down event was present, clear the dragging EntityComponent, setting the new dropped EntityComponent
        if (!disableSelections)
        {
            // A drag ends only when there is no touch or mouse press and the controller button is
            // up, so either source can keep it alive.
            if (CollectionUtil.IsEmpty(input.Presses) && controllerDragButton != null && controllerDragButton.IsPressed == false)
            {
                if (this.dragging != null)
                {
                    // Handing the entity to dropped rather than discarding it lets updateCards
                    // place it one more time at droppedAt.
                    this.dropped = this.dragging;
                    this.dragging = null;

                    if (inputContext != null)
                    {
                        // remove context, allowing clicks again
                        EventSystem.current.GetComponent<InputContextManager>().RemoveContext(inputContext);
                        inputContext = null;
                    }

                    if (draggingSound != null)
                    {
                        draggingSound.PlayStopDrag();
                        draggingSound = null;
                    }
                }
            }
            else if (CollectionUtil.IsEmpty(input.Presses) == false)
            {
                // Only the first press is tracked; a second finger is ignored for dragging and
                // panning.
                this.lastPress = input.Presses.First();
            }

            // if there's an engine press with a hit, and nothing we're dragging or dropped
            // then find the dragging entity and start it dragging
            if (this.lastPress != null && dragging == null && dropped == null)
            {
                var hit = this.lastPress.Down.Hit;

                if (hit.HasValue)
                {
                    var transforms = hit.Value.Transforms;

                    foreach (var transform in transforms)
                    {
                        var provider = transform.GetComponentInParent<SubscriptionProvider>();

                        if (provider != null && provider.Data != null)
                        {
                            EntityComponent hitEntity = provider.Data.GetOne<EntityComponent>();

                            // A moving press starts a drag; a still press is a click and only
                            // counts once it has ended.
                            if (PressIsDrag(lastPress))
                            {
                                if (clickAndDraggable.Contains(hitEntity.EntityID))
                                {
                                    var hitPlaySound = transform.GetComponent<ZenClickEventPlaySound>();

                                    if (hitPlaySound != null)
                                    {
                                        hitPlaySound.PlayStartDrag();
                                        draggingSound = hitPlaySound;
                                    }

                                    this.dragging = hitEntity;
                                    // Seed the drop point at once so the first rendered frame of
                                    // the drag does not use a stale position.
                                    droppedAt = this.getPlanePoint(lastPress);
                                    droppedAtOnScreen = lastPress.Down.Position;
                                    // Stop at the first draggable hit so one press never drags two
                                    // entities.
                                    break;
                                }
                            }
                            else
                            {
                                // make sure the press has ended, there's an up position
                                if (lastPress.Up.HasValue)
                                {
                                    var hitPlaySound = transform.GetComponent<ZenClickEventPlaySound>();

                                    if (clickable.Contains(hitEntity.EntityID))
                                    {
                                        if (hitPlaySound != null)
                                        {
                                            hitPlaySound.PlayClick();
                                        }

                                        // in the case of a click, ping also
                                        lastClicked = hitEntity;
                                        break;
                                    }
                                    else if (matchData.Entities.Player1.Hand.Children.Contains(hitEntity))
                                    {
                                        if (hitPlaySound != null)
                                        {
                                            hitPlaySound.PlayClick();
                                        }

                                        // rotate the data, which in turn rotates the card
                                        hitEntity.GetOne<OrientationOverrideData>().RotateRight();

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // controller input
            GameObject selectedObject = EventSystem.current.currentSelectedGameObject;
            if (controllerDragButton != null && selectedObject != null)
            {
                var provider = selectedObject.GetComponentInParent<SubscriptionProvider>();
                if (provider != null && provider.Data != null)
                {
                    EntityComponent hitEntity = provider.Data.GetOne<EntityComponent>();

                    // Draggable entities use the button for dragging; anything else treats a fresh
                    // press of it as a click.
                    if (clickAndDraggable.Contains(hitEntity.EntityID))
                    {
                        // activate InControl drag button means start dragging the object
                        if (dragging == null && controllerDragButton.IsPressed)
                        {
                            var hitPlaySound = selectedObject.GetComponent<ZenClickEventPlaySound>();

                            if (hitPlaySound != null)
                            {
                                hitPlaySound.PlayStartDrag();
                                draggingSound = hitPlaySound;
                            }

                            this.dragging = hitEntity;
                            // The controller has no pointer, so the object's own screen position
                            // stands in for the press point.
                            Vector3 hitPositionOnscreen = this.mainCamera.WorldToScreenPoint(selectedObject.transform.position);
                            droppedAt = this.getPlanePoint(hitPositionOnscreen);
                            droppedAtOnScreen = hitPositionOnscreen;

                            // inputcontext stops InputDetector.OnPointerUp being called while dragging because the clicked object is not the current SelectedObject
                            // previously, onPointerUp would clear input selection and object would no longer be draggable.
                            List<InputAction> emptyInputActions = new List<InputAction>();
                            // The context keeps only this Selectable, so pointer-up does not clear
                            // the selection mid-drag.
                            inputContext = new InputContext(selectedObject.GetComponent<Selectable>().Only(), new List<Selectable>(), emptyInputActions, false);
                            EventSystem.current.GetComponent<InputContextManager>().PushContext(inputContext);
                        }
                        else if (dragging != null && controllerDragButton.WasReleased)
                        {
                            // if we're releasing the tile, it should become dropped
                            this.dropped = dragging;
                            this.dragging = null;
                            if (draggingSound != null)
                            {
                                draggingSound.PlayStopDrag();
                                draggingSound = null;
                            }
                        }
                    }
                    else
                    {
                        // if we're not dragging it, consider it a click, check "wasPressed" so it doesn't show up as both click and start drag
                        if (dragging == null && controllerDragButton.WasPressed)
                        {
                            lastClicked = hitEntity;
                        }
                        
                    }
                }
            }

            // don't rotate clicked/dragged tiles on the field, just the hand
            if (selectedObject != null)
            {
                // Right is checked first, so when both rotate buttons are released in one frame
                // only the right rotation happens.
                if (inputDetector.ButtonWasReleased(rotateTileRightButton))
                {
                    var selectedProvider = selectedObject.GetComponent<SubscriptionProvider>();

                    if (selectedProvider != null && selectedProvider.Data != null)
                    {
                        EntityComponent hitEntity = selectedProvider.Data.GetOne<EntityComponent>();
    
                        var selectedSelection = Finder.FindOrThrow<solnerex.core.match.selection.Selection>().CurrentChoice;
                        // Rotation is allowed for tiles in the hand or ones already picked in the
                        // current list selection.
                        if (matchData.Entities.Player1.Hand.Children.Contains(hitEntity) || (selectedSelection != null && selectedSelection.Parent is IEntityListSelection && (selectedSelection.Parent as IEntityListSelection).PreviousSelections.Contains(hitEntity.EntityID)))
                        {
                            var hitPlaySound = selectedObject.GetComponent<ZenClickEventPlaySound>();

                            if (hitPlaySound != null)
                            {
                                hitPlaySound.PlayClick();
                            }

                            // rotate the data, which in turn rotates the card
                            hitEntity.GetOne<OrientationOverrideData>().RotateRight();
                        }
                        else
                        {
                            Debug.LogWarning("Entity: " + hitEntity + " not in hand.");
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Couldn't get SubscriptionProvider");
                    }
                }
                else if (inputDetector.ButtonWasReleased(rotateTileLeftButton))
                {
                    var selectedProvider = selectedObject.GetComponent<SubscriptionProvider>();

                    if (selectedProvider != null && selectedProvider.Data != null)
                    {
                        EntityComponent hitEntity = selectedProvider.Data.GetOne<EntityComponent>();

                        var selectedSelection = Finder.FindOrThrow<solnerex.core.match.selection.Selection>().CurrentChoice;
                        if (matchData.Entities.Player1.Hand.Children.Contains(hitEntity) || (selectedSelection != null && selectedSelection.Parent is IEntityListSelection && (selectedSelection.Parent as IEntityListSelection).PreviousSelections.Contains(hitEntity.EntityID)))
                        {
                            var hitPlaySound = selectedObject.GetComponent<ZenClickEventPlaySound>();
                            if (hitPlaySound != null)
                            {
                                hitPlaySound.PlayClick();
                            }

                            // rotate the data, which in turn rotates the card
                           hitEntity.GetOne<OrientationOverrideData>().RotateLeft();
                        }
                    }
                }
            }
        }

        // camera movement
        camTarget.LockToTarget = false;

		if (this.lastPress != null && this.dragging == null && this.dropped == null && this.PressIsDrag(lastPress))
        {
            // only handle camera movement, if the start press was not over UI
            if (!OverUI(lastPress.Down.Position))
            {
                // Panning always projects onto the ground, even when the finger passes over UI, so
                // the delta stays in world units.
                var currentIntersection = this.getPlanePoint(lastPress, true);
                if (lastRaycastPosition != null)
                {
                    camTarget.LockToTarget = true;
                    var delta = currentIntersection - this.lastRaycastPosition.Value;
                    // Moving the target against the finger delta keeps the grabbed ground point
                    // under the finger.
                    camTarget.Target = camTarget.Target - delta;
                    // Averages the new velocity with the old one half and half to smooth jitter
                    // between frames.
                    swipeInertia = Vector3.Lerp(delta / Time.unscaledDeltaTime, swipeInertia, 0.5f);
                    // Projected again after the target moved so the next frame's delta is taken
                    // from the moved view.
                    currentIntersection = this.getPlanePoint(lastPress, true);
                }
                this.lastRaycastPosition = currentIntersection;
            }
        }

        if (this.lastPress != null)
        {
            if (lastPress.Up.HasValue)
            {
                if (!PressIsDrag(lastPress))
                {
                    // A tap with no drag cancels any coasting left from an earlier swipe.
                    swipeInertia = Vector3.zero;
                }

                this.lastRaycastPosition = null;
                this.lastPress = null;
                // Saved on every release; the rubber band below adds this stored position times
                // the strength.
                this.lastPressPositionForBounds = camTarget.Target;
            }
        }

        if (this.OutOfBounds())
        {
            // Scaled by frame time, so the correction does not depend on frame rate.
            swipeInertia += lastPressPositionForBounds * rubberBandStrength * Time.unscaledDeltaTime;
        }

        if (!camTarget.LockToTarget)
        {
            // Coasting below a squared speed of 0.1 (about 0.32 units per second) does not move or
            // lock the camera.
            if (swipeInertia.sqrMagnitude > 0.1f)
            {
                camTarget.LockToTarget = true;
                camTarget.Target -= swipeInertia * Time.unscaledDeltaTime;
            }

            // Frame-rate-aware damping: at drag 0.5 and 60 fps each frame divides speed by about
            // 1.0083.
            swipeInertia /= (1f + swipeInertiaDrag * Time.unscaledDeltaTime);
            // Clamps speed to swipeInertiaCap while keeping direction; a zero vector stays zero.
            swipeInertia = swipeInertia.normalized * Mathf.Min(swipeInertia.magnitude, swipeInertiaCap);
        }

        var horizontalControl = InControl.InputManager.ActiveDevice.GetControl(InputControlType.RightStickX);
        var verticalControl = InControl.InputManager.ActiveDevice.GetControl(InputControlType.RightStickY);
        if ((horizontalControl != null && verticalControl != null) && horizontalControl.Value != 0 || verticalControl.Value != 0)
        {
            Vector3 move = new Vector3(horizontalControl.Value * controllerCameraPanSpeed, 0, verticalControl.Value * controllerCameraPanSpeed);
            // Stick panning is undone in the same frame if it would leave the bounds, so the stick
            // never pushes past them.
            camTarget.Target += move * Time.unscaledDeltaTime;
            if (OutOfBounds())
            {
                camTarget.Target -= move * Time.unscaledDeltaTime;
            }
        }

		var controllerCenterCameraButton = InControl.InputManager.ActiveDevice.GetControl(InputControlType.RightStickButton);
		if (controllerCenterCameraButton != null && controllerCenterCameraButton.WasReleased)
		{
			// Recentres on the origin horizontally but keeps the current height.
			camTarget.Target = new Vector3(0, camTarget.Target.y, 0);
		}
    }

    /// <summary>
    /// Enable position and click reporting. Unfortunate interface required by
    /// associated ClientMatch's ClickableEntityList system.
    /// </summary>
    /// <param name="entities">List of entities to enable.</param>
    public void EnableClickAndDrag(IEnumerable<EntityID> entities)
	{
        // Adds to the existing set; callers must call DisableClickAndDrag first to replace it.
        this.clickAndDraggable.AddRange(entities);
	}

	public void DisableClickAndDrag()
	{
		this.clickAndDraggable.Clear();
	}

    /// <summary>
    /// Enable position and click reporting. That means a EntityComponent will be
    /// available in dropped with position information and lastClicked.
    /// </summary>
    /// <param name="entities">List of entities to enable.</param>
    public void EnableClick(IEnumerable<EntityID> entities)
	{
        this.clickable.AddRange(entities);
	}

    /// <summary>
    /// Enable position and click reporting for any hovered <see cref="EntityComponent"/>.
    /// </summary>
    /// <param name="entity"><see cref="EntityComponent"/> to enable.</param>
    public void EnableClick(EntityID entity)
	{
		this.clickable.Add(entity);
	}

	public void DisableClick()
	{
		this.clickable.Clear();
	}

	public bool ClickableContains(EntityID entity)
	{
		return this.clickable.Contains(entity);
	}

	protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		VisibilityConfiguration droppedRendering = null;

		// find entity components for each clickable/click/draggable that is not currently null
		this.staleClickable.Clear();
		this.staleClickable.AddRange(this.lastClickable);

        // The hand is left out while a trade or dedication target is being chosen, so its tiles
        // are not interactable then.
        var hand = matchData.Entities == null || matchData.Entities.Player1.Hand == null || this.selection.CurrentOffer is zen.TradeTargetsNode || this.selection.CurrentOffer is zen.DedicationTargetsNode ? Enumerable.Empty<EntityComponent>() : matchData.Entities.Player1.Hand.Children;
		this.lastClickable.Clear();
		// Interactable set is clickable, draggable, the dragged entity, and the hand;
		// matchData.Entities[a] must resolve for every listed ID.
		this.lastClickable.AddRange(this.clickable.Concat(clickAndDraggable).Select((a) => matchData.Entities[a]).Concat(this.dragging.Only()).Concat(hand));

		foreach (var entity in this.lastClickable)
		{
			var current = entity;
			// Matched by EntityID, not reference, so an entity still present is never disabled.
			this.staleClickable.RemoveAll((c) => c.EntityID == current.EntityID);

			entity.GetOne<SelectableData>().Interactable = true;
		}

		foreach (var entity in this.staleClickable)
		{
			entity.GetOne<SelectableData>().Interactable = false;
		}

		// dragging EntityComponent is moved to appropriate UI plane under the mouse, or the ground plane when not over UI
		if (this.dragging != null)
		{
            droppedRendering = this.getConfig(cards, this.dragging);

			// Touch or mouse position wins; the controller axes below can override it in the same
			// frame.
			if(!CollectionUtil.IsEmpty(input.Presses))
			{
				this.droppedAt = this.getPlanePoint(input.Presses.First());
				this.droppedAtOnScreen = input.Presses.First().Current.Position;
			}

            // if the EventSystem is using controller input and is controlling a selectable, objects can be moved in space using controller axes
            GameObject selectedObject = EventSystem.current.currentSelectedGameObject;
            var direction = new Vector2(inputDetector.GetAxisValue(moveTileHorizontalAxis), inputDetector.GetAxisValue(moveTileVerticalAxis));

            if (!Mathf.Approximately(direction.sqrMagnitude, 0) && selectedObject != null)
            {
                var selectedObjectScreenSpace = this.mainCamera.WorldToScreenPoint(selectedObject.transform.position);

                // if this is an object that's above other objects on screen, it should not move as fast as field objects as it will constantly change sizes
                float speedMultiplier = OverUI(selectedObjectScreenSpace) ? controllerMoveObjectUISpeed : controllerMoveObjectSpeed;

                // move the selected object to world space
                var selectedObjectMoved = new Vector3(selectedObject.transform.position.x + direction.x * Time.unscaledDeltaTime * speedMultiplier,
                                                      selectedObject.transform.position.y,
                                                      selectedObject.transform.position.z + direction.y * Time.unscaledDeltaTime * speedMultiplier);

                var selectedObjectScreenSpaceMoved = this.mainCamera.WorldToScreenPoint(selectedObjectMoved);

                // Moving in world space and projecting back keeps the controller drag on the same
                // plane rules as a pointer.
                droppedAt = this.getPlanePoint(selectedObjectScreenSpaceMoved);
                droppedAtOnScreen = selectedObjectScreenSpaceMoved;
            }
			
		}

		// dropped EntityComponent is given its last position
		if (this.dropped != null)
		{
            // When dropped is set it overrides the dragging config, since it is assigned after.
            droppedRendering = this.getConfig(cards, this.dropped);
		}


		if (droppedRendering != null)
		{
			// This stops things from falling to the ground when you drop it right before
			// another client moves it off the ground, before it is reparented to the pondArea
			var visibilityConfiguration = droppedRendering.GetOne<VisibilityConfiguration>();
			visibilityConfiguration.Transform.position = droppedAt;

			// Only tiles landing on the field take the pond scale and are levelled to yaw-only
			// rotation; tiles over UI keep theirs.
			if (!OverUI(droppedAtOnScreen))
			{
				visibilityConfiguration.Transform.scale = this.pondArea.transform.lossyScale;
				var euler = visibilityConfiguration.Transform.rotation.eulerAngles;
				euler.x = 0;
				euler.z = 0;
				visibilityConfiguration.Transform.rotation = Quaternion.Euler(euler);
			}
		}

    }

	/// <summary>
	/// Projects the Press input onto the hand plane if it is over UI or onto the ground plane if it is not over UI
	/// will cause hitting the hand plane before the ground plane.
	/// </summary>
	/// <returns>The world point projected onto the UI plane or Ground plane.</returns>
	/// <param name="press">Press whose current screen space position is projected.</param>
	/// <param name="groundOnly">Should we only return a point on the ground plane? Normally this function checks UI first.</param>
	private Vector3 getPlanePoint(Press press, bool groundOnly = false)
    {
        return getPlanePoint(press.Current.Position, groundOnly);
    }

    private Vector3 getPlanePoint(Vector3 pressPoint, bool groundOnly = false)
    {
        var ray = this.mainCamera.ScreenPointToRay(pressPoint);
        float dist;

        // UI is checked first, so a point over UI lands on the hand plane rather than the ground
        // behind it.
        if (!groundOnly && (OverUI(pressPoint)))
        {
            var maskedHandPlane = new Plane(handPlane.up, handPlane.position);
            maskedHandPlane.Raycast(ray, out dist);
        }
        else
        {
            // If the ray misses the plane, dist is left as 0 and the camera's own position on the
            // ray is returned.
            groundPlane.Raycast(ray, out dist);
        }

        return ray.GetPoint(dist);
    }

	/// <summary>
	/// Determines if the Screen Space position is hitting UI. Checks for hits on the UI collider layer.
	/// </summary>
	/// <returns><c>true</c> if this instance is over UI the specified press; otherwise, <c>false</c>.</returns>
	/// <param name="press">Screen space input point.</param>
    private bool OverUI(Vector2 press)
    {
        var ray = this.mainCamera.ScreenPointToRay(press);

        // Only colliders on uiColliderLayer within 50 units of the camera count as UI.
        return Physics.Raycast(ray, 50f, uiColliderLayer);
    }

    private Vector3 BoundsPosition()
    {
		return (this.droppedAt);
    }

    private bool OutOfBounds()
    {
		// Measured from the world origin, so the allowed area is a sphere of radius Bounds.
		return this.camTarget.Target.magnitude > this.Bounds;
    }

	void OnDrawGizmos()
	{
		if (this.lastRaycastPosition.HasValue)
        {
			Gizmos.DrawSphere(this.lastRaycastPosition.Value, 0.2f);
        }
    }
}
