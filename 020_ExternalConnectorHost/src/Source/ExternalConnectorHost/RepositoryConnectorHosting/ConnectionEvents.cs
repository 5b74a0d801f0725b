/*
 * Sorts the responses of a finished connector operation into updated and potentially changed
 * objects, so that events can be raised afterwards. The operation context chooses the rule: either
 * success is taken to mean the object was updated, or every response counts only as potentially
 * changed. The two lists are filled once in the constructor and exposed read-only as sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Contains information about an operation's results for raising events.
    /// Use this data to raise the appropriate events after the operation has ended.
    /// </summary>
    public class ConnectorOperationResultForEvents<TResponse> : IConnectorOperationResultForEvents<TResponse> where TResponse : class, IResponse
    {
        public IEnumerable<TResponse> UpdatedObjects { get { return updatedObjects; } }
        public IEnumerable<TResponse> PotentiallyChangedObjects { get { return potentiallyUpdatedObjects; } }

        private List<TResponse> updatedObjects = new List<TResponse>();
        private List<TResponse> potentiallyUpdatedObjects = new List<TResponse>();
        public ConnectorOperationForEvents Operation { get; private set; }

        public Type ResponseType { get { return typeof(TResponse); } }

        public ConnectorOperationResultForEvents(OperationContextForEvents operationContext, IEnumerable<TResponse> responses)
        {
            Operation = operationContext.Operation;
            if (operationContext.ObjectResultHandling == OperationContextForEvents.ResultingObjectHandling.AssumeObjectsUpdateIfOperationSucceeded)
            {
                // Example: three responses, two successful, give two updated objects and one
                // potentially changed object. The input sequence is enumerated twice here.
                updatedObjects.AddRange(responses.Where(response => response.Successful));
                potentiallyUpdatedObjects.AddRange(responses.Where(response => response.Successful == false));
            }
            else if (operationContext.ObjectResultHandling == OperationContextForEvents.ResultingObjectHandling.ObjectsChangedBasedOnConnectorResult)
            {
                // In this mode nothing is reported as definitely updated, whether it succeeded or
                // not.
                potentiallyUpdatedObjects.AddRange(responses);
            }
            else
            {
                // Any other handling value is rejected before the object can be used.
                throw new ArgumentException("Unknown value for specifying how the objects should be treated.");
            }
        }
    }
}
