/*
 * Four-state button with a selected flag that flips on each enabled click before the base
 * dispatches the click event, so click handlers see the new value.
 */
using solnerex.core.input.ui.button.FourState;
using UnityEngine;

namespace solnerex.core.input.ui.button.Toggle
{
	[RequireComponent(typeof(MonoBounds))]
	public class FourStateToggleButton : FourStateButton
	{
		[SerializeField]
		bool selected;
		
		protected override void Reset()
		{
			this.selected = false;
			base.Reset();
		}

		public override void Click(Press clickPress)
		{
			if(this.ButtonEnabled)
			{
				this.selected = !this.selected;
			}
			
			base.Click(clickPress);
		}

		public bool Selected
		{
			get{return this.selected;}
			set
			{
				this.selected = value;
			}
		}
	}
}
