/*
 * A toggle made from two child buttons: the selected one is shown while Selected is true, and the
 * unselected one otherwise. Clicking the visible child flips Selected, which dispatches
 * SelectedChanged and updates the display. The click, or a double click, is then sent again from
 * this component and its transform. The children are resolved on first access, either by
 * instantiating the SelectedButton or UnselectedButton prefab or by finding a child at a fixed
 * path. Start subscribes to their events and OnDestroy removes those subscriptions. updateDisplay
 * pushes visibility, enabled state, text and style overrides down to the children, and ToggleState
 * combines Selected with the visible child's own state.
 */
using System.Linq;
using UnityEngine;
using solnerex.core.events;
using solnerex.core.input.ui.button;
using solnerex.core.util;

public class ToggleButton : MonoBehaviour, IDWDButton, ITextRenderer
{
	// fields to control the appearance of the label, if ManagedLabels is set to 0:
	[SerializeField]
	[HideInInspector]
	private string _SelectedUpStyleOverride;

	[SerializeField]
	[HideInInspector]
	private string _SelectedOverStyleOverride;

	[SerializeField]
	[HideInInspector]
	private string _SelectedDownStyleOverride;

	[SerializeField]
	[HideInInspector]
	private string _SelectedDisabledStyleOverride;

	[SerializeField]
	[HideInInspector]
	private string _UnselectedUpStyleOverride;

	[SerializeField]
	[HideInInspector]
	private string _UnselectedOverStyleOverride;

	[SerializeField]
	[HideInInspector]
	private string _UnselectedDownStyleOverride;

	[SerializeField]
	[HideInInspector]
	private string _UnselectedDisabledStyleOverride;

	// boolean to skip setting the style values in updateLabelStyle before awakening:
	private bool isAwake = false;

	// string is the text to display by the button.
	[SerializeField]
	[HideInInspector]
	private string _text;

	// which half of the toggle button should manage the given text of the label. If "All", then both the selected and unselected states will use the same text and the style overrides, and therefore look interchangeable. If "SelfOnly", then this button will ignore the given text and instead each state will be considered its own label.
	[SerializeField]
	[HideInInspector]
	private TextResponsibility _managedLabels;

	public enum TextResponsibility
	{
		All, SelfOnly
	}

	/// <summary>
	/// The Selected setter raises this before updateDisplay runs, so listeners already see the new
	/// value while the children still show the old half.
	/// </summary>
	public class SelectedChanged : SOLNEREXEvent
	{
		public readonly ToggleButton Button;
		public SelectedChanged(ToggleButton button) : base()
		{
			Button = button;
		}
	}

	/// <summary>
	/// Cache for ToggleState; null until its first read or first assignment.
	/// </summary>
	private ToggleButtonStates? _state = null;

	/// <summary>
	/// Optional prefab; when it is set, selectedButton instantiates a copy under this transform
	/// instead of looking for a child at "selectedButton".
	/// </summary>
	public GameObject SelectedButton;

	public GameObject UnselectedButton;

	private IDWDButton _selectedButton;

	private IDWDButton _unselectedButton;

	/// <summary>
	/// Kept as a MonoBehaviour because Unity can serialize it; Label casts it back to
	/// ITextRenderer.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	private MonoBehaviour _label;

	/// <summary>
	/// Like every override setter below, it reapplies styles only when the value actually changes.
	/// </summary>
	[ExposeProperty]
	public string SelectedUpStyleOverride
	{
		get
		{
			return _SelectedUpStyleOverride;
		}
		set
		{
			if (_SelectedUpStyleOverride != value)
			{
				_SelectedUpStyleOverride = value;
				updateLabelStyle();
			}
		}
	}

	[ExposeProperty]
	public string SelectedOverStyleOverride
	{
		get
		{
			return _SelectedOverStyleOverride;
		}
		set
		{
			if (_SelectedOverStyleOverride != value)
			{
				_SelectedOverStyleOverride = value;
				updateLabelStyle();
			}
		}
	}

	[ExposeProperty]
	public string SelectedDownStyleOverride
	{
		get
		{
			return _SelectedDownStyleOverride;
		}
		set
		{
			if (_SelectedDownStyleOverride != value)
			{
				_SelectedDownStyleOverride = value;
				updateLabelStyle();
			}
		}
	}

