namespace solnerex.core.input
{
	/// <summary>
	/// Public read-only face of a mouse press. It adds only the button.
	/// </summary>
	public sealed class MousePress : Press
	{
		readonly MutableMousePress source;
		internal MousePress(MutableMousePress source) : base(source)
		{
			this.source = source;
		}

		public MouseButton Button
		{
			get{return this.source.Button;}
		}
	}
}
