// Stand-in for the game engine's four-argument UnityEvent: a list of listeners called in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        private readonly List<UnityAction<T0, T1, T2, T3>> listeners = new List<UnityAction<T0, T1, T2, T3>>();

        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (var listener in listeners.ToArray())
                listener(arg0, arg1, arg2, arg3);
        }
    }
}
