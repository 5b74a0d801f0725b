/*
 * Runs an action while holding a Monitor lock, waiting at most the given number of milliseconds to
 * acquire it.
 */
using System;
using System.Threading;

namespace CyviRel.ExternalConnectorHost
{
    public static class SafeLock
    {
        public static void Lock(object lockObj, int timeout, Action action)
        {
            if (Monitor.TryEnter(lockObj, timeout))
            {
                try
                {
                    action();
                }
                finally
                {
                    // Releases the lock even if the action throws.
                    Monitor.Exit(lockObj);
                }
            }
            else
            {
                // The action never runs when the lock can't be taken in time.
                throw new TimeoutException("Failed to enter lock within the timeout period.");
            }
        }
    }
}
