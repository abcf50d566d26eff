/*
 * Read-only touch press that exposes the finger ID of its mutable source.
 */
namespace solnerex.core.input
{
	public sealed class TouchPress : Press
	{
		readonly MutableTouchPress source;
		internal TouchPress(MutableTouchPress source) : base(source)
		{
			this.source = source;
		}

		public int FingerID
		{
			get{return this.source.FingerID;}
		}
	}
}
