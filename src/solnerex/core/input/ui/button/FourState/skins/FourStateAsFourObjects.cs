/*
 * Shows a FourStateButton's state by keeping one of four assigned objects active and deactivating
 * the rest. The update hook runs only on frames where an object was switched. Reset fills the four
 * fields from children named up, over, down and disabled.
 */
using UnityEngine;

namespace solnerex.core.input.ui.button.FourState.skins
{
	[RequireComponent(typeof(FourStateButton))]
	public class FourStateAsFourObjects : MonoBehaviour
	{
		[SerializeField]
		GameObject disabled;
		[SerializeField]
		GameObject down;
		[SerializeField]
		GameObject over;
		[SerializeField]
		GameObject up;
		
		bool stateChanged;
		FourStateButton button;
		void Awake()
		{
			this.button = this.GetComponent<FourStateButton>();
			// Shows Up before the first frame; any switch made here leaves stateChanged set, so
			// the first Update still calls the hook.
			this.updateState(ButtonStates.Up);
		}

		void OnEnable()
		{
			if(this.button != null)
			{
				// Refreshes on enable so the shown object matches the state without waiting a
				// frame.
				this.Update();
			}
		}

		void Update ()
		{
			this.updateState(this.button.State);
			if(this.stateChanged)
			{
				this.stateChanged = false;
				this.update();
			}
		}
		
		protected virtual void update()
		{
		}
		
		/// <summary>
		/// A null state, or one with no case, leaves active null and hides all four objects.
		/// </summary>
		void updateState(ButtonStates? state)
		{
			GameObject active = null;
			if(state != null)
				switch(state.Value)
			{
				case ButtonStates.Disabled:
					active = this.disabled;
					break;
				case ButtonStates.Down:
					active = this.down;
					break;
				case ButtonStates.Over:
					active = this.over;
					break;
				case ButtonStates.Up:
					active = this.up;
					break;
			}
			
			this.setStateActive(this.disabled,active);
			this.setStateActive(this.down,active);
			this.setStateActive(this.over,active);
			this.setStateActive(this.up,active);
		}
		
		void setStateActive (GameObject state, GameObject activeState)
		{
			if(state != null)
			{
				// Only objects whose active flag actually changes are touched, so stateChanged and
				// postSetActive mark real switches.
				bool active = state == activeState;
				if(state.activeSelf != active)
				{
					this.stateChanged = true;
					state.SetActive(active);
					this.postSetActive(state,active);
				}
			}
		}
		
		protected virtual void postSetActive(GameObject state, bool active)
		{
			
		}

		protected virtual void Reset()
		{
			{
				// A missing child clears the field rather than keeping an old reference.
				Transform child = this.transform.FindChild("up");
				this.up = child == null ? null : child.gameObject;
			}
			{
				Transform child = this.transform.FindChild("over");
				this.over = child == null ? null : child.gameObject;
			}
			{
				Transform child = this.transform.FindChild("down");
				this.down = child == null ? null : child.gameObject;
			}
			{
				Transform child = this.transform.FindChild("disabled");
				this.disabled = child == null ? null : child.gameObject;
			}
		}
	}
}
