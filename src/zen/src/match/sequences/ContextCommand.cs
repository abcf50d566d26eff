/*
 * Command base that stores a ZenKabbageContext, set through SetContext, for subclasses.
 */
using solnerex.core.commands;
using zen.src.prefabs;

namespace zen.src.match.sequences {
	public abstract class ContextCommand : Command, IObserveZenContext {

		protected ZenKabbageContext Context { get; private set; }

		public void SetContext(ZenKabbageContext context) {
			Context = context;
		}
	}
}
