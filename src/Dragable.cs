/*
 * Makes an object a slider handle that the left mouse drags along the segment between two points
 * in its parent's local space, holding its place as a percent clamped between a minimum and
 * maximum. A left mouse down, when DragEnabled is set, marks it active, looks for the camera whose
 * current mouse hit lies under this object, and starts a coroutine that each frame projects the
 * mouse onto the segment in screen pixels and sets Percent. A left mouse up stops it. Changes to
 * Active and the three percent values dispatch a Changed bubble event from the transform, and
 * percent or bound changes move the object through updateDisplay.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.events;

public class Dragable : MonoBehaviour {

    /// <summary>
    /// Bubble event sent from the handle's transform when Active, Percent, MinimumPercent or
    /// MaximumPercent changes; listeners read the handle from its Dragable field.
    /// </summary>
    public class Changed : BubbleEvent {

        public readonly Dragable Dragable; 

        public Changed(Dragable dragable) {
            Dragable = dragable;
        }
    }

    private bool _Active = false;

    /// <summary>
    /// Ends of the drag track in the parent's local space: Percent 0 places the object at
    /// LocalBound1 and 1 at LocalBound2.
    /// </summary>
    private Vector3 _localBound1 = Vector3.zero;

    public Vector3 LocalBound1 {
        get {
            return _localBound1;
        }
        set {
            if (_localBound1 != value) {
                _localBound1 = value;
                updateDisplay();
            }
        }
    }

    private Vector3 _localBound2 = Vector3.zero;

    public Vector3 LocalBound2 {
        get {
            return _localBound2;
        }
        set {
            if (_localBound2 != value) {
                _localBound2 = value;
                updateDisplay();
            }
        }
    }

    /// <summary>
    /// When false, mouse down is ignored, but mouse up still ends a drag that is already running.
    /// </summary>
    public bool DragEnabled {get;set;}

    protected virtual void Awake() {
        transform.AddListener<MouseDownEvent>(handleMouseDown);
        transform.AddListener<MouseUpEvent>(handleMouseUp);
    }

    protected virtual void OnDestroy() {
        transform.RemoveListener<MouseDownEvent>(handleMouseDown);
        transform.RemoveListener<MouseUpEvent>(handleMouseUp);
    }
    
    public bool Active {
        get {
            return _Active;
        }
        // Changed is dispatched only on a real change, so repeated mouse ups send no extra events.
        protected set {
            if (Active != value) {
                _Active = value;
                transform.DispatchEvent(new Changed(this));
            }
        }
    }

    private void handleMouseDown(MouseDownEvent evt) {

        if (! DragEnabled) {
            return;
        }

        if (evt.Button != MouseButton.LEFT) {
            return;
        }

        Active = true;
        // Stops any earlier drag coroutine so that only one runs at a time.
        StopAllCoroutines();
        hitCamera = null;
        // Takes the first current hit that lies under this transform; if none matches, hitCamera
        // stays null and the coroutine's first step ends the drag.
        foreach (CameraRaycastHit collision in MouseManager.CurrentCollisions.Data) {
            if (collision.Hit.transform.IsVisualChildOf(transform)) {
                hitCamera = collision.Camera;
                break;
            }
        }
        StartCoroutine(StartDrag());

    }

    private void handleMouseUp(MouseUpEvent evt) {

        if (evt.Button != MouseButton.LEFT) {
            return;
        }
        Active = false;
        StopAllCoroutines();
        
    }

    [SerializeField]
    [HideInInspector]
    private float _minimumPercent;

    [ExposeProperty]
    public float MinimumPercent {
        get {
            return _minimumPercent;
        }
        set {
            // Clamped to 0..1 before comparing, so setting 2 stores 1.
            float val = value.Clamp01();
            if (_minimumPercent != val) {
                _minimumPercent = val;
                updateDisplay();
                transform.DispatchEvent(new Changed(this));
            }
        }
    }

    [SerializeField]
    [HideInInspector]
    private float _maximumPercent = 1;

    [ExposeProperty]
    public float MaximumPercent {
        get {
            return _maximumPercent;
        }
        set {
            float val = value.Clamp01();
            if (_maximumPercent != val) {
                _maximumPercent = val;
                updateDisplay();
                transform.DispatchEvent(new Changed(this));
            }
        }
    }

    private float _percent;

    /// <summary>
    /// The getter clamps again, so a later change to the limits narrows what is read without
    /// rewriting _percent: _percent 0.9 reads as 0.5 once MaximumPercent is set to 0.5.
    /// </summary>
    public float Percent {
        get {
            return _percent.Clamp(MinimumPercent, MaximumPercent);
        }
        set {
            float val = value.Clamp(MinimumPercent, MaximumPercent);
            if (_percent != val) {
                _percent = val;
                updateDisplay();
                transform.DispatchEvent(new Changed(this));
            }
        }
    }

    private Camera hitCamera;

    /// <summary>
    /// Linear placement between the bounds: with bounds (0,0,0) and (10,0,0) and Percent 0.3,
    /// localPosition becomes (3,0,0).
    /// </summary>
    protected virtual void updateDisplay() {
        transform.localPosition = LocalBound1 + (LocalBound2-LocalBound1)*Percent;
    }

	/// <summary>
	/// Loops once per frame until Active goes false, measuring the mouse along the screen-space
	/// projection of the track.
	/// </summary>
	private IEnumerator StartDrag () {
	    while (Active) {
		
            if (hitCamera == null) {
                Active = false;
            } else {

                // The bounds are local to the parent, so they pass through the parent's
                // TransformPoint before projection; the Vector2 conversion drops the depth.
                Vector2 minBound  = hitCamera.WorldToScreenPoint( transform.parent.TransformPoint(LocalBound1) ); 
                Vector2 maxBound = hitCamera.WorldToScreenPoint( transform.parent.TransformPoint(LocalBound2) );
                Vector2 mouse = Input.mousePosition;

                float axisDistance = Vector2.Distance(minBound, maxBound);


                Vector2 vector = (maxBound-minBound);
                mouse = mouse-minBound;

                // Vector2.Angle is unsigned (0..180 degrees), so the axis itself is rotated by it,
                // and the angle is negated when that leaves the axis with negative x.
                float angle = Mathf.Deg2Rad*Vector2.Angle(vector, Vector2.right);
                
                Vector2 vectorRotated = Vector2.zero;
                vectorRotated.x = Mathf.Cos(angle)*vector.x + Mathf.Sin(angle)*vector.y;
                vectorRotated.y = -Mathf.Sin(angle)*vector.x + Mathf.Cos(angle)*vector.y;
                if (vectorRotated.x < 0) {
                    angle *= -1;
                }

                Vector2 mouseRotated = Vector2.zero;
                mouseRotated.x = Mathf.Cos(angle)*mouse.x + Mathf.Sin(angle)*mouse.y;
                mouseRotated.y = -Mathf.Sin(angle)*mouse.x + Mathf.Cos(angle)*mouse.y;

                float rotatedPercent = 0;

                // mouseRotated.x is the mouse's distance along the axis from the first bound,
                // mapped to 0..1 of axisDistance: an axis of 200 pixels with the mouse 50 along it
                // gives 0.25. When both bounds project to the same pixel, axisDistance is 0 and
                // the first two branches take every value, so the division is never reached.
                if (mouseRotated.x <= 0) {
                    rotatedPercent = 0;
                }
                else if (mouseRotated.x >= axisDistance) {
                    rotatedPercent = 1;
                } else {
                    rotatedPercent = Mathf.Abs(mouseRotated.x/axisDistance);
                }

                // The setter clamps to the limits again, moves the object and dispatches Changed
                // only if the value differs.
                Percent = rotatedPercent;

            }
		 
            
            
            yield return null;
        }
		
	}

    

}
