/*
 * Adds the mouse button to a mutable press and hands out a read-only MousePress view of it.
 */
using System;

namespace solnerex.core.input
{
	public sealed class MutableMousePress : MutablePress
	{
		readonly MouseButton button;

		public MutableMousePress(Action updatePressesCallback,InputSample down, MouseButton button) : base(updatePressesCallback,down)
		{
			this.button = button;
		}

		public MouseButton Button
		{
			get{return this.button;}
		}
		
		/// <summary>
		/// Built on first request and then cached, so every read of AsReadOnly returns the same
		/// view instance.
		/// </summary>
		MousePress asReadOnly;
		public MousePress AsReadOnly
		{
			get
			{
				if(this.asReadOnly == null)
				{
					this.asReadOnly = new MousePress(this);
				}
				return this.asReadOnly;
			}
		}
	}
}
