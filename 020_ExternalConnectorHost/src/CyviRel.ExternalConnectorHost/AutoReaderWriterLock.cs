using System;
using System.Threading;

namespace CyviRel.ExternalConnectorHost
{
    /// <summary>
    /// Locker class, which automatically takes a lock in its constructor and removes it in its
    /// destructor using IDisposable patter and "using" keyword.
    /// </summary>
    public class AutoReaderWriterLock : IDisposable
    {
        /// <summary>
        /// Constructor: takes the locking on the object given.
        /// </summary>
        /// <param name="lockMode">Reader/writer mode to use for the lock.</param>
        /// <param name="lockTarget">Target lock.</param>
        public AutoReaderWriterLock(Mode lockMode, System.Threading.ReaderWriterLockSlim lockTarget)
        {
            if (lockMode == Mode.Read)
                lockTarget.EnterReadLock();
            else if (lockMode == Mode.Write)
                lockTarget.EnterWriteLock();
            else
                throw new ArgumentOutOfRangeException("lockMode");

            this.LockMode = lockMode;
            this.lockTarget = lockTarget;
        }

        /// <summary>
        /// Constructor: tries to take a lock on the object given. If lock is not succesful, throws exception.
        /// </summary>
        /// <param name="lockMode">Lock to take</param>
        /// <param name="lockTarget">Lock target</param>
        /// <param name="millisecondsTimeout">Maximum time to wait for lock. If -1, uses infinite timeout.</param>
        public AutoReaderWriterLock(Mode lockMode, System.Threading.ReaderWriterLockSlim lockTarget, int millisecondsTimeout)
        {
            bool hasLock = false;
            if (lockMode == Mode.Read)
                hasLock = lockTarget.TryEnterReadLock(millisecondsTimeout);
            else if (lockMode == Mode.Write)
                hasLock = lockTarget.TryEnterWriteLock(millisecondsTimeout);
            else
                throw new ArgumentOutOfRangeException("lockMode");

            if (!hasLock)
                throw new System.ApplicationException(ErrorStrings.ApplicationBusyTooLong);

            this.LockMode = lockMode;
            this.lockTarget = lockTarget;
        }

        /// <summary>
        /// Release the lock we have taken in the constructor.
        /// </summary>
        public void Dispose()
        {
            if (this.lockTarget != null)
            {
                if (LockMode == Mode.Read)
                    this.lockTarget.ExitReadLock();
                else if (LockMode == Mode.Write)
                    this.lockTarget.ExitWriteLock();
                else
                    throw new ArgumentOutOfRangeException("LockMode");
            }
            this.lockTarget = null;
        }

        /// <summary>
        /// Reader/writer mode for the lock.
        /// </summary>
        public Mode LockMode { get; set; }

        /// <summary>
        /// Mode to use for the automatic locker.
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// Read locking mode.
            /// </summary>
            Read,
            /// <summary>
            /// Write locking mode.
            /// </summary>
            Write
        }

        /// <summary>
        /// Target of the lock.
        /// </summary>
        private System.Threading.ReaderWriterLockSlim lockTarget;
    }
}
