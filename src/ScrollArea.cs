/*
 * Shows a region of content through a child viewport with optional horizontal and vertical scroll
 * bars. An orthographic scroll camera renders the content, and the viewport, bars and camera are
 * found or created lazily by their getters. Start subscribes to the viewport, the bars, mouse
 * enter and exit, and the scrollable element; OnDestroy removes the same listeners. updateDisplay
 * reruns the layout whenever size, padding, anchor, visibility or the content bounds change.
 * Scroll position is kept in step both ways, from the viewport to the bar percents and from each
 * bar back to the viewport.
 */
using UnityEngine;
using solnerex.core.events;

public class ScrollArea : MonoBehaviour, IDWDSizableElement, IHideable {
	[SerializeField]
	private Material ViewportMaterialOverride;
	private bool _MouseWheelActive;
	[SerializeField, HideInInspector]
	private float _MouseWheelSensitivity = 10;
	[SerializeField, HideInInspector]
	private MouseWheelBehaviors _MouseWheelBehavior;
	[SerializeField, HideInInspector]
	private bool _show = true;
	[SerializeField, HideInInspector]
	private Vector2 _size = Vector2.zero;
	private bool _ScrollActive;
	private OrthoScrollCamera _cam;
	public Mesh ViewportMesh;
	private Viewport _viewport;
	public ScrollBarView hScrollPrefab;
	private ScrollBarView _hScroll;
	public ScrollBarView vScrollPrefab;
	private ScrollBarView _vScroll;
	[SerializeField, HideInInspector]
	private TextAnchor _scrollAreaAnchor;
	[SerializeField, HideInInspector]
	private Vector2 _stepSize = new Vector2(0.1f, 0.1f);
	[SerializeField, HideInInspector]
	private float _ScrollBarPadding;
	[SerializeField]
	private float ViewportScale = 1;
	/// <summary>
	/// Holds the last content bounds used for layout, so Update only relays out when the bounds
	/// differ.
	/// </summary>
	private Bounds cachedBounds;
	/// <summary>
	/// Once set, stops the Viewport, hScroll and vScroll getters from creating children during
	/// teardown.
	/// </summary>
	private bool isDestroyed;
	[SerializeField, HideInInspector]
	private MonoBehaviour _scrollableArea;
	public MonoBounds ScrollableBounds;
	private bool mouseOver;

	public float Scale {
		get {
			return ViewportScale;
		}
	}

	[ExposeProperty]
	public float ScrollBarPadding {
		get {
			return _ScrollBarPadding;
		}
		set {
			if (this.ScrollBarPadding != value) {
				_ScrollBarPadding = value;
				updateDisplay();
			}
		}
	}
	[ExposeProperty]
	public Vector2 Size {
		get {
			return _size;
		}
		set {
			// An approximate comparison skips relayout on tiny float differences.
			if (!VectorUtil.Approximately(_size, value)) {
				_size = value;
				updateDisplay();
			}
		}
	}
	[ExposeProperty]
	public MouseWheelBehaviors MouseWheelBehavior {
		get {
			return _MouseWheelBehavior;
		}
		set {
			if (_MouseWheelBehavior != value) {
				_MouseWheelBehavior = value;
			}
		}
	}
	[ExposeProperty]
	public float MouseWheelSensitivity {
		get {
			return _MouseWheelSensitivity;
		}
		set {
			if (_MouseWheelSensitivity != value) {
				_MouseWheelSensitivity = value;
			}
		}
	}
	[ExposeProperty]
	public TextAnchor ScrollAreaAnchor {
		get {
			return _scrollAreaAnchor;
		}
		set {
			if (this.ScrollAreaAnchor != value) {
				_scrollAreaAnchor = value;
				updateDisplay();
			}
		}
	}

	public bool MouseWheelActive {
		get {
			return _MouseWheelActive;
		}
		protected set {
			// Each change reruns updateActive, so ScrollActive follows the wheel state.
			if (this.MouseWheelActive != value) {
				_MouseWheelActive = value;
				updateActive();
			}
		}
	}

