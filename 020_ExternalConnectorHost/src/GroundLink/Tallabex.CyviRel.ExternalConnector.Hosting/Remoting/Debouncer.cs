/*
 * Collapses bursts of calls into one delayed action: each Schedule cancels the pending delay and
 * starts a new one, so only the last action scheduled within the window runs. All state changes go
 * through myLock, and a disabled instance ignores Schedule until Enable is called.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
    public class Debouncer
    {
        private readonly object myLock = new object();

        private volatile CancellationTokenSource cancelTokenSource;

        private volatile bool disabled = false;

        public bool Disabled => disabled;

        /// <summary>
        /// Invokes the action after delay of Xms, unless Cancel() is invoked before.
        /// </summary>
        /// <param name="action">action to invoke after delay.</param>
        /// <param name="minDelayMs">minimum delay in ms. If &lt; 0 invokes immediately.</param>
        public virtual void Schedule(Action action, int minDelayMs)
        {
            if(action == null)
                throw new ArgumentNullException(nameof(action));

            lock(myLock)
            {
                if(disabled)
                    return;

                // Cancelling the previous source drops its pending action. For example,
                // Schedule(a, 100) at 0 ms followed by Schedule(b, 100) at 50 ms runs only b, at
                // about 150 ms.
                cancelTokenSource?.Cancel();

                if(minDelayMs < 0)
                {
                    // Runs synchronously on the caller's thread while myLock is held. The lock is
                    // reentrant, so the action may call back into this instance on the same
                    // thread.
                    action();
                    return;
                }

                cancelTokenSource = new CancellationTokenSource();
                // Captured so the continuation disposes its own source even if a later Schedule
                // has replaced the field.
                var curCancelTokenSource = cancelTokenSource;

                Task.Delay(minDelayMs, cancelTokenSource.Token)
                .ContinueWith(t =>
                {
                    // If not cancelled, invoke stuff
                    if (!t.IsCanceled)
                        action();

                    // Dispose cancellation token source
                    DisposeCancelationTokenSource(curCancelTokenSource);
                });
            }
        }

        public virtual void Immediate(Action action = null)
        {
            Schedule(action, -1);
        }

        public virtual void Cancel()
        {
            lock(myLock)
            {
                cancelTokenSource?.Cancel();
                cancelTokenSource = null;
            }
        }

        public virtual void Disable()
        {
            lock(myLock)
            {
                disabled = true;
                Cancel();
            }
        }

        public virtual void Enable()
        {
            lock(myLock)
            {
                disabled = false;
            }
        }

        private void DisposeCancelationTokenSource(CancellationTokenSource cancelTokenSource)
        {
            if (cancelTokenSource == null)
                throw new ArgumentNullException(nameof(cancelTokenSource));

            lock (myLock)
            {
                // Clears the field only if it still refers to this source, so a newer pending
                // delay is not lost.
                if (this.cancelTokenSource == cancelTokenSource)
                {
                    this.cancelTokenSource = null;
                }
            }

            cancelTokenSource.Dispose();
        }
    }
}
