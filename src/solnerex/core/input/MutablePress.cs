/*
 * Holds the changing state of one press: the down sample, the latest sample while it lasts, and
 * the up sample once it ends. After Up is set, both setters throw and Current reports the up
 * sample. Reading Up while it is still null first invokes the callback given at construction,
 * which may set it before it is returned.
 */
using System;

namespace solnerex.core.input
{
	public abstract class MutablePress
	{
		readonly Action updatePresses;
		protected MutablePress(Action updatePressesCallback, InputSample down)
		{
			this.updatePresses = updatePressesCallback;
			this.down = down;
			
			// Until the first update arrives, the current sample is the down sample.
			this.current = this.Down;
			this.Up = null;
		}

		readonly InputSample down;
		public InputSample Down
		{
			get{return this.down;}
		}
		
		InputSample current;
		public InputSample Current
		{
			get
			{
				// This goes through the Up getter, so reading Current may also run the update
				// callback.
				InputSample? upSample = this.Up;
				return upSample.HasValue ? upSample.Value : this.current;
			}
			set
			{
				if(this.up != null)
				{
					throw new InvalidOperationException("Press is over.");
				}
				
				this.current = value;
			}
		}
		
		InputSample? up;
		public InputSample? Up
		{
			get
			{
				if(this.up == null)
				{
					this.updatePresses.Invoke();
				}
				return this.up;
			}
			set
			{
				if(this.up != null)
				{
					throw new InvalidOperationException("Press is over.");
				}
				
				this.up = value;
			}
		}
	}
}