	[ExposeProperty]
	public Vector2 StepSize {
		get {
			return _stepSize;
		}
		set {
			if (!VectorUtil.Approximately(this.StepSize, value)) {
				_stepSize = value;
			}
		}
	}

	public Vector2 Scroll {
		get {
			return Viewport.Scroll;
		}
		set {
			Viewport.Scroll = value;
		}
	}


	public bool ScrollActive {
		get {
			return _ScrollActive;
		}
		protected set {
			// The event is sent only on a real change, even though Update writes MouseWheelActive
			// every frame.
			if (ScrollActive != value) {
				_ScrollActive = value;
				this.DispatchEvent(new ScrollActiveChanged(this));
			}
		}
	}
	
	Vector3 IDWDElement.Size {
		get {
			return (Vector3)Size * this.ViewportScale;
		}
	}
	Vector3 IDWDSizableElement.Size {
		get {
			return (Vector3)Size * this.ViewportScale;
		}
		// Converts a scaled size back to unscaled Size; for example, with scale 2, (400, 200)
		// becomes (200, 100). A zero scale passes the value through instead of dividing by zero.
		set {
			Debug.LogWarning("Scale should be set via ScrollArea.Size, not IDWDSizeableElement.Size");
			
			if (this.ViewportScale == 0) {
				this.Size = (Vector2)value;
			}
			else {
				this.Size = (Vector2)value * (1 / this.ViewportScale);
			}
		}
	}

	[ExposeProperty]
	public bool Show {
		get {
			return _show;
		}
		set {
			if(_show != value) {
				_show = value;
				updateDisplay();
			}
		}
	}

	protected virtual void OnDestroy () {
		// Set first so that the lazy getters used below return what exists and build nothing new.
		isDestroyed = true;
		if(GameObjectUtil.Exists(_cam)) {
			Destroy(cam.gameObject);
		}
		
		Viewport.RemoveListener<ViewportChanged>(handleViewportChanged);
		
		hScroll.RemoveListener<ScrollBarView.PercentChanged>(handleHScrollChanged);
		hScroll.RemoveListener<ScrollBarView.ActiveChanged>(updateActive);
		hScroll.RemoveListener<ScrollBarView.Increment>(hScrollIncrement);
		hScroll.RemoveListener<ScrollBarView.Decrement>(hScrollDecrement);

		vScroll.RemoveListener<ScrollBarView.PercentChanged>(handleVScrollChanged);
		vScroll.RemoveListener<ScrollBarView.ActiveChanged>(updateActive);
		vScroll.RemoveListener<ScrollBarView.Increment>(vScrollIncrement);
		vScroll.RemoveListener<ScrollBarView.Decrement>(vScrollDecrement);
		
		base.transform.RemoveListener<MouseEnteredEvent>(handleMouseEnter);
		base.transform.RemoveListener<MouseExitedEvent>(handleMouseExit);

		if (GameObjectUtil.Exists(ScrollableArea)) {
			ScrollableArea.transform.RemoveListener<SOLNEREXElementChanged>(updateDisplay);
		}
		
		this.DispatchEvent(new SOLNEREXElementDestroyed());
	}

	protected virtual void Start () {
		// Listeners are attached before the first layout, so later viewport and bar changes reach
		// the handlers.
		Viewport.AddListener<ViewportChanged>(handleViewportChanged);
		
		hScroll.AddListener<ScrollBarView.PercentChanged>(handleHScrollChanged);
		hScroll.AddListener<ScrollBarView.ActiveChanged>(updateActive);
		hScroll.AddListener<ScrollBarView.Increment>(hScrollIncrement);
		hScroll.AddListener<ScrollBarView.Decrement>(hScrollDecrement);

		vScroll.AddListener<ScrollBarView.PercentChanged>(handleVScrollChanged);
		vScroll.AddListener<ScrollBarView.ActiveChanged>(updateActive);
		vScroll.AddListener<ScrollBarView.Increment>(vScrollIncrement);
		vScroll.AddListener<ScrollBarView.Decrement>(vScrollDecrement);

		updateDisplay();
		
		base.transform.AddListener<MouseEnteredEvent>(handleMouseEnter);
		base.transform.AddListener<MouseExitedEvent>(handleMouseExit);

		if (GameObjectUtil.Exists(ScrollableArea)) {
			ScrollableArea.transform.AddListener<SOLNEREXElementChanged>(updateDisplay);
		}
	}

