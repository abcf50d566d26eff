using System;

namespace solnerex.core.bundles
{
    /// <summary>
    /// Shared by several holders: it starts with one reference, each later holder adds one, and
    /// Dispose drops one. The last Dispose frees it and then calls the cleanup handler.
    /// </summary>
    public abstract class RefCounted<T> : IDisposable where T : RefCounted<T>
    {
        public delegate void CleanupHandler(T item);

        readonly CleanupHandler cleanup;

        protected RefCounted(CleanupHandler cleanup)
        {
            this.cleanup = cleanup;
            RefCount = 1;
        }

        public int RefCount { get; private set; }

        public void IncrementRefCount()
        {
            RefCount++;
        }

        public void Dispose()
        {
            if (RefCount <= 0)
            {
                return;
            }
            RefCount--;
            if (RefCount == 0)
            {
                free();
                if (cleanup != null)
                {
                    cleanup((T)this);
                }
            }
        }

        protected abstract void free();
    }
}
