/*
 * Lets an implementer receive a ZenKabbageContext through one SetContext call.
 */
using zen.src.prefabs;

namespace zen.src.match.sequences
{
	public interface IObserveZenContext
	{
		void SetContext( ZenKabbageContext context );
	}
}