	protected virtual void Update () {
		// Pushes the bounds to the camera every frame; reading cam also recreates the camera if it
		// is gone.
		this.cam.ScrollableBounds = this.ScrollableBounds;

		bool anyActive = false, vScrollActive = false, hScrollActive = false;
		
		// Only the YElseX behaviour picks a bar: the vertical one if present, otherwise the
		// horizontal one.
		if(mouseOver && Input.GetAxis("Mouse ScrollWheel") != 0) {
			switch(MouseWheelBehavior) {
				case MouseWheelBehaviors.YElseX:
					if(vScroll != null) {
						vScrollActive = true;
					}
					else if(hScroll != null) {
						hScrollActive = true;
					}
					break;
				case MouseWheelBehaviors.NONE:
					vScrollActive = false;
					hScrollActive = false;
					break;
			}
		}

		// A positive wheel axis decrements, so rolling forward lowers the percent. With axis 0.1
		// and sensitivity 10, steps is 1, and the vertical percent drops by StepSize.y, so 0.1 by
		// default.
		bool decrement = Input.GetAxis("Mouse ScrollWheel") > 0;
		float steps = Mathf.Abs(Input.GetAxis("Mouse ScrollWheel")) * MouseWheelSensitivity;
		
		if(vScrollActive) {
			anyActive = true;

			if(decrement) {
				vScrollDecrement(steps);
			}
			else {
				vScrollIncrement(steps);
			}
		}
		if(hScrollActive) {
			anyActive = true;

			if(decrement) {
				hScrollDecrement(steps);
			}
			else {
				hScrollIncrement(steps);
			}
		}
		
		// Written every frame, so it falls back to false on frames without wheel input.
		this.MouseWheelActive = anyActive;

		// Catches content growing or shrinking without an event, such as a change in
		// ScrollableBounds.
		if (this.cachedBounds != this.Scrollable) {
			this.cachedBounds = this.Scrollable;
			updateDisplay();
		}
	}
	
	/// <summary>
	/// Copies viewport scroll into the bars, x to horizontal and y to vertical; a missing bar is
	/// skipped.
	/// </summary>
	private void handleViewportChanged() {
		if(hScroll != null) {
			hScroll.Percent = this.Viewport.Scroll.x;
		}
		if(vScroll != null) {
			vScroll.Percent = this.Viewport.Scroll.y;
		}
	}

	private void handleHScrollChanged() {
		// Only the x component is replaced, so vertical scroll is kept.
		Vector2 vpScroll = this.Viewport.Scroll;
		vpScroll.x = hScroll.Percent;
		this.Viewport.Scroll = vpScroll;
	}
	
	private void handleVScrollChanged() {
		Vector2 vpScroll = this.Viewport.Scroll;
		vpScroll.y = vScroll.Percent;
		this.Viewport.Scroll = vpScroll;
	}

	protected virtual void updateDisplay() {		
		// Does nothing in edit mode, or while no viewport exists or can be made.
		if(Application.isPlaying && this.Viewport != null) {
			Vector2 viewportSize = Size;
			
			this.Viewport.Show = this.Show;
			this.Viewport.ScrollAreaAnchor = this.ScrollAreaAnchor;
			
			// The order matters: the bar thickness is removed first, the viewport is placed from
			// what is left, and the bars are then placed beside it.
			viewportSize = updateScrollbarVisibility(viewportSize);

			Vector3 viewportPos = updateViewport(viewportSize);

			updateScrollbarTransforms(viewportSize, viewportPos);
		}
	}

