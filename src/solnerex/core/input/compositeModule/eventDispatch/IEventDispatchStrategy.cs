/*
 * Contract that dispatches events to a Unity EventSystem using an input detector, and returns a
 * bool outcome.
 */
using UnityEngine.EventSystems;
using solnerex.core.input.compositeModule.inputDetection;

namespace solnerex.core.input.compositeModule.eventDispatch {
    public interface IEventDispatchStrategy : ISearchableStrategy
    {
        bool DispatchEvents(InputDetector inputDetector, EventSystem eventSystem);
    }
}
