/*
 * While enabled, ClickDispatcher hands each PressEvent from the InputManager, and each frame's
 * unscaled time, to a PressProcessors built in Awake with a factory that makes a ClickProcessor
 * for a Transform. Each ClickProcessor follows one press at a time and raises long presses from
 * its Update. The consecutive-click count lives on the dispatcher, so all processors share one
 * count.
 */
using solnerex.core.events;
using solnerex.core.input.transforms;
using UnityEngine;

namespace solnerex.core.input.click
{
	/// <summary>
	/// Sits with the InputManager and turns its presses into DownEvent, UpEvent, ClickedEvent and the
	/// long press events, dispatched on each Transform the press went down on.
	/// </summary>
	[RequireComponent(typeof(InputManager))]
	public class ClickDispatcher : MonoBehaviour, IClickConfig
	{
		[SerializeField]
		private float clickSlop = 10f;
		[SerializeField]
		private float clickTimeout = 0.5f;
		[SerializeField]
		private float longPressTime = 0.75f;

		private PressProcessors processors;
		private Transform lastClicked;
		private float lastClickTime;
		private int consecutive;

		public float ClickSlop { get { return clickSlop; } }
		public float ClickTimeout { get { return clickTimeout; } }

		void Awake()
		{
			processors = new PressProcessors(t => new ClickProcessor(this, t));
		}

		void OnEnable()
		{
			GetComponent<InputManager>().AddListener<PressEvent>(onPress);
		}

		void OnDisable()
		{
			GetComponent<InputManager>().RemoveListener<PressEvent>(onPress);
		}

		void Update()
		{
			processors.Update(Time.unscaledTime);
		}

		private void onPress(PressEvent evt)
		{
			processors.Process(evt);
		}

		/// <summary>
		/// Clicks on the same Transform within the click timeout of each other count as in a row.
		/// </summary>
		private int countClick(Transform transform, float time)
		{
			// With the 0.5 s default, clicks on one Transform at 1.0 and 1.4 give 2; a click at
			// 2.0, or on another Transform, starts again at 1.
			consecutive = (transform == lastClicked && time - lastClickTime <= clickTimeout) ? consecutive + 1 : 1;
			lastClicked = transform;
			lastClickTime = time;
			return consecutive;
		}

		private sealed class ClickProcessor : IPressProcessor
		{
			private readonly ClickDispatcher dispatcher;
			private Press press;
			private bool longPressed;

			public Transform Transform { get; private set; }
			public bool ReadyForCleanUp { get { return press == null; } }

			public ClickProcessor(ClickDispatcher dispatcher, Transform transform)
			{
				this.dispatcher = dispatcher;
				Transform = transform;
			}

			public void Process(PressEvent evt)
			{
				if(evt is PressStartedEvent)
				{
					// While a press is held, later presses are ignored here until it ends.
					if(press == null)
					{
						press = evt.Press;
						longPressed = false;
						Transform.DispatchEvent(new DownEvent(press, Transform));
					}
					return;
				}
				// Any event other than a start ends the held press; events of other presses are
				// ignored.
				if(evt.Press != press)
				{
					return;
				}
				// Cleared first so the processor is free for a new press before listeners run.
				press = null;
				Transform.DispatchEvent(new UpEvent(evt.Press, Transform));
				if(longPressed)
				{
					Transform.DispatchEvent(new LongPressEndedEvent(evt.Press, Transform));
				}
				else if(evt.Press.IsClick(dispatcher) && evt.Press.Up.Value.Contains(Transform))
				{
					int count = dispatcher.countClick(Transform, evt.Press.Up.Value.UnscaledTime);
					Transform.DispatchEvent(new ClickedEvent(evt.Press, Transform, count));
				}
			}

			public void Update(float unscaledTime)
			{
				// Fires once, when held at least longPressTime and now within clickSlop of where
				// it went down; at 0.8 s having moved 12 units it waits, and fires later if the
				// press comes back within 10.
				if(press != null && !longPressed && !press.Up.HasValue &&
				   unscaledTime - press.Down.UnscaledTime >= dispatcher.longPressTime &&
				   !ClickUtil.IsSloppy(press.Down.Position, press.Current.Position, dispatcher.clickSlop))
				{
					longPressed = true;
					Transform.DispatchEvent(new LongPressStartedEvent(press, Transform));
				}
			}
		}
	}
}