	[ExposeProperty]
	public string SelectedDisabledStyleOverride
	{
		get
		{
			return _SelectedDisabledStyleOverride;
		}
		set
		{
			if (_SelectedDisabledStyleOverride != value)
			{
				_SelectedDisabledStyleOverride = value;
				updateLabelStyle();
			}
		}
	}

	[ExposeProperty]
	public string UnselectedUpStyleOverride
	{
		get
		{
			return _UnselectedUpStyleOverride;
		}
		set
		{
			if (_UnselectedUpStyleOverride != value)
			{
				_UnselectedUpStyleOverride = value;
				updateLabelStyle();
			}
		}
	}

	[ExposeProperty]
	public string UnselectedOverStyleOverride
	{
		get
		{
			return _UnselectedOverStyleOverride;
		}
		set
		{
			if (_UnselectedOverStyleOverride != value)
			{
				_UnselectedOverStyleOverride = value;
				updateLabelStyle();
			}
		}
	}

	[ExposeProperty]
	public string UnselectedDownStyleOverride
	{
		get
		{
			return _UnselectedDownStyleOverride;
		}
		set
		{
			if (_UnselectedDownStyleOverride != value)
			{
				_UnselectedDownStyleOverride = value;
				updateLabelStyle();
			}
		}
	}

	[ExposeProperty]
	public string UnselectedDisabledStyleOverride
	{
		get
		{
			return _UnselectedDisabledStyleOverride;
		}
		set
		{
			if (_UnselectedDisabledStyleOverride != value)
			{
				_UnselectedDisabledStyleOverride = value;
				updateLabelStyle();
			}
		}
	}

	/// <summary>
	/// Does nothing before Awake, outside play mode, or in SelfOnly mode. Children that are not
	/// IStyleableButton are skipped. An empty override is not applied, so clearing an override
	/// leaves the child with the last style it was given.
	/// </summary>
	private void updateLabelStyle()
	{
		if (isAwake && Application.isPlaying && ManagedLabels == TextResponsibility.All)
		{
			if (selectedButton is IStyleableButton)
			{
				IStyleableButton selStyleableButton = (IStyleableButton)selectedButton;
				if (!StringUtil.IsEmpty(SelectedUpStyleOverride))
					selStyleableButton.UpStyleOverride = SelectedUpStyleOverride;
				if (!StringUtil.IsEmpty(SelectedOverStyleOverride))
					selStyleableButton.OverStyleOverride = SelectedOverStyleOverride;
				if (!StringUtil.IsEmpty(SelectedDownStyleOverride))
					selStyleableButton.DownStyleOverride = SelectedDownStyleOverride;
				if (!StringUtil.IsEmpty(SelectedDisabledStyleOverride))
					selStyleableButton.DisabledStyleOverride = SelectedDisabledStyleOverride;
			}

			if (unselectedButton is IStyleableButton)
			{
				IStyleableButton unselStyleableButton = (IStyleableButton)unselectedButton;
				if (!StringUtil.IsEmpty(UnselectedUpStyleOverride))
					unselStyleableButton.UpStyleOverride = UnselectedUpStyleOverride;
				if (!StringUtil.IsEmpty(UnselectedOverStyleOverride))
					unselStyleableButton.OverStyleOverride = UnselectedOverStyleOverride;
				if (!StringUtil.IsEmpty(UnselectedDownStyleOverride))
					unselStyleableButton.DownStyleOverride = UnselectedDownStyleOverride;
				if (!StringUtil.IsEmpty(UnselectedDisabledStyleOverride))
					unselStyleableButton.DisabledStyleOverride = UnselectedDisabledStyleOverride;
			}
		}
	}

	/// <summary>
	/// Until this runs, updateLabelStyle does nothing, so a subclass that overrides Awake must call
	/// this base version or its style overrides will never reach the children.
	/// </summary>
	protected virtual void Awake()
	{
		isAwake = true;
	}

	[ExposeProperty]
	public string Text
	{
		get
		{
			return _text;
		}
		set
		{
			if (_text != value)
			{
				_text = value;
				updateLabel();
			}
		}
	}

