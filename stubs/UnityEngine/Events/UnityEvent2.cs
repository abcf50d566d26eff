// Stand-in for the game engine's two-argument UnityEvent: a list of listeners called in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        private readonly List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var listener in listeners.ToArray())
                listener(arg0, arg1);
        }
    }
}
