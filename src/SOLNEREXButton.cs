/*
 * Mesh-based button that derives one of four states from its enabled flag and from pointer hover
 * and press, which it learns through listeners registered on its transform. Each state is shown by
 * shifting the material's texture offset. State changes dispatch ButtonStateChanged. Left clicks
 * dispatch ButtonClicked or ButtonDoubleClicked, or DisabledButtonClicked while the button is
 * disabled. Visibility drives the renderer, an optional label and a collider. Start in play mode
 * caches the per-instance material and registers the listeners; teardown removes the listeners and
 * destroys that material.
 */
using System;
using solnerex.core.events;
using solnerex.core.input.ui.button;
using UnityEngine;
using Object=UnityEngine.Object;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class SOLNEREXButton : MonoBehaviour, IStyleableButton, IDisposable, IFourStateButton
{
	/// <summary>
	/// Texture offsets per state: Up has none, Over is shifted half a texture in y, Down half in x,
	/// and Disabled half in both.
	/// </summary>
	private static Vector2 OffsetUp       = Vector2.zero;
	private static Vector2 OffsetOver     = new Vector2(0.0f, 0.5f);
	private static Vector2 OffsetDown     = new Vector2(0.5f, 0.0f);
	private static Vector2 OffsetDisabled = new Vector2(0.5f, 0.5f);

	public bool ConsumeClicks = true;
	[SerializeField, HideInInspector]
	private string _UpStyleOverride = null;
	[SerializeField, HideInInspector]
	private string _OverStyleOverride = null;
	[SerializeField, HideInInspector]
	private string _DownStyleOverride = null;
	[SerializeField, HideInInspector]
	private string _DisabledStyleOverride = null;
	private ButtonStates _state = ButtonStates.Up;
	[ExposeProperty]
	public string UpStyleOverride { get { return _UpStyleOverride; } set { if (_UpStyleOverride != value) _UpStyleOverride = value; } }
	[ExposeProperty]
	public string OverStyleOverride { get { return _OverStyleOverride; } set { if (_OverStyleOverride != value) _OverStyleOverride = value; } }
	[ExposeProperty]
	public string DownStyleOverride { get { return _DownStyleOverride; } set { if (_DownStyleOverride != value) _DownStyleOverride = value; } }
	[ExposeProperty]
	public string DisabledStyleOverride { get { return _DisabledStyleOverride; } set { if (_DisabledStyleOverride != value) _DisabledStyleOverride = value; } }
	/// <summary>
	/// Only a real change redraws and dispatches ButtonStateChanged, so repeated updateState calls
	/// that give the same result do nothing.
	/// </summary>
	public ButtonStates State { get { return _state; } protected set { if (_state != value) { _state = value; updateDisplay(); this.DispatchEvent(new ButtonStateChanged(this)); } } }
    Vector3 IDWDElement.Size
    {
        get
        {
			// In play mode meshFilter.mesh returns the instance copy Unity makes on first access.
			// Otherwise the shared mesh is measured, and no mesh at all reports zero size.
			if (Application.isPlaying && meshFilter.mesh != null) return meshFilter.mesh.bounds.size;
			else if (meshFilter.sharedMesh != null) return meshFilter.sharedMesh.bounds.size;
			else return Vector3.zero;
		}
    }
#region properties
	[SerializeField, HideInInspector]
	private string _text;
	[SerializeField, HideInInspector]
	private bool _show = true;
	[SerializeField, HideInInspector]
	private bool _enabled = true;
	[SerializeField, HideInInspector]
	private bool _colliderAutoDisable = false;
	[SerializeField, HideInInspector]
	private MonoBehaviour _label;

	[ExposeProperty]
	public string Text { get { return _text; } set { if (_text != value) { _text = value; if (Label.Exists()) Label.Text = Text; } } }
	[ExposeProperty]
	public virtual bool Show { get { return _show; } set { if (_show != value) { _show = value; updateShown(); } } }
	[ExposeProperty]
	public bool ButtonEnabled { get { return _enabled; } set { if (_enabled != value) { _enabled = value; updateState(); } } }
	[ExposeProperty]
	public bool ColliderAutoDisable { get { return _colliderAutoDisable; } set { if (_colliderAutoDisable != value) { _colliderAutoDisable = value; updateDisplay(); } } }
	/// <summary>
	/// The label is held in a serialized MonoBehaviour field, so an ITextRenderer that is not a
	/// MonoBehaviour is stored as null. A newly set label immediately receives the current text and
	/// visibility.
	/// </summary>
	public ITextRenderer Label { get { return _label as ITextRenderer; } set { if (_label != value as MonoBehaviour) { _label = value as MonoBehaviour; if (Label.Exists()) { Label.Text = Text; updateShown(); } } } }
	[ExposeProperty]
	public string ClickSound { get; set; }
	
#endregion properties
	
	/// <summary>
	/// Priority order: disabled wins, then a pointer outside gives Up, then a held press gives
	/// Down, otherwise Over. For example, pressing and then dragging outside gives Up, not Down.
	/// </summary>
	private void updateState()
	{
		if (!ButtonEnabled) State = ButtonStates.Disabled;
		else if (!mouseWithin) State = ButtonStates.Up;
		else if (mouseDown) State = ButtonStates.Down;
		else State = ButtonStates.Over;
	}

	private void updateDisplay()
	{
		// Texture and collider changes apply only in play mode, where Start has cached the
		// material.
		if (Application.isPlaying)
		{
			var renderer = GetComponent<Renderer>();
			if (renderer != null && cachedMaterial != null)
			{
				Vector2 offset;
				switch (State)
				{
					case ButtonStates.Disabled: offset = OffsetDisabled; break;
					case ButtonStates.Down: offset = OffsetDown; break;
				    default:
					case ButtonStates.Up: offset = OffsetUp; break;
					case ButtonStates.Over: offset = OffsetOver; break;
				}
				cachedMaterial.mainTextureOffset = offset;
			}
			updateCollider();
		}
	}

	private void updateCollider()
	{
		var collider = GetComponent<Collider>();
		// A missing collider is added as a MeshCollider the first time visibility or display is
		// refreshed.
		if (collider == null)
			collider = gameObject.AddComponent<MeshCollider>();
			
		bool enabled;
		// With ColliderAutoDisable set, a disabled button also turns its collider off; otherwise
		// only hiding turns it off.
		if (ColliderAutoDisable)
		    enabled = Show && State != ButtonStates.Disabled;
		else
		    enabled = Show;
		    
		collider.enabled = enabled;
	}
	
	private bool mouseWithin
	{
		get { return _mouseWithin; }
		set { if (_mouseWithin != value) { _mouseWithin = value; updateState(); } }
	}

	private bool mouseDown
	{
		get { return _mouseDown; }
		set { if (_mouseDown != value) { _mouseDown = value; updateState(); } }
	}

	/// <summary>
	/// Only the left button marks a press, but when ConsumeClicks is set, events from any button
	/// stop bubbling.
	/// </summary>
	private void HandleMouseDown(MouseDownEvent evt)
	{
		if (evt.Button == MouseButton.LEFT)
		    mouseDown = true;
		if (ConsumeClicks)
		    evt.StopBubbling();
	}
	
	private void HandleMouseUp(MouseUpEvent evt)
	{
		// Any release clears the press flag. Only a left-button MouseClickEvent counts as a click,
		// and its DoubleClickEvent subtype is reported as a double click.
		mouseDown = false;
		
		if (evt is MouseClickEvent)
		    if (evt.Button == MouseButton.LEFT)
			    click(evt is DoubleClickEvent);

		if (ConsumeClicks)
		    evt.StopBubbling();
	}
	
    [ExposeMethod(Flags = ExposeMethodAttribute.Flag.DisabledInEditMode)]
	public void Click() { click(false); }
	private void click(bool isDoubleClick)
	{
		// Any click while disabled, single or double, dispatches DisabledButtonClicked instead.
		if (ButtonEnabled)
		    if (isDoubleClick) this.DispatchEvent(new ButtonDoubleClicked(this));
			else this.DispatchEvent(new ButtonClicked(this));
		else
		    this.DispatchEvent(new DisabledButtonClicked(this));
	}
	
	private void HandleMouseEntered()
	{
		mouseWithin = true;
	}

	private void HandleMouseExited()
	{
		mouseWithin = false;
	}
	
	protected virtual void Start()
	{
		if (Application.isPlaying)
		{
			var renderer = GetComponent<Renderer>();
			// renderer.material gives this button its own material copy, so offset changes do not
			// affect other buttons. Dispose destroys that copy.
			cachedMaterial = renderer.material;
	
			transform.AddListener<MouseEnteredEvent>(HandleMouseEntered);
			transform.AddListener<MouseExitedEvent>(HandleMouseExited);
			transform.AddListener<MouseUpEvent>(HandleMouseUp);
			transform.AddListener<MouseDownEvent>(HandleMouseDown);
			
			// If the computed state is still Up, the State setter does nothing, so updateDisplay
			// below does the first redraw.
			updateState();
		}
		updateShown();
		updateDisplay();
	}
	
	private void updateShown()
	{
		if (Label.Exists()) Label.Show = Show;
		var renderer = GetComponent<Renderer>();
		if (renderer != null) renderer.enabled = Show;
		updateCollider();
	}
	
	private Material cachedMaterial = null;
	private bool isDestroyed = false, isDisposed = false;
	
	/// <summary>
	/// isDestroyed is set first so that Dispose does not destroy a component Unity is already
	/// destroying.
	/// </summary>
	protected virtual void OnDestroy()
	{
		isDestroyed = true;

		transform.RemoveListener<MouseEnteredEvent>(HandleMouseEntered);
		transform.RemoveListener<MouseExitedEvent>(HandleMouseExited);
		transform.RemoveListener<MouseUpEvent>(HandleMouseUp);
		transform.RemoveListener<MouseDownEvent>(HandleMouseDown);
		
		((IDisposable)this).Dispose();
	}
	
	protected virtual void dispose() {}
	
	void IDisposable.Dispose()
	{
		// An explicit Dispose destroys this component, whose OnDestroy calls back here. isDisposed
		// turns that second call into a no-op.
		if (!isDisposed)
	    {
		    isDisposed = true;

		    // The finally block releases the material and the component even if a subclass's
		    // dispose throws.
		    try { dispose(); }
		    finally
		    {
				if (cachedMaterial != null) GameObjectUtil.Destroy(cachedMaterial);
				if (GameObjectUtil.Exists(this) && !isDestroyed)
					GameObjectUtil.Destroy(this);
		    }
			
			if (Application.isPlaying) this.DispatchEvent(new SOLNEREXElementDestroyed());
		}
	}
	
	private bool _mouseWithin = false, _mouseDown = false;
#region mesh stuff
	GameObject IGameObject.gameObject { get { return gameObject; } }
	Transform IGameObject.transform { get { return transform; } }

	private MeshFilter _meshFilter = null;
	private MeshFilter meshFilter
	{
		get
		{
			return _meshFilter != null ? _meshFilter : _meshFilter = GameObjectUtil.GetComponentOrThrow<MeshFilter>(gameObject);
		}
	}
	
#endregion mesh stuff
}

public class ButtonClicked : SOLNEREXEvent
{
	public readonly IDWDButton Button;
	
	public ButtonClicked(IDWDButton button)
	{
		this.Button = button;
	}
}

public class ButtonDoubleClicked : ButtonClicked
{
    public ButtonDoubleClicked(IDWDButton button) : base(button) { }
}

public class DisabledButtonClicked : SOLNEREXEvent
{
	public readonly IDWDButton Button;
	
	public DisabledButtonClicked(IDWDButton button)
	{
		this.Button = button;
	}
}

public class ButtonStateChanged : SOLNEREXEvent
{
	public readonly IDWDButton Button;
	
	public ButtonStateChanged(IDWDButton button)
	{
		this.Button = button;
	}
}
