using System;

namespace Daltedor.Utils
{
    /// <summary>
    /// Abstract base class for classes which wrap native resources
    /// </summary>
    /// <see cref="http://www.accu.org/index.php/journals/1304"/>
    public abstract class DisposableBase : IDisposable
    {
        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is in disposing.
        /// </summary>
        public bool InDisposing { get; private set; }

        /// <summary>
        /// Finalizes an instance of the DisposableBase class.
        /// </summary>
        ~DisposableBase()
        {
            // Passes false because managed objects this one refers to may already be finalized and
            // must not be touched.
            Dispose(false);
        }

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        /// <param name="disposing"><c>true</c> when called from <see cref="Dispose()"/>; <c>false</c> when called by finalizer</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so each release step runs once.
            if (IsDisposed)
                return;

            InDisposing = true;
            if (disposing)
            {
                DisposeManaged();

                // Only the explicit path suppresses the finalizer, so a disposed object is not
                // cleaned up a second time.
                GC.SuppressFinalize(this);
            }
            // Native resources are released on both paths, since the finalizer is their only
            // cleanup if Dispose is never called.
            DisposeNative();

            IsDisposed = true;
            InDisposing = false;
        }

        /// <summary>
        /// When overridden, this releases all managed resources.
        /// </summary>
        protected virtual void DisposeManaged()
        {
        }

        /// <summary>
        /// When overridden, this releases all native resources.
        /// </summary>
        protected virtual void DisposeNative()
        {
        }
    }
}
