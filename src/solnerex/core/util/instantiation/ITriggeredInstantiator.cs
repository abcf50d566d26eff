/*
 * GameObject contract that creates an instance on demand as a GameObject or typed component,
 * destroys it, and reports whether it exists.
 */
using UnityEngine;

namespace solnerex.core.util.instantiation {
    public interface ITriggeredInstantiator : IGameObject {
        GameObject Instantiate();
        T Instantiate<T>() where T : class;
        void Instantiate<T>(out T component) where T : class;
        void DestroyInstance();
        bool Instantiated { get; }
    }
}
