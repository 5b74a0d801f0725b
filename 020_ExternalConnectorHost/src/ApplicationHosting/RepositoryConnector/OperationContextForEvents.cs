/*
 * Decides, from the connector operation, how the objects resulting from that operation are treated
 * when events are raised: check-in assumes the objects were updated if the operation succeeded,
 * and every other operation relies on what the connector reports.
 */
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public class OperationContextForEvents
    {
        public enum ResultingObjectHandling
        {
            ObjectsChangedBasedOnConnectorResult,
            AssumeObjectsUpdateIfOperationSucceeded
        }

        public ConnectorOperationForEvents Operation { get; }
        public ResultingObjectHandling ObjectResultHandling { get; }

        public OperationContextForEvents(ConnectorOperationForEvents operation)
        {
            this.Operation = operation;

            // Only CheckIn is special-cased; every other value, including any added to the enum
            // later, falls through to the default.
            switch (operation)
            {
                case ConnectorOperationForEvents.CheckIn:
                    this.ObjectResultHandling = ResultingObjectHandling.AssumeObjectsUpdateIfOperationSucceeded;
                    break;
                default:
                    this.ObjectResultHandling = ResultingObjectHandling.ObjectsChangedBasedOnConnectorResult;
                    break;
            }
        }
    }
}