	[ExposeProperty]
	public TextResponsibility ManagedLabels
	{
		get
		{
			return _managedLabels;
		}
		set
		{
			// The getter is compared here; changing the mode reapplies both the text and the
			// styles.
			if (ManagedLabels != value)
			{
				_managedLabels = value;
				updateLabel();
				updateLabelStyle();
			}
		}
	}

	[SerializeField]
	[HideInInspector]
	private bool _show = true;
	[ExposeProperty]
	public bool Show
	{
		get
		{
			return _show;
		}


		set
		{
			if (_show != value)
			{
				_show = value;
				updateDisplay();
			}
		}
	}

	[SerializeField]
	[HideInInspector]
	private bool _enabled = true;
	[ExposeProperty]
	public bool ButtonEnabled
	{
		get
		{
			return _enabled;
		}
		set
		{
			if (_enabled != value)
			{
				_enabled = value;
				updateDisplay();
			}
		}
	}

	[SerializeField]
	[HideInInspector]
	private bool _selected = true;
	[ExposeProperty]
	public bool Selected
	{
		get
		{
			return _selected;
		}
		set
		{
			// Any change raises SelectedChanged before the children are switched by updateDisplay.
			if (_selected != value)
			{
				_selected = value;
				this.DispatchEvent(new SelectedChanged(this));
				updateDisplay();
			}
		}
	}

	/// <summary>
	/// Component-wise maximum of both halves, so sizes (2,1,0) and (1,3,0) give (2,3,0). Reading it
	/// resolves both children, which can instantiate their prefabs.
	/// </summary>
	public Vector3 Size
	{
		get
		{
			return Vector3.Max(selectedButton.Size, unselectedButton.Size);
		}
	}
	
	/// <summary>
	/// Reading selectedButton and unselectedButton here is what creates or finds the children, so
	/// subscriptions and the first updateDisplay apply to those instances.
	/// </summary>
	private void Start()
	{
		selectedButton.AddListener<ButtonStateChanged>(handleButtonStateChanged);
		selectedButton.AddListener<ButtonClicked>(handleSelectedClick);
		selectedButton.AddListener<DisabledButtonClicked>(handleDisabledClick);
		unselectedButton.AddListener<ButtonStateChanged>(handleButtonStateChanged);
		unselectedButton.AddListener<ButtonClicked>(handleUnselectedClick);
		unselectedButton.AddListener<DisabledButtonClicked>(handleDisabledClick);
		if (GameObjectUtil.Exists(Label))
		{
			Label.transform.AddListener<MouseClickEvent>(handleLabelClick);
		}
		updateDisplay();
	}

	private void OnDestroy()
	{
		// The backing fields are tested so that a child never resolved is not instantiated just to
		// unsubscribe from it.
		if (_selectedButton != null)
		{
			selectedButton.RemoveListener<ButtonStateChanged>(handleButtonStateChanged);
			selectedButton.RemoveListener<ButtonClicked>(handleSelectedClick);
			selectedButton.RemoveListener<DisabledButtonClicked>(handleDisabledClick);
		}
		if (_unselectedButton != null)
		{
			unselectedButton.RemoveListener<ButtonStateChanged>(handleButtonStateChanged);
			unselectedButton.RemoveListener<ButtonClicked>(handleUnselectedClick);
			unselectedButton.RemoveListener<DisabledButtonClicked>(handleDisabledClick);
		}
		if (GameObjectUtil.Exists(Label))
		{
			Label.transform.RemoveListener<MouseClickEvent>(handleLabelClick);
		}
	}

	/// <summary>
	/// A click on a disabled child is sent again with this toggle as its source.
	/// </summary>
	private void handleDisabledClick()
	{
		this.DispatchEvent(new DisabledButtonClicked(this));
	}

	/// <summary>
	/// Only a left click on the label counts, and it acts on whichever half is currently shown.
	/// </summary>
	private void handleLabelClick(MouseClickEvent evt)
	{
		if (evt.Button == MouseButton.LEFT)
		{
			// A double click arrives through the same MouseClickEvent listener, so its type is
			// what tells the two apart.
			bool isDoubleClick = evt is DoubleClickEvent;
			if (Selected)
			{
				selectedClicked(isDoubleClick);
			}
			else
			{
				unselectedClicked(isDoubleClick);
			}
		}
	}
	
