
/*
 * Versioned model that can increment or decrement and reports whether each step is allowed.
 */
namespace cardinal.src.ui
{
	internal interface IPageable : IVersionedModel
	{
		bool CanIncrement{ get; }
		bool CanDecrement{ get; }

		void Increment();
		void Decrement();
	}
}
