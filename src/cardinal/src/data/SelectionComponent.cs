using System.Collections.Generic;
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
				// Compares with the default equality comparer, so assigning null for a reference type
				// is handled.
				if (!EqualityComparer<T>.Default.Equals(value, selection))
				{
					selection = value;
					markDirty();
				}
			}
		}
	}
}
