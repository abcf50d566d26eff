/*
 * Mirrors a FourStateButton's state into the Animator bools Over, Down, Disabled and Up, setting
 * exactly one of them true whenever the state changes. It also fires the Clicked trigger for
 * clicks whose press passes IsPrimaryPress.
 */
using UnityEngine;

namespace solnerex.core.input.ui.button.FourState.skins
{
	using solnerex.core.events;
	using solnerex.core.input.ui.button.events;
	
	[RequireComponent(typeof(Animator),typeof(FourStateButton))]
	class FourStateAsAnimator : MonoBehaviour
	{
		Animator animator;
		FourStateButton button;
		/// <summary>
		/// Starts at the default ButtonStates value, so a button that begins in that state gets no
		/// bools set until its state changes.
		/// </summary>
		ButtonStates cachedState;
		
		void Awake ()
		{
			this.button = this.GetComponent<FourStateButton>();
			this.animator = this.GetComponent<Animator>();
			
			// Subscribed in Awake with no matching removal in this class.
			this.button.AddListener<ButtonClickedEvent>(this.Clicked);
		}
		
		void Update ()
		{
			if(this.button.State != this.cachedState)
			{
				this.cachedState = this.button.State;
				
				switch(this.button.State)
				{
				case ButtonStates.Disabled:
					this.setState(false, false, true,false);
					break;
				case ButtonStates.Down:
					this.setState(false, true, false,false);
					break;
				case ButtonStates.Over:
					this.setState(true, false, false,false);
					break;
				case ButtonStates.Up:
					this.setState(false, false, false,true);
					break;
				}
			}
		}
		
		void setState(bool over, bool down, bool disabled, bool up)
		{
			this.animator.SetBool("Over",over);
			this.animator.SetBool("Down",down);
			this.animator.SetBool("Disabled",disabled);
			this.animator.SetBool("Up",up);
		}
		
		void Clicked(ButtonClickedEvent evt)
		{
			// Clicks whose press IsPrimaryPress rejects still happen, but without playing the
			// trigger.
			if(solnerex.core.input.click.ClickUtil.IsPrimaryPress(evt.Press))
			{
				this.animator.SetTrigger("Clicked");
			}
		}
	}
}
