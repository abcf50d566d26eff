using solnerex.core.events;
using solnerex.core.input.transforms;
using UnityEngine;

namespace solnerex.core.input.drag
{
	/// <summary>
	/// Sits with the InputManager and raises DragStartedEvent once a press moves further than the drag
	/// slop from where it went down, and DragEndedEvent when that press is released, on each Transform
	/// the press went down on.
	/// </summary>
	[RequireComponent(typeof(InputManager))]
	public class DragDispatcher : MonoBehaviour, IDragConfig
	{
		[SerializeField]
		private float dragSlop = 10f;

		private PressProcessors processors;
		private int dragging;

		public float DragSlop { get { return dragSlop; } }

		/// <summary>
		/// True while any press is being dragged.
		/// </summary>
		public bool IsDragging { get { return dragging > 0; } }

		public static DragDispatcher Find()
		{
			return Finder.Find<DragDispatcher>();
		}

		void Awake()
		{
			processors = new PressProcessors(t => new DragProcessor(this, t));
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

		private sealed class DragProcessor : IPressProcessor
		{
			private readonly DragDispatcher dispatcher;
			private Press press;
			private bool dragged;

			public Transform Transform { get; private set; }
			public bool ReadyForCleanUp { get { return press == null; } }

			public DragProcessor(DragDispatcher dispatcher, Transform transform)
			{
				this.dispatcher = dispatcher;
				Transform = transform;
			}

			public void Process(PressEvent evt)
			{
				if(evt is PressStartedEvent)
				{
					if(press == null)
					{
						press = evt.Press;
						dragged = false;
					}
					return;
				}
				if(evt.Press != press)
				{
					return;
				}
				press = null;
				if(dragged)
				{
					dispatcher.dragging--;
					Transform.DispatchEvent(new DragEndedEvent(evt.Press, Transform));
				}
			}

			public void Update(float unscaledTime)
			{
				if(press != null && !dragged && !press.Up.HasValue &&
				   Vector2.Distance(press.Down.Position, press.Current.Position) > dispatcher.dragSlop)
				{
					dragged = true;
					dispatcher.dragging++;
					Transform.DispatchEvent(new DragStartedEvent(press, Transform));
				}
			}
		}
	}
}
