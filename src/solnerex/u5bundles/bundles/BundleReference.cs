/*
 * Wraps an AssetBundleRequest so it is released exactly once, either by an explicit Dispose or by
 * the finalizer. An explicit Dispose sets the request to null, so any later call to Loaded, Status
 * or Dispose throws ObjectDisposedException.
 */
using System;
using solnerex.core;

namespace solnerex.u5bundles.bundles
{
    public sealed class BundleReference : IDisposable
    {
        AssetBundleRequest request;

        public BundleReference(AssetBundleRequest request)
        {
            if (request == null) {
                throw new ArgumentNullException("request");
            }
            this.request = request;
        }

        public bool Loaded {
            get {
                assertNotDisposed();
                return request.Loaded;
            }
        }

        public ErrorInfo Status()
        {
            assertNotDisposed();
            return request.Status();
        }

        public void Dispose()
        {
            // A second call to Dispose throws here instead of being ignored.
            assertNotDisposed();
            Dispose(true);
        }

        void assertNotDisposed()
        {
            if (request == null) {
                throw new ObjectDisposedException("Already disposed");
            }
        }

        /// <summary>
        /// When the finalizer runs (disposing false), the request is still released, but the field
        /// is left alone and finalization is not suppressed.
        /// </summary>
        void Dispose (bool disposing)
        {
            request.Dispose();
            if (disposing) {
                request = null;
                GC.SuppressFinalize(this);
            }
        }

        ~BundleReference()
        {
            Dispose(false);
        }
    }
}
