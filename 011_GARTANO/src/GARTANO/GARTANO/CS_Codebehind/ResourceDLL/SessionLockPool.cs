/*
 * Hands out one reader-writer lock per session ID and counts how many callers hold it. Once every
 * holder has released it, the lock goes back into a reuse pool. Both collections change only under
 * a lock on activeLocks, so each AllocateLock must be matched by exactly one ReleaseLock for the
 * same ID.
 */
using System.Diagnostics;
using System.Threading;
using PRIVITOR;
using PRIVITOR.Utils;
using System.Collections.Generic;
using System.Web;

namespace GARTANO
{
    static class SessionLockPool
    {
		private static LinkedList<RefCountedReaderWriteLock> lockPool = new LinkedList<RefCountedReaderWriteLock>();
		private static Dictionary<string, RefCountedReaderWriteLock> activeLocks = new Dictionary<string, RefCountedReaderWriteLock>();
	
		private class RefCountedReaderWriteLock
		{
			public int refCount;
			public ReaderWriterLock rwLock = new ReaderWriterLock();
		}
	
		public static ReaderWriterLock AllocateLock(string sessionId)
		{
			RefCountedReaderWriteLock safeRefCountedLock = null;
			lock (activeLocks)
			{
				if (activeLocks.TryGetValue(sessionId, out safeRefCountedLock))
				{
					safeRefCountedLock.refCount++;
				}
				else
				{
					// Pooled locks are reused before new ones are created; AddFirst and
					// RemoveFirst make the pool last-in, first-out.
					if (lockPool.Count > 0)
					{
						safeRefCountedLock = lockPool.First.Value;
						lockPool.RemoveFirst();
					}
					else
					{
						safeRefCountedLock = new RefCountedReaderWriteLock();
					}
	
					safeRefCountedLock.refCount = 1;
					activeLocks[sessionId] = safeRefCountedLock;
				}
			}
	
			return safeRefCountedLock.rwLock;
		}
	
		public static void ReleaseLock(string sessionId)
		{
			RefCountedReaderWriteLock safeRefCountedLock = null;
			lock (activeLocks)
			{
				if (activeLocks.TryGetValue(sessionId, out safeRefCountedLock))
				{
					safeRefCountedLock.refCount--;
				}
				else
				{
					return;
				}
	
				// The held checks apply to the calling thread; ReleaseLock frees all of that
				// thread's holds, so the lock is never pooled while the caller still holds it.
				if(safeRefCountedLock.rwLock.IsReaderLockHeld || safeRefCountedLock.rwLock.IsWriterLockHeld)
                {
						Helper.WriteToApplicationLog("FATAL. Lock pooled before release: " + HttpContext.Current.Request.RawUrl, System.Diagnostics.EventLogEntryType.Error, true);
						safeRefCountedLock.rwLock.ReleaseLock();
                }
	
				if (safeRefCountedLock.refCount == 0)
				{
					lockPool.AddFirst(safeRefCountedLock);
					activeLocks.Remove(sessionId);
				}
			}
		}
    }
}