	private Vector2 updateScrollbarVisibility(Vector2 viewportSize) {
		if(hScroll != null) {
			if(hScroll.Size.x != 0) {
				// A horizontal bar's Size.x is its thickness, because it is turned 90 degrees
				// later. With height 200, thickness 20 and padding 5, the viewport height is 175.
				viewportSize.y -= (hScroll.Size.x + ScrollBarPadding);
			}
			hScroll.Show = this.Show;
		}
		if(vScroll != null) {
			if(vScroll.Size.x != 0) {
				viewportSize.x -= (vScroll.Size.x + ScrollBarPadding);
			}
			vScroll.Show = this.Show;
		}
		
		return viewportSize;
	}
	
	private void updateScrollbarTransforms(Vector2 viewportSize, Vector3 viewportPos) {
		if(hScroll != null) {
			// Shown only when this area is shown, the content is wider than the viewport, and the
			// bar length exceeds its minimum. This overrides the Show set in
			// updateScrollbarVisibility.
			hScroll.Show = this.Show && this.Viewport.Size.x < Scrollable.size.x && hScroll.Size.y > hScroll.MinSize.y;
			
			// Bar length is set to the viewport width; thickness is kept.
			hScroll.Size = new Vector2(hScroll.Size.x, viewportSize.x);
			
			GameObjectUtil.ToIdentityTransform(hScroll.transform);
			
			Vector3 hScrollPos = viewportPos;
			// Puts the bar's centre line at the bottom edge: with height 200 and thickness 20, y
			// is -90.
			hScrollPos.y = (this.Size.y - hScroll.Size.x) / -2;
			
			hScrollPos.Scale(this.Viewport.transform.localScale);

			hScroll.transform.localPosition = hScrollPos;
			// Turns the vertical bar prefab to lie horizontally.
			hScroll.transform.localEulerAngles = new Vector3(0, 0, 90);
			hScroll.transform.localScale = this.Viewport.transform.localScale;
			
			// Keeps the bar on this object's layer so the same cameras see it.
			GameObjectUtil.SetLayerRecursively(hScroll.gameObject, this.gameObject.layer);
		}
		if(vScroll != null) {
			vScroll.Show = this.Show && this.Viewport.Size.y < Scrollable.size.y && vScroll.Size.y > vScroll.MinSize.y;
			
			vScroll.Size = new Vector2(vScroll.Size.x, viewportSize.y);
			
			GameObjectUtil.ToIdentityTransform(vScroll.transform);
			
			Vector3 vScrollPos = viewportPos;
			// Puts the bar at the right edge: with width 300 and thickness 20, x is 140.
			vScrollPos.x = (this.Size.x - vScroll.Size.x) /2;
			
			// Positions are in unscaled units, so they are scaled to match the viewport.
			vScrollPos.Scale(this.Viewport.transform.localScale);

			vScroll.transform.localPosition = vScrollPos;
			vScroll.transform.localScale = this.Viewport.transform.localScale;
			
			GameObjectUtil.SetLayerRecursively(vScroll.gameObject, this.gameObject.layer);
		}
	}
	
	private Vector3 updateViewport(Vector2 viewportSize) {
		this.Viewport.Size = viewportSize;
		
		GameObjectUtil.ToIdentityTransform(this.Viewport.transform);

		Vector3 vpPos = Vector3.zero;
		// Shifts the viewport left and up by half the room left for the bars. With Size (300, 200)
		// and viewport (275, 175), the position is (-12.5, 12.5), which leaves the gaps at the
		// right and bottom.
		vpPos.x = -(this.Size.x - viewportSize.x) / 2;
		vpPos.y = (this.Size.y - viewportSize.y) /2;
		this.Viewport.transform.localPosition = vpPos;
		
		this.Viewport.transform.localScale = this.ViewportScale.ToV3();
		return vpPos;
	}

	/// <summary>
	/// The parameterless overloads serve as bar Increment and Decrement listeners, each moving one
	/// step.
	/// </summary>
	private void hScrollIncrement() {
		hScrollIncrement(1);
	}

