/*
 * Drives a FourStateButton from input. It tracks one active press from DownEvent to UpEvent on
 * this transform, sets the button's down flag, and clicks when the release is valid. Each frame it
 * sets the over flag from the mouse cursor when there is one, and otherwise from the active
 * press's current sample. Subclasses hook awake, start and update, and can change which presses
 * count.
 */
using UnityEngine;
using System;
using solnerex.core.events;
using solnerex.core.input.click;

namespace solnerex.core.input.ui.button.FourState
{
	[RequireComponent(typeof(FourStateButton))]
	public class FourStatePressBehavior : MonoBehaviour
	{
		protected FourStateButton button
		{
			get;
			private set;
		}

		void Awake()
		{
			this.button = this.GetComponent<FourStateButton>();
			this.awake();
		}

		protected InputManager input
		{
			get;
			private set;
		}

		void Start()
		{
			this.input = InputManager.Find();
			// Listeners are added in Start, once input is found, and removed again in OnDestroy.
			this.transform.AddListener<DownEvent>(this.handleDown);
			this.transform.AddListener<UpEvent>(this.handleUp);
			this.start();
		}

		void OnDestroy()
		{
			this.transform.RemoveListener<DownEvent>(this.handleDown);
			this.transform.RemoveListener<UpEvent>(this.handleUp);
		}
		
		void Update ()
		{
			bool over;
			if(this.input.Cursor != null)
			{
				// While a cursor exists, hover follows the mouse even during a press.
				over = this.input.IsMouseOver(this.transform);
			}
			else if(this.activePress != null)
			{
				over = this.activePress.Current.Contains(this.transform);
			}
			else
			{
				over = false;
			}
			this.button.SetIsOver(over);

			this.update();
		}

		protected virtual void awake()
		{
		}

		protected virtual void start()
		{
		}

		protected virtual void update()
		{
		}

		protected virtual bool isValidDownPress(Press press)
		{
			return ClickUtil.IsPrimaryPress(press);
		}

		protected virtual bool isValidUpPress(Press press)
		{
			// By default the press must end over this transform to click.
			return press.Up.Value.Contains(this.transform);
		}

	
		protected Press activePress
		{
			get;
			private set;
		}
		void handleDown(DownEvent evt)
		{
			// Only one press is tracked at a time, and further downs are ignored until it ends.
			if(this.activePress == null &&
			   this.isValidDownPress(evt.Press))
			{
				this.activePress = evt.Press;
				this.button.SetIsDown(true);
			}
		}

		void handleUp(UpEvent evt)
		{
			if(this.activePress != null &&
			   evt.Press == this.activePress)
			{
				// The down flag is cleared before Click, so click handlers already see the button
				// released.
				this.activePress = null;
				this.button.SetIsDown(false);
				if(this.isValidUpPress(evt.Press))
				{
					this.button.Click(evt.Press);
				}
			}
		}
	}
}
