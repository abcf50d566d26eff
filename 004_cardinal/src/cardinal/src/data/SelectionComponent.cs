using solnerex.core.data.composition;

namespace cardinal.src.data
{
	/// <summary>
	/// Holds one selected value and marks the component dirty only when it actually changes.
	/// </summary>
	public class SelectionComponent<T> : VersionedDataComponent
	{
		private T selection = default(T);

		public T Selection
		{
			get { return selection; }
			set
			{
				// Calls Equals on the new value, so assigning null for a reference type throws
				// NullReferenceException.
				if (!value.Equals(selection))
				{
					selection = value;
					markDirty();
				}
			}
		}
	}
}