	private void handleUnselectedClick(ButtonClicked evt)
	{
		// ButtonDoubleClicked arrives through the ButtonClicked subscription; the type test keeps
		// the double-click flag.
		unselectedClicked((evt) is ButtonDoubleClicked);
	}
	
	/// <summary>
	/// Clicking the selected half deselects it; unselectedClicked does the reverse.
	/// </summary>
	private void selectedClicked(bool isDoubleClick)
	{
		Selected = false;
		dispatchClick(isDoubleClick);
	}

	/// <summary>
	/// A single click becomes a double click if it comes within MouseManager.DoubleClickDuration of
	/// the last one. For example, with a duration of 0.3, a previous click at 10.0 and a new one at
	/// 10.2, this click counts as a double click. Unscaled time keeps the window independent of
	/// Time.timeScale. The stored time is updated after every click, so a third quick click also
	/// counts as a double click.
	/// </summary>
	void dispatchClick(bool isDoubleClick)
	{
		if (!isDoubleClick)
		{
			if (!float.IsNaN(lastClickUnscaledTime) && Time.unscaledTime < lastClickUnscaledTime + MouseManager.DoubleClickDuration)
			{
				isDoubleClick = true;
			}
		}
		this.DispatchEvent(isDoubleClick ? new ButtonDoubleClicked(this) : new ButtonClicked(this));
		// The event goes to both the component and its transform, so listeners attached to either
		// one receive it.
		transform.DispatchEvent(isDoubleClick ? new DoubleClickEvent(transform, MouseButton.LEFT) : new MouseClickEvent(transform, MouseButton.LEFT));
		lastClickUnscaledTime = Time.unscaledTime;
	}
	
	private void handleSelectedClick(ButtonClicked evt)
	{
		selectedClicked((evt) is ButtonDoubleClicked);
	}
	
	private void unselectedClicked(bool isDoubleClick)
	{
		Selected = true;
		dispatchClick(isDoubleClick);
	}
	
	/// <summary>
	/// The setter raises ButtonStateChanged only when the combined state differs from the cached
	/// one.
	/// </summary>
	private void handleButtonStateChanged()
	{
		ToggleState = gatherCurrentState();
	}
	
	private void updateLabel()
	{
		if (Label != null)
		{
			Label.Show = Show;
			Label.Text = Text;
		}
		// The children's text is only overwritten in play mode and in All mode; in SelfOnly mode
		// each child keeps its own label.
		if (Application.isPlaying && ManagedLabels == TextResponsibility.All)
		{
			selectedButton.Text = Text;
			unselectedButton.Text = Text;
		}
	}

	/// <summary>
	/// NaN means no click has happened yet, so the first click can never be a double click.
	/// </summary>
	private float lastClickUnscaledTime = float.NaN;

	/// <summary>
	/// Exactly one child is shown and enabled at a time. For example, with Show and ButtonEnabled
	/// true and Selected false, only the unselected child is visible and clickable. When Show is
	/// false, both children are hidden.
	/// </summary>
	private void updateDisplay()
	{
		updateLabel();
		selectedButton.Show = Show && Selected;
		unselectedButton.Show = Show && !Selected;
		selectedButton.ButtonEnabled = ButtonEnabled && Selected;
		unselectedButton.ButtonEnabled = ButtonEnabled && !Selected;
		updateLabelStyle();
	}

	/// <summary>
	/// Folds the eight toggle states into the four plain button states, ignoring which half is
	/// active.
	/// </summary>
	public ButtonStates State
	{
		get
		{
			switch (ToggleState)
			{
			case ToggleButtonStates.SelectedDisabled:
			case ToggleButtonStates.UnselectedDisabled:
				return ButtonStates.Disabled;
			case ToggleButtonStates.SelectedDown:
			case ToggleButtonStates.UnselectedDown:
				return ButtonStates.Down;
			case ToggleButtonStates.SelectedOver:
			case ToggleButtonStates.UnselectedOver:
				return ButtonStates.Over;
			default:
				return ButtonStates.Up;
			}
		}
	}

