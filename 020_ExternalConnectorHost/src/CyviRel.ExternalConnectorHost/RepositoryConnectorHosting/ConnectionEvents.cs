using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using System.Threading.Tasks;
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public class ConnectionEvents
    {
        private string ExternalRepositoryConnectionId { get; set; }

        private RepositoryConnectorHost host;

        public event EventHandler<ObjectEventArgs> ObjectsChanged;

        public event EventHandler<ConnectionOperationFailedEventArgs> OperationFailed;

        public ConnectionEvents(RepositoryConnectorHost host, string connectionId)
        {
            this.host = host;
            ExternalRepositoryConnectionId = connectionId;
        }

        protected void RaiseObjectsChangedEvent(
            ConnectorOperationForEvents operation,
            IReadOnlyCollection<ConnectorCallResult> newObjects,
            IReadOnlyCollection<ConnectorCallResult> probablyRemovedObjects,
            IReadOnlyCollection<ConnectorCallResult> updatedObjects,
            bool canUserSeeAllObjects)// Pass this in by the external connector.
        {
            // As connectors needs to track down changes to all objects, we need to make sure connector objects are in place
            EventHandler<ObjectEventArgs> ev = ObjectsChanged;
            if (ev != null)
            {
                var trackableRemovedObjects = probablyRemovedObjects;
                // Do we need to check whether target object version is visible.
                if (!canUserSeeAllObjects && trackableRemovedObjects.Any())
                {
                    // We need to track visibility on the removed objects due to being 1:n innerobjects...
                    var objvers = new ObjVerCollection(trackableRemovedObjects.Select(r => new ObjVer(r.OriginalObjVer, ObjVerVersion.Latest())).ToList());
                    Task.Factory.StartNew(() =>
                    {
                        // Report the error through the application host to the event to avoid scheduling issues with object version verification (in host vault context).
                        host.ApplicationHost.ErrorReporter.ReportError(
                            host.GetConnectionFullNameAndId(ExternalRepositoryConnectionId),
                            () => host.VerifyVersionVisibility(CallContext.Background, VersionVisibilityCheckContext.EventRelay, objvers));
                    });
                    trackableRemovedObjects = new List<ConnectorCallResult>();
                }

                if (newObjects.Any() || trackableRemovedObjects.Any() || updatedObjects.Any())
                {
                    var evArgs = new ObjectEventArgs(
                        ExternalRepositoryConnectionId,
                        operation,
                        newObjects,
                        trackableRemovedObjects,
                        updatedObjects);

                    ev(host, evArgs);
                }
            }
        }

        protected void RaiseOperationFailedEvent(Exception error)
        {
            EventHandler<ConnectionOperationFailedEventArgs> ev = OperationFailed;
            if (ev != null)
            {
                ConnectionOperationFailedEventArgs evArgs;
                var ex = error as ConnectorException;
                if (ex != null)
                {
                    evArgs = new ConnectionOperationFailedEventArgs(ExternalRepositoryConnectionId, ex);
                }
                else
                {
                    evArgs = new ConnectionOperationFailedEventArgs(ExternalRepositoryConnectionId, error);
                }
                ev(this, evArgs);
            }
        }
    }
}