	protected virtual void hScrollIncrement(float steps) {
		if(this.hScroll != null) {
			// Adds StepSize.x times steps to the bar percent; the bar's change event then moves
			// the viewport.
			this.hScroll.Percent += (this.StepSize.x * steps);
		}
	}

	private void hScrollDecrement() {
		hScrollDecrement(1);
	}

	protected virtual void hScrollDecrement(float steps) {
		if(this.hScroll != null) {
			this.hScroll.Percent -= (this.StepSize.x * steps);
		}
	}

	private void vScrollIncrement() {
		vScrollIncrement(1);
	}

	protected virtual void vScrollIncrement(float steps) {
		if(this.vScroll != null) {
			this.vScroll.Percent += (this.StepSize.y * steps);
		}
	}
	
	private void vScrollDecrement() {
		vScrollDecrement(1);
	}

	protected virtual void vScrollDecrement(float steps) {
		if(this.vScroll != null) {
			this.vScroll.Percent -= (this.StepSize.y * steps);
		}
	}
	
	private void handleMouseEnter() {
		this.mouseOver = true;
	}

	private void handleMouseExit() {
		this.mouseOver = false;
	}
	
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void OnDrawGizmosSelected() {
		GizmosUtil.DrawWireCube(this, Color.blue);
	}

	private void updateActive() {
		// True while the wheel was used this frame or either bar reports Active.
		this.ScrollActive = this.MouseWheelActive ||
			(this.hScroll != null && this.hScroll.Active)
				|| (this.vScroll != null && this.vScroll.Active);
	}
	
	/// <summary>
	/// Sent by this area when ScrollActive changes, carrying the area that changed.
	/// </summary>
	public class ScrollActiveChanged : SOLNEREXEvent {
		public readonly ScrollArea ScrollArea;
		
		public ScrollActiveChanged(ScrollArea scrollArea) {
			this.ScrollArea = scrollArea;
		}
	}
	
	public enum MouseWheelBehaviors {
		/// <summary>
		/// YElseX scrolls vertically when a vertical bar exists and horizontally otherwise; NONE
		/// ignores the wheel.
		/// </summary>
		YElseX, NONE
	}
	
	private IDWDElement scrollableArea {
		get {
			return _scrollableArea as IDWDElement;
		}
	}
	
	[ExposeProperty]
	public virtual IDWDElement ScrollableArea {
		get {
			return _scrollableArea as IDWDElement;
		}
		set {
			// A value that is not a MonoBehaviour is stored as null.
			if(_scrollableArea as IDWDElement != value) {
				_scrollableArea = value as MonoBehaviour;
				
				// The camera is only touched while playing, since reading cam would create one.
				if(Application.isPlaying) {
					cam.ScrollableArea = scrollableArea;
				}
			}
		}
	}

	public bool CanScrollX() {
		// Compares only the explicit bounds with the unscaled Size; without them, neither axis
		// scrolls.
		if(ScrollableBounds == null) {
			return false;
		}
		
		return ScrollableBounds.Size.x > this.Size.x;
	}

	public bool CanScrollY() {
		if(ScrollableBounds == null) {
			return false;
		}
		
		return ScrollableBounds.Size.y > this.Size.y;
	}

	public Bounds Scrollable {
		get {
			// The explicit bounds come first, then the element's size centred at the origin, and
			// otherwise an empty Bounds.
			if(ScrollableBounds != null) {
				return ScrollableBounds.Bounds;
			}
			else if (scrollableArea.Exists()) {
				return new Bounds(Vector3.zero, scrollableArea.Size);
			}
			else {
				return new Bounds();
			}
		}
	}

	private OrthoScrollCamera cam {
		get {
			// Builds the camera at ViewportDepth on first use or after it is destroyed, and gives
			// it the current viewport and content.
			if (!GameObjectUtil.Exists(_cam)) {
				_cam = ViewportManager.CreateCamera<OrthoScrollCamera>(ViewportDepth);
				_cam.Viewport = Viewport;
				_cam.ScrollableArea = ScrollableArea;
			}
			
			return _cam;
		}
	}
	public float ViewportDepth = 10;