	/// <summary>
	/// The cache changes only on its first read and through handleButtonStateChanged, so it follows
	/// the children's own state events. Setting it raises ButtonStateChanged when the value differs
	/// or was never set.
	/// </summary>
	public ToggleButtonStates ToggleState
	{
		get
		{
			if (!_state.HasValue)
			{
				_state = gatherCurrentState();
			}
			return _state.Value;
		}
		protected set
		{
			if (_state != value || _state == null)
			{
				_state = value;
				this.DispatchEvent(new ButtonStateChanged(this));
			}
		}
	}

	/// <summary>
	/// Reads the state of the half that Selected says is visible; anything other than Disabled,
	/// Down or Over maps to Up.
	/// </summary>
	private ToggleButtonStates gatherCurrentState()
	{
		if (Selected)
		{
			switch (selectedButton.State)
			{
			case ButtonStates.Disabled:
				return ToggleButtonStates.SelectedDisabled;
			case ButtonStates.Down:
				return ToggleButtonStates.SelectedDown;
			case ButtonStates.Over:
				return ToggleButtonStates.SelectedOver;
			default:
				return ToggleButtonStates.SelectedUp;
			}
		}
		else
		{
			switch (unselectedButton.State)
			{
			case ButtonStates.Disabled:
				return ToggleButtonStates.UnselectedDisabled;
			case ButtonStates.Down:
				return ToggleButtonStates.UnselectedDown;
			case ButtonStates.Over:
				return ToggleButtonStates.UnselectedOver;
			default:
				return ToggleButtonStates.UnselectedUp;
			}
		}
	}

	/// <summary>
	/// Only forwards to the visible child. The toggle flips only if that child raises
	/// ButtonClicked, which reaches the handlers subscribed in Start.
	/// </summary>
	public void Click()
	{
		if (Selected)
		{
			selectedButton.Click();
		}
		else
		{
			unselectedButton.Click();
		}
	}

	/// <summary>
	/// Resolved once and cached. The path lookup throws if no child "selectedButton" carries an
	/// IDWDButton.
	/// </summary>
	public IDWDButton selectedButton
	{
		get
		{
			if (_selectedButton == null)
			{
				if (SelectedButton == null)
					_selectedButton = GameObjectUtil.GetMonoInterfaceByPathOrThrow<IDWDButton>(transform, "selectedButton");
				else
				{
					GameObject instance = GameObjectUtil.Instantiate(SelectedButton, transform);
					_selectedButton = GameObjectUtil.GetMonoInterfaceOrThrow<IDWDButton>(instance);
				}
			}
			return _selectedButton;
		}
	}

	public IDWDButton unselectedButton
	{
		get
		{
			if (_unselectedButton == null)
			{
				if (UnselectedButton == null)
					_unselectedButton = GameObjectUtil.GetMonoInterfaceByPathOrThrow<IDWDButton>(transform, "unselectedButton");
				else
				{
					GameObject instance = GameObjectUtil.Instantiate(UnselectedButton, transform);
					_unselectedButton = GameObjectUtil.GetMonoInterfaceOrThrow<IDWDButton>(instance);
				}
			}
			return _unselectedButton;
		}
	}

	/// <summary>
	/// A missing "label" child yields null instead of an exception, and the getter searches again
	/// on each read while the field is null.
	/// </summary>
	public ITextRenderer Label
	{
		get
		{
			if (_label == null)
			{
				_label = GameObjectUtil.GetMonoInterfaceByPathOrSilence<ITextRenderer>(transform, "label") as MonoBehaviour;
			}
			return _label as ITextRenderer;
		}
		set
		{
			// Moves the click listener from the old label to the new one. Assigning null makes the
			// following Label read search for the "label" child again, so a child found there gets
			// the listener.
			if (_label != value as MonoBehaviour)
			{
				if (GameObjectUtil.Exists(Label))
				{
					Label.transform.RemoveListener<MouseClickEvent>(handleLabelClick);
				}
				_label = value as MonoBehaviour;
				if (GameObjectUtil.Exists(Label))
				{
					Label.transform.AddListener<MouseClickEvent>(handleLabelClick);
				}
				updateLabel();
			}
		}
	}

	/// <summary>
	/// Exposes the MonoBehaviour's own gameObject and transform through IGameObject.
	/// </summary>
	GameObject IGameObject.gameObject
	{
		get
		{
			return base.gameObject;
		}
	}

	Transform IGameObject.transform
	{
		get
		{
			return base.transform;
		}
	}
}
