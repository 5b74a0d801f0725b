/*
 * Records object versions returned for repository connections whose declaration enables the
 * TrackFiles debug option, indexing them first by file size and then by object version.
 * UpdateTrackingState maintains the set of enabled connections and an overall enabled flag under a
 * write lock. TrackObject checks both under a read lock, then stores each file outside the lock in
 * concurrent dictionaries.
 */
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public class ObjectTracker : IDisposable
	{
		/// <summary>
		/// Maps a file size to the object versions that have a file of that size; an object version
		/// with several files appears under each of their sizes.
		/// </summary>
		private ConcurrentDictionary<long, ConcurrentDictionary<ObjVer, ObjectVersion>> ObjectsByFileSize { get; set; }
		private readonly HashSet<string> enabledForSystems = new HashSet<string>();

		private System.Threading.ReaderWriterLockSlim rwLock = new System.Threading.ReaderWriterLockSlim();

		private bool enabled = false;
		private bool disposedValue = false;

		public ObjectTracker()
		{
			this.ObjectsByFileSize = new ConcurrentDictionary<long, ConcurrentDictionary<ObjVer, ObjectVersion>>();
		}

		/// <summary>
		/// The connection is removed first, so a connection that is gone, cannot open sessions or
		/// no longer asks for tracking ends up disabled; enabled stays true while any other
		/// connection is still tracked.
		/// </summary>
		public void UpdateTrackingState(string connectionId, RemoteRef<IRepositoryConnection> connectionHandle)
		{
			rwLock.EnterWriteLock();
			try
			{
				enabledForSystems.Remove(connectionId);

				var connection = connectionHandle?.Target;

				if (connection == null || !connection.CanOpenSessions)
				{
					// Update enabled state (enabled if enabled for some)
					if (enabledForSystems.Count == 0)
						enabled = false;
					else
						enabled = true;

					return;
				}


				if (connection.Declaration.DebugOptions.TrackFiles)
					enabledForSystems.Add(connectionId);

				if (enabledForSystems.Count > 0)
				{
					enabled = true;
				}
				else
				{
					enabled = false;
				}
			}
			finally
			{
				rwLock.ExitWriteLock();
			}
		}


		#region TrackObject

		internal void TrackObject(string system, ObjectVersionEx objectVersion)
		{
			// read enableness related stuff
			rwLock.EnterReadLock();
			try
			{
				if (!this.enabled)
					return;

				if (!this.enabledForSystems.Contains(system))
					return;
			}
			finally
			{
				rwLock.ExitReadLock();
			}

			// Recording happens after the read lock is released; the concurrent dictionaries let
			// parallel callers add entries without it.
			foreach (var file in objectVersion.Files)
			{
				this.TrackFile(objectVersion, file);
			}
		}

		private void TrackFile(ObjectVersionEx objectVersion, ObjectFile file)
		{
			var sizeDict =
				this.ObjectsByFileSize.GetOrAdd(file.Size, key => new ConcurrentDictionary<ObjVer, ObjectVersion>());

			var objVer = new ObjVer(objectVersion.ObjectLevelInfo.ObjID, objectVersion.Version);

			// TryAdd keeps the first object version stored for an ObjVer; later ones for the same
			// object and version are ignored.
			sizeDict.TryAdd(objVer, objectVersion);
		}
		#endregion TrackObject

		#region IDisposable Support

		/// <summary>
		/// Calling it again does nothing; the lock is disposed only when this is called from
		/// Dispose.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (this.disposedValue)
				return;

			if (disposing)
			{
				rwLock.Dispose();
			}

			rwLock = null;

			disposedValue = true;
		}

		// This code added to correctly implement the disposable pattern.
		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
		}
		#endregion
	}
}
