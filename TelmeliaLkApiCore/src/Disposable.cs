/*
 * Base for disposable objects: subclasses override Dispose(bool), public Dispose runs it at most
 * once, and the Disposed event fires after cleanup succeeds.
 */
using System;

namespace Telmelia.Lk.Api.Core
{
    public class Disposable : IDisposable
    {
        public event Action<Disposable> Disposed;

        protected bool IsDisposed { get; private set; }

        /// <summary>
        /// The finalizer calls Dispose(false) and does not set IsDisposed.
        /// </summary>
        ~Disposable()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            Dispose(true);
            // IsDisposed is set only after Dispose(true) returns, so if the override throws, the
            // object stays undisposed and the finalizer stays registered.
            IsDisposed = true;
            GC.SuppressFinalize(this);
            // Copying the handler to a local keeps the null check and the invocation on the same
            // delegate.
            Action<Disposable> localDisposed = Disposed;
            if (localDisposed != null)
            {
                localDisposed(this);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
