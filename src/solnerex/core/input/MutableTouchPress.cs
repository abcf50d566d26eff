/*
 * Mutable press tagged with a touch finger ID; like the mouse variant, it creates one TouchPress
 * view lazily and reuses it.
 */
namespace solnerex.core.input
{
	using System;
	
	internal sealed class MutableTouchPress : MutablePress
	{
		readonly int fingerID;
		
		public MutableTouchPress(Action updatePressesCallback,
		                         InputSample down, int fingerID) : base(updatePressesCallback,down) 
		{
			this.fingerID = fingerID;
		}
		
		public int FingerID
		{
			get{return this.fingerID;}
		}
		
		TouchPress asReadOnly;
		public TouchPress AsReadOnly
		{
			get
			{
				if(this.asReadOnly == null)
				{
					this.asReadOnly = new TouchPress(this);
				}
				return this.asReadOnly;
			}
		}
	}
}
