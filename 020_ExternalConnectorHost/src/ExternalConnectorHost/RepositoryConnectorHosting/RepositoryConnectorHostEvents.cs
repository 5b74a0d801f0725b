using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// A class for handling repository connector host events.
    /// </summary>
    public class RepositoryConnectorHostEvents
        :
        IDisposable
    {
        #region Fields

        /// <summary>
        /// The repository connector host.
        /// </summary>
        private RepositoryConnectorHost host;

        /// <summary>
        /// True if the instance has been disposed.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Lock protecting the event invokers.
        /// </summary>
        private ReaderWriterLockSlim eventsLock = new ReaderWriterLockSlim();

        /// <summary>
        /// The event invokers by connection id.
        /// </summary>
        private Dictionary<string, ConnectionEventInvoker> eventsBySystem = new Dictionary<string, ConnectionEventInvoker>();

        #endregion

        #region Events

        /// <summary>
        /// Raised when the status of a connection changes.
        /// </summary>
        public event EventHandler<ConnectionStatusEventArgs> ConnectionStatusChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="host">The repository connector host.</param>
        public RepositoryConnectorHostEvents(RepositoryConnectorHost host)
        {
            this.host = host;
        }

        #endregion

        #region Public members

        /// <summary>
        /// Gets the connection events for the specified external repository.
        /// </summary>
        /// <param name="externalRepositoryName">The external repository name.</param>
        /// <returns>The connection events.</returns>
        public ConnectionEvents ForSystem(string externalRepositoryName)
        {
            return this.ForInvoking(externalRepositoryName);
        }

        #endregion

        #region Internal members

        /// <summary>
        /// Raises an event indicating that objects from the result of a visibility check have changed.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="affectedObjects">The affected objects.</param>
        internal void RaiseObjectEventsFromVisiblityResponse(
            RepositoryConnectorContext context,
            IConnectorOperationResultForEvents<VersionVisibilityCheckResponse> affectedObjects)
        {
            var removedObjects = new List<ConnectorCallResult>();
            var updatedObjects = new List<ConnectorCallResult>();

            updatedObjects.AddRange(
                (from affectedObject in affectedObjects.UpdatedObjects
                 select ConnectorCallResult.ConstructFrom(context, affectedObject)));

            // Go through the list of objects that are possibly changed into an invisible state 
            // and figure out if the object has been updated or completely removed in some version.
            foreach (var potentiallyInvisibleObject in affectedObjects.PotentiallyChangedObjects)
            {
                if (IsRemoved(potentiallyInvisibleObject.Error))
                {
                    // If the error is "object removed/destoyed", it has been removed.
                    removedObjects.Add(ConnectorCallResult.ConstructFrom(context, potentiallyInvisibleObject));
                }
                else if (potentiallyInvisibleObject.Successful && !potentiallyInvisibleObject.Visible)
                {
                    // If the object is not visible for some reason, but there is a visible version available then the object has been updated.
                    if(potentiallyInvisibleObject.LatestVisibleVersion != null)
                    {
                        updatedObjects.Add(ConnectorCallResult.ConstructFrom(context, potentiallyInvisibleObject));
                    }
                    // If there isn't any visible version available then the object is no longer available.
                    else
                    {
                        removedObjects.Add(ConnectorCallResult.ConstructFrom(context, potentiallyInvisibleObject));
                    }
                }
            }

            this.TriggerObjectChangedEventsIfNeeded(
                context, 
                affectedObjects.Operation, 
                new List<ConnectorCallResult>(), 
                removedObjects, 
                updatedObjects);
        }

        /// <summary>
        /// Raises an event indicating that objects from the result of an object data request have changed.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="affectedObjects">The affected objects.</param>
        internal void RaiseObjectEventsFromObjectVersionDataResponse(
            RepositoryConnectorContext context,
            IConnectorOperationResultForEvents<ObjectVersionDataResponse> affectedObjects)
        {
            // Objects reported as removed are gone; an object returned in another version than the one asked for has changed.
            var potentiallyChanged = affectedObjects.PotentiallyChangedObjects.ToList();
            this.TriggerObjectChangedEventsIfNeeded(
                context,
                affectedObjects.Operation,
                new List<ConnectorCallResult>(),
                potentiallyChanged.Where(r => IsRemoved(r.Error)).Select(r => ConnectorCallResult.ConstructFrom(context, r)).ToList(),
                affectedObjects.UpdatedObjects.Concat(potentiallyChanged.Where(r => r.Successful && !r.RequestedIdentity.IsLatest && !r.RequestedIdentity.Equals(r.Result.Identity)))
                    .Select(r => ConnectorCallResult.ConstructFrom(context, r)).ToList());
        }

        /// <summary>
        /// Raises an event indicating that objects have changed.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="affectedObjects">The affected objects.</param>
        internal void RaiseObjectEventsFromConnectorCallResult(
            RepositoryConnectorContext context,
            IConnectorOperationResultForEvents<ConnectorCallResult> affectedObjects)
        {
            var newObjects = new List<ConnectorCallResult>();
            var removedObjects = new List<ConnectorCallResult>();
            var updatedObjects = new List<ConnectorCallResult>();

            updatedObjects.AddRange(affectedObjects.UpdatedObjects);

            // Go through the list of objects that are possibly changed, but not updated, 
            // and figure out if the object has been updated or completely removed
            // in some version.
            foreach (var potentiallyChangedObject in affectedObjects.PotentiallyChangedObjects)
            {
                if (IsRemoved(potentiallyChangedObject.Error))
                {
                    // If the error is "object removed/destoyed",
                    // it has been removed.
                    removedObjects.Add(potentiallyChangedObject);
                }
                else if (potentiallyChangedObject.Successful)
                {
                    // New objects have a new identity but no original identity.
                    // In this case, fire the NewObjects event.
                    if (potentiallyChangedObject.CurrentObjectVersionIdentity != null &&
                            potentiallyChangedObject.OriginalObjectVersionIdentity == null)
                    {
                        newObjects.Add(potentiallyChangedObject);
                    }
                    // Old release version.
                    // Account for the case when the version id exists and it is different to what is asked 
                    // but the versions are not same (comparison could be made: some negative version => LatestCheckedIn => some real version number).
                    else if (!potentiallyChangedObject.OriginalObjectVersionIdentity.IsLatest &&
                             potentiallyChangedObject.CurrentObjectVersionIdentity != potentiallyChangedObject.OriginalObjectVersionIdentity)
                    {
                        updatedObjects.Add(potentiallyChangedObject);
                    }
                    // Null identities of the new object mean that the object is deleted.
                    // In this case, fire the RemovedObjects event.
                    else if (potentiallyChangedObject.CurrentObjectVersionIdentity == null &&
                             potentiallyChangedObject.OriginalObjectVersionIdentity != null)
                    {
                        removedObjects.Add(potentiallyChangedObject);
                    }
                }
            }

            TriggerObjectChangedEventsIfNeeded(context, affectedObjects.Operation, newObjects, removedObjects, updatedObjects);
        }

        /// <summary>
        /// Raises the operation failed event.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        /// <param name="error">The error that occured.</param>
        internal void RaiseOperationFailedEvent(string connectionId, Exception error)
        {                        
            Task.Run(() =>
            {
                // If the consuming event handler throws an exception.
                this.host.ApplicationHost.ErrorReporter.ReportError(this.host.GetConnectionFullNameAndId(connectionId), () =>
                {
                    this.ForInvoking(connectionId).RaiseOperationFailedEvent(error);
                });
            }
            );
        }

        /// <summary>
        /// If the configuration is saved in for the external connector, this is called to notify that it is updated.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        internal void ConnectionConfigurationUpdated(string connectionId)
        {
            var connectionStatusChanged = this.ConnectionStatusChanged;
            if (connectionStatusChanged != null)
            {
                var updated = new ConnectionStatusEventArgs(connectionId, ConnectionStatusEventArgs.StatusChange.ConfigurationUpdated);
                connectionStatusChanged.Invoke(this, updated);
            }
        }
        
        /// <summary>
        /// Notifies that the connection has been invalidated.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        internal void ConnectionInvalidated(string connectionId)
        {
            var connectionStatusChanged = this.ConnectionStatusChanged;
            if (connectionStatusChanged != null)
            {
                var updated = new ConnectionStatusEventArgs(connectionId, ConnectionStatusEventArgs.StatusChange.Invalidated);
                connectionStatusChanged.Invoke(this, updated);
            }
        }
        #endregion

        #region Private helper methods

        /// <summary>
        /// Is the specified error info representing an error that the object has been removed/destroyed.
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>        
        private static bool IsRemoved(ErrorInfo error)
        {
            if(error !=null )
            {
                switch(error.Type)
                {
                    case ErrorType.ObjectRemoved:
                        return true;
                    default:
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the connection host events intance by external repository name.
        /// </summary>
        /// <param name="externalRepositoryName"></param>
        /// <returns></returns>
        private ConnectionEventInvoker ForInvoking(string externalRepositoryName)
        {
            ConnectionEventInvoker result = null;

            this.eventsLock.EnterReadLock();
            try
            {
                if (this.eventsBySystem.TryGetValue(externalRepositoryName, out result))
                    return result;
            }
            finally
            {
                this.eventsLock.ExitReadLock();
            }

            this.eventsLock.EnterWriteLock();
            try
            {
                if (!this.eventsBySystem.TryGetValue(externalRepositoryName, out result))
                {
                    result = new ConnectionEventInvoker(this.host, externalRepositoryName);
                    this.eventsBySystem[externalRepositoryName] = result;
                }

                return result;
            }
            finally
            {
                this.eventsLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Triggers the object changed events if there are any changed objects.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="newObjects">The new objects.</param>
        /// <param name="removedObjects">The removed objects.</param>
        /// <param name="updatedObjects">The updated objects.</param>
        private void TriggerObjectChangedEventsIfNeeded(
            RepositoryConnectorContext context,
            ConnectorOperationForEvents operation,
            List<ConnectorCallResult> newObjects,
            List<ConnectorCallResult> removedObjects,
            List<ConnectorCallResult> updatedObjects)
        {
            string externalRepositoryConnectionId = context.ConnectionId;
            bool canUserSeeAllObjects = context.CanUserSeeAllObjects;

            // Only call the event if there is something for it
            if (newObjects.Any() ||
                removedObjects.Any() ||
                updatedObjects.Any())
            {
                // Do not wait for the event handler to respond, just ignore the
                // result / any exceptions.
                Task.Factory.StartNew(() =>
                    {
                        // If there is a problem in the event handler, allow connection, but log error.
                        this.host.ApplicationHost.ErrorReporter.ReportError(
                            this.host.GetConnectionFullNameAndId(externalRepositoryConnectionId), 
                            () =>
                            {
                                this.ForInvoking(externalRepositoryConnectionId).RaiseObjectsChangedEvent(
                                    operation,
                                    newObjects, 
                                    removedObjects, 
                                    updatedObjects,
                                    canUserSeeAllObjects);
                            });
                    }
                );
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        /// <param name="disposing">True if called from Dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this.eventsLock.Dispose();
                }

                this.host = null;
                this.eventsBySystem.Clear();
                this.eventsBySystem = null;
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Finalizer has not been implemented.")]
        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion

        #region Private members
        /// <summary>
        /// Connection event invoker is used to start events from cross domain using an instance of this type.
        /// </summary>
        private class ConnectionEventInvoker
            : 
            ConnectionEvents
        {
            #region Constructors
            internal ConnectionEventInvoker(RepositoryConnectorHost host, string connectionId)
                :
                base(host, 
                     connectionId)
            {
            }
            #endregion

            #region Internal methods         
            internal void RaiseObjectsChangedEvent(
                ConnectorOperationForEvents operation,
                IReadOnlyCollection<ConnectorCallResult> newObjects,
                IReadOnlyCollection<ConnectorCallResult> probablyRemovedObjects,
                IReadOnlyCollection<ConnectorCallResult> updatedObjects,
                bool canUserSeeAllObjects)
            {
                base.RaiseObjectsChangedEvent(
                    operation, 
                    newObjects,
                    probablyRemovedObjects,
                    updatedObjects,
                    canUserSeeAllObjects);
            }

            internal void RaiseOperationFailedEvent(Exception error)
            {
                base.RaiseOperationFailedEvent(error);
            }
            #endregion
        }        

        #endregion
    }
}
