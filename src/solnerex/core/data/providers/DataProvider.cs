/*
 * Abstract Unity component base for versioned data providers. markDirty only records a pending
 * change, and the next Version read clears the mark and increments once: starting at 1, two
 * markDirty calls followed by a read return 2. The static Get overloads delegate to
 * Finder.FindOrThrow and Finder.TryFind.
 */
namespace solnerex.core.data.providers {
    using System;
    using UnityEngine;

    public abstract class DataProvider : MonoBehaviour, IVersionedModel
    {
        private ulong version = 1;
        private bool dirty = false;
        private bool _Initialized = false;

        public virtual ulong Version
        {
            get {
                if(dirty) {
                    dirty = false;
                    version++;
                }
                return version;
            }
        }

        protected void markDirty()
        {
            dirty = true;
        }

        public virtual bool Initialized
        {
            get { return _Initialized; }
            // Only a real change of value marks the provider dirty, so setting the same value
            // leaves Version unchanged.
            protected set {
                if(_Initialized != value) {
                    _Initialized = value;
                    markDirty();
                }
            }
        }

        public static T Get<T>() where T : DataProvider
        {
            return Finder.FindOrThrow<T>();
        }

        public static bool Get<T>(out T provider) where T : DataProvider
        {
            return Finder.TryFind<T>(out provider);
        }
    }
}
