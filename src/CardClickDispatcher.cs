/*
 * Re-dispatches pointer input from this transform as card events carrying the card data, only
 * while that data is non-null. Listeners are added in start and removed in onDestroy, and click
 * thresholds come from the input manager's ClickDispatcher. An up event becomes a CardClicked if
 * it is already a ClickedEvent, or, with a slop flag set, if the press went down and up on this
 * transform and passes whichever check is not ignored.
 */
using UnityEngine;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.events;
using cardinal.cards.data;
using solnerex.core.input.drag;

public class CardClickDispatcher : Subscriber
{
	private IClickConfig config;

	[SerializeField]
	private bool ignorePixelSlop = false;

	[SerializeField]
	private bool ignoreTimeSlop = false;

	protected override void start ()
	{
		base.start ();

		transform.AddListener<UpEvent>(handleUp);
		transform.AddListener<DragStartedEvent>(handleDragStarted);
		transform.AddListener<DragEndedEvent>(handleDragEnded);

		// Both slop checks in handleUp read config, so it must be set before an up event arrives
		// with exactly one flag set.
		config = InputManager.Find().GetComponent<ClickDispatcher>();
	}

	protected override void onDestroy ()
	{
		transform.RemoveListener<UpEvent>(handleUp);
		transform.RemoveListener<DragStartedEvent>(handleDragStarted);
		transform.RemoveListener<DragEndedEvent>(handleDragEnded);
	}
	
	void handleClick (ClickedEvent evt) {
		if (data != null) {
			transform.DispatchEvent(new CardClicked(data, evt.Press));
		}
	}

	void handleUp(UpEvent evt) {
		if (data != null) {
			
			bool validClick = false;

			if (evt is ClickedEvent) {
				validClick = true;
			}
			else if (ignorePixelSlop || ignoreTimeSlop)
			{
				if (evt.Press.Down.Contains(transform))
				{
					if (evt.Press.Up.Value.Contains(transform))
					{
						if (ignorePixelSlop && ignoreTimeSlop)
						{
							validClick = true;
						}
						else if (ignorePixelSlop)
						{
							// Only the time limit applies here: down at 1.0 and up at 1.3 with a
							// 0.5 timeout gives 0.3, a valid click.
							float lng = evt.Press.Up.Value.UnscaledTime - evt.Press.Down.UnscaledTime;
							validClick = lng < config.ClickTimeout;
						}
						else
						{
							validClick = !ClickUtil.IsSloppy(evt.Press.Down.Position, evt.Press.Up.Value.Position, config.ClickSlop);
						}
					}
				}
			}

			if (validClick) {
				transform.DispatchEvent(new CardClicked(data, evt.Press));
			}
		}
	}

	void handleDragStarted(DragStartedEvent evt)
	{
		if (data != null) {
			transform.DispatchEvent(new CardDragStarted(data, evt.Press));
		}
	}

	void handleDragEnded(DragEndedEvent evt)
	{
		if (data != null) {
			transform.DispatchEvent(new CardDragEnded(data, evt.Press));
		}
	}
}
