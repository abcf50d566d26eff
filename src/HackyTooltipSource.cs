/*
 * Decides each frame whether a tooltip object should be active. It shows while a touch long-press
 * is held, or once the mouse has hovered over this transform with no presses active for longer
 * than the delay. Update derives the show flag from the press-driven longPressed flag and the
 * hover start time, then updateTooltip activates the renderer only while this component is enabled
 * and its object is active in the hierarchy.
 */
using UnityEngine;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;

public class HackyTooltipSource : MonoBehaviour
{
	[SerializeField] private GameObject tooltipRenderer = null;

	/// <summary>
	/// Any negative value, such as the default -1, falls back to the 0.25 second default; zero or
	/// more replaces it.
	/// </summary>
	[SerializeField] private float mouseDelayOverride = -1f;

	private InputManager input;
	private bool longPressed;
	private float mouseStart = float.NaN;
	private bool show = false;

	private static float DEFAULT_MOUSE_DELAY = 0.25f;
	private float mouseDelay { get { return mouseDelayOverride < 0f ? DEFAULT_MOUSE_DELAY : mouseDelayOverride; } }

	public HackyTooltipSource()
	{
		
	}

	private void Awake()
	{
		show = false;
		updateTooltip();
	}

	private void Start()
	{
		input = InputManager.Find();

		transform.AddListener<LongPressStartedEvent>(startLongPress);
		transform.AddListener<LongPressEndedEvent>(endLongPress);
	}

	private void startLongPress(LongPressStartedEvent press)
	{
		// Only touch presses count, so a long mouse press leaves longPressed false.
		if(press.Press is TouchPress)
		{
			longPressed = true;
		}
	}

	private void endLongPress()
	{
		longPressed = false;
	}

	private void Update()
	{
		if(input.IsMouseOver(transform) && input.Presses.Count == 0)
		{
			if(float.IsNaN(mouseStart))
			{
				mouseStart = Time.time;
			}
		}
		else
		{
			mouseStart = float.NaN;
		}

		show = false;
		if(longPressed)
		{
			show = true;
		}
		else if(!float.IsNaN(mouseStart))
		{
			if(Time.time > mouseStart + mouseDelay)
			{
				show = true;
			}
		}

		updateTooltip();
	}

	private void OnDisable()
	{
		longPressed = false;
		mouseStart = float.NaN;

		updateTooltip();
	}

	private void OnEnable()
	{
		longPressed = false;
		mouseStart = float.NaN;

		updateTooltip();
	}

	private void updateTooltip()
	{
		if (tooltipRenderer != null)
		{
			tooltipRenderer.SetActive(enabled && gameObject.activeInHierarchy && show);
		}
	}
}
