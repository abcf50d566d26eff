/*
 * Shows a toggle button's state and selection by keeping one of eight assigned objects active. The
 * selection picks the selected or unselected set of four, and the button state picks one object
 * within it. Unlike the four-object skin, it calls SetActive on every assigned object each frame
 * and runs the update hook every frame.
 */
using solnerex.core.input.ui.button.FourState.skins;
using UnityEngine;

namespace solnerex.core.input.ui.button.Toggle.skins
{

	[RequireComponent(typeof(FourStateToggleButton))]
	public class ToggleAsEightObjects : MonoBehaviour
	{
		[SerializeField]
		GameObject disabledSelected;
		[SerializeField]
		GameObject downSelected;
		[SerializeField]
		GameObject overSelected;
		[SerializeField]
		GameObject upSelected;
		
		[SerializeField]
		GameObject disabledUnselected;
		[SerializeField]
		GameObject downUnselected;
		[SerializeField]
		GameObject overUnselected;
		[SerializeField]
		GameObject upUnselected;
		
		FourStateToggleButton button;
		void Awake ()
		{
			this.button = this.GetComponent<FourStateToggleButton> ();
			// Starts on the unselected Up object before the first Update.
			this.updateState (ButtonStates.Up, false);
		}

		void Update ()
		{
			this.updateState (this.button.State, this.button.Selected);
			this.update ();
		}

		protected virtual void update ()
		{
		}
		
		void updateState(ButtonStates? state, bool? selected)
		{
			
			GameObject active = null;
			
			// A null state or selection, or a state with no case, leaves active null and hides all
			// eight objects.
			if(selected != null && state != null)
			{
				GameObject down,disabled,over,up;
				// For example, selected true with state Over activates overSelected and hides the
				// other seven.
				if(selected.Value)
				{
					disabled = this.disabledSelected;
					down = this.downSelected;
					over = this.overSelected;
					up = this.upSelected;
				}
				else
				{
					disabled = this.disabledUnselected;
					down = this.downUnselected;
					over = this.overUnselected;
					up = this.upUnselected;
				}
				
				if(state != null)
				{
					switch(state.Value)
					{
					case ButtonStates.Disabled:
						active = disabled;
						break;
					case ButtonStates.Down:
						active = down;
						break;
					case ButtonStates.Over:
						active = over;
						break;
					case ButtonStates.Up:
						active = up;
						break;
					}
				}
			}
			
			// Every object is passed, so objects in the set that was not chosen are hidden too.
			this.setStateActive (this.disabledUnselected, active);
			this.setStateActive (this.downUnselected, active);
			this.setStateActive (this.overUnselected, active);
			this.setStateActive (this.upUnselected, active);
			this.setStateActive (this.disabledSelected, active);
			this.setStateActive (this.downSelected, active);
			this.setStateActive (this.overSelected, active);
			this.setStateActive (this.upSelected, active);
		}
		
		void setStateActive (GameObject state, GameObject activeState)
		{
			// An unassigned field is skipped; assigned ones get SetActive even when nothing
			// changed.
			if (state != null)
				state.SetActive (state == activeState);
		}
	}
}
