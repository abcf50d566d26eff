using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using solnerex.core.events;
using UnityEngine;

namespace solnerex.core.input
{
	/// <summary>
	/// Samples the mouse once a frame: what lies under it through every camera, and the presses of
	/// its buttons. Dispatches PressStartedEvent and PressEndedEvent on itself. A press that ended
	/// stays in Presses for the frame it ended in.
	/// </summary>
	public class InputManager : MonoBehaviour
	{
		readonly List<MutableMousePress> mousePresses = new List<MutableMousePress>();
		readonly List<Press> presses = new List<Press>();
		readonly List<PressEvent> pending = new List<PressEvent>();
		int sampledFrame = -1;
		InputSample? cursor;
		bool anyPressStarted;
		bool anyPressEnded;

		public static InputManager Find()
		{
			return Finder.FindOrThrow<InputManager>();
		}

		public IList<Press> Presses
		{
			get
			{
				updatePresses();
				return presses.AsReadOnly();
			}
		}

		/// <summary>
		/// The mouse's sample this frame; null when there is no mouse.
		/// </summary>
		public InputSample? Cursor
		{
			get
			{
				updatePresses();
				return cursor;
			}
		}

		public bool AnyPressStarted
		{
			get
			{
				updatePresses();
				return anyPressStarted;
			}
		}

		public bool AnyPressEnded
		{
			get
			{
				updatePresses();
				return anyPressEnded;
			}
		}

		public bool IsMouseOver(Transform transform)
		{
			InputSample? sample = Cursor;
			return sample.HasValue && sample.Value.Hit.HasValue && sample.Value.Hit.Value.Transforms.Contains(transform);
		}

		void Update()
		{
			updatePresses();
			// Events go out from the manager's own update, after every press of the frame is known.
			var events = pending.ToArray();
			pending.Clear();
			foreach(var evt in events)
			{
				this.DispatchEvent(evt);
			}
		}

		void updatePresses()
		{
			if(sampledFrame == Time.frameCount)
			{
				return;
			}
			sampledFrame = Time.frameCount;
			anyPressStarted = false;
			anyPressEnded = false;
			mousePresses.RemoveAll(p => p.Up.HasValue);

			InputSample sample = new InputSample(Input.mousePosition, Time.unscaledTime, raycast(Input.mousePosition));
			cursor = sample;
			foreach(var press in mousePresses)
			{
				if(Input.GetMouseButton((int)press.Button))
				{
					press.Current = sample;
				}
				else
				{
					press.Up = sample;
					anyPressEnded = true;
					pending.Add(new PressEndedEvent(press.AsReadOnly));
				}
			}
			foreach(MouseButton button in new[] { MouseButton.Left, MouseButton.Right, MouseButton.Middle })
			{
				if(Input.GetMouseButtonDown((int)button))
				{
					var press = new MutableMousePress(updatePresses, sample, button);
					mousePresses.Add(press);
					anyPressStarted = true;
					pending.Add(new PressStartedEvent(press.AsReadOnly));
				}
			}
			presses.Clear();
			presses.AddRange(mousePresses.Select(p => (Press)p.AsReadOnly));
		}

		static InputHit? raycast(Vector3 position)
		{
			RaycastHit? nearest = null;
			foreach(Camera cam in FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled))
			{
				foreach(RaycastHit hit in Physics.RaycastAll(cam.ScreenPointToRay(position)))
				{
					if(nearest == null || hit.distance < nearest.Value.distance)
					{
						nearest = hit;
					}
				}
			}
			if(nearest == null)
			{
				return null;
			}
			var transforms = new List<Transform>();
			for(Transform t = nearest.Value.transform; t != null; t = t.parent)
			{
				transforms.Add(t);
			}
			return new InputHit(transforms.ToArray());
		}
	}
}