	public Viewport Viewport {
		get {
			// When not playing, or after destruction, this returns whatever is cached, which may
			// be null.
			if(Application.isPlaying && !isDestroyed && !GameObjectUtil.Exists(_viewport)) {
				// An existing child named viewport is reused before a new one is built.
				_viewport = GameObjectUtil.GetComponentByPathOrSilence<Viewport>(transform, "viewport");

				if(!_viewport.Exists()) {
					// The new object gets the collider, renderer, filter and Viewport components
					// together, then takes this object's layer.
					GameObject vpGo = new GameObject("viewport", new System.Type[] { typeof(MeshCollider), typeof(MeshRenderer), typeof(MeshFilter), typeof(Viewport) });
					GameObjectUtil.ParentToAndZero(vpGo, transform);
					
					vpGo.layer = this.gameObject.layer;
					
					_viewport = vpGo.GetComponent<Viewport>();
					
					Viewport.MaterialOverride = ViewportMaterialOverride;
					
					// Falls back to the UnitQuad mesh from Resources when no mesh is assigned.
					if (ViewportMesh != null) {
						_viewport.Mesh = ViewportMesh;
					}
					else {
						//use UnitQuad in Resources/Mesh
						var quad = Resources.Load("Mesh/UnitQuad") as Mesh;
						_viewport.Mesh = quad;
					}
					
					// Points an existing camera at the new viewport.
					cam.Viewport = Viewport;
				}
			}
			
			return _viewport ;
		}
	}
	
	public Vector3 ViewportSize {
		get {	
			return this.Viewport.Exists() ? (Vector3)this.Viewport.Size : Vector3.zero;
		}
	}

	protected ScrollBarView hScroll {
		get {
			// Looks for a child named hScroll and otherwise clones the prefab. It stays null when
			// neither exists, and callers check for that.
			if(Application.isPlaying && !this.isDestroyed && _hScroll == null) {
				_hScroll = GameObjectUtil.GetComponentByPathOrSilence<ScrollBarView>(transform, "hScroll");

				if(!_hScroll.Exists() && hScrollPrefab != null) {
					_hScroll = Instantiate(hScrollPrefab);
					GameObjectUtil.ParentToAndZero(_hScroll.transform, this.transform);
				}
			}

			return _hScroll;
		}
	}

	protected ScrollBarView vScroll {
		get {
			// Same lookup as hScroll, using a child named vScroll and its prefab.
			if(Application.isPlaying && !this.isDestroyed && _vScroll == null) {
				_vScroll = GameObjectUtil.GetComponentByPathOrSilence<ScrollBarView>(transform, "vScroll");

				if(!_vScroll.Exists() && vScrollPrefab != null) {
					_vScroll = Instantiate(vScrollPrefab);
					GameObjectUtil.ParentToAndZero(_vScroll.transform, this.transform);
				}
			}
			
			return _vScroll;
		}
	}
	
	public void scrollRelative(Vector2 relative) {

		Vector2 newScroll = Scroll;
		
		// A content offset is turned into a scroll fraction of the overflow on each axis. For
		// example, with content 400 wide in an area 200 wide, 20 units gives 0.1 before dividing
		// by the scale. When the content is no larger than the area, that axis does not scroll.
		float percentageX = Scrollable.size.x > Size.x ? relative.x / (Scrollable.size.x - Size.x) : 0;
		float percentageY = Scrollable.size.y > Size.y ? relative.y / (Scrollable.size.y - Size.y) : 0;
		
		// With scale 2, a fraction of 0.1 moves the scroll by 0.05.
		newScroll.x += percentageX / ViewportScale;
		newScroll.y += percentageY / ViewportScale;
		
		Scroll = newScroll;
	}

	GameObject IGameObject.gameObject {
		get {
			return this.gameObject;
		}
	}
	Transform IGameObject.transform {
		get {
			return this.transform;
		}
	}
}
