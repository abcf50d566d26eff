/*
 * Button model whose State is derived from its enabled flag and from the over and down flags that
 * press behaviors set. Click dispatches ButtonClickedEvent when the button is enabled and
 * ButtonClickFailedEvent otherwise. Bounds come from the required MonoBounds component, which is
 * fetched in Awake.
 */
using UnityEngine;
using solnerex.core.events;
using solnerex.core.input.ui.button.events;

namespace solnerex.core.input.ui.button.FourState
{
	[RequireComponent(typeof(MonoBounds))]
	public class FourStateButton : MonoBehaviour, IFourStateButton
	{
		[SerializeField]
		bool buttonEnabled = true;
		
		protected virtual void Reset()
		{
			this.ButtonEnabled = true;
		}

		public void Click()
		{
			// Clicks with no press, so event handlers receive a null Press.
			this.Click(null);
		}

		public virtual void Click(Press clickPress)
		{
			if(this.ButtonEnabled)
			{
				this.DispatchEvent(new ButtonClickedEvent(clickPress));
			}
			else
			{
				this.DispatchEvent(new ButtonClickFailedEvent(clickPress));
			}
		}

		public bool ButtonEnabled
		{
			get{return this.buttonEnabled;}
			set
			{
				this.buttonEnabled = value;
			}
		}
	
		bool isDown;
		bool isOver;
		MonoBounds bounds;
		public void SetIsDown(bool isDown)
		{
			this.isDown = isDown;
		}

		public void SetIsOver(bool isOver)
		{
			this.isOver = isOver;
		}

		/// <summary>
		/// Disabled takes priority. Next, not being over gives Up even while down, so a press
		/// dragged off the button shows Up. Over and down gives Down; over alone gives Over.
		/// </summary>
		public ButtonStates State
		{
			get
			{
				ButtonStates state;
				if(!this.ButtonEnabled)
				{
					state = ButtonStates.Disabled;
				}
				else if(!this.isOver)
				{
					state = ButtonStates.Up;
				}
				else if(this.isDown)
				{
					state = ButtonStates.Down;
				}
				else
				{
					state = ButtonStates.Over;
				}
				return state;
			}
		}

		public Bounds Bounds
		{
			get{return this.bounds.Bounds;}
		}

		void Awake()
		{
			this.bounds = this.GetComponent<MonoBounds>();
		}
	}
}
