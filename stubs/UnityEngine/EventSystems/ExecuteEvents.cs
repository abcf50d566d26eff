// Stand-in for the game engine's ExecuteEvents: sends an event to the handlers of that kind on one
// object.
namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<ISubmitHandler> submitHandler
        {
            get { return (handler, eventData) => handler.OnSubmit(eventData); }
        }

        /// <summary>Calls functor on each handler of type T on target; false when it has none.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = target.GetComponents<T>();
            foreach (var handler in handlers)
                functor(handler, eventData);
            return handlers.Length > 0;
        }
    }
}
