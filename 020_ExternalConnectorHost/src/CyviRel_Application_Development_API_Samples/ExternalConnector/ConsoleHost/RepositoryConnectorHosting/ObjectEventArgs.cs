using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Represents the EventArgs-class for the ObjectOperationResult when a ObjectCreated-event is raised
	/// by a started repository connection.
    /// </summary>
    public class ObjectEventArgs : EventArgs
    {
		public string ExternalRepositoryName { get; private set; }

		public ConnectorOperationForEvents Operation { get; }

		/// <summary>
		/// The new objects
		/// </summary>
		public IReadOnlyCollection<ConnectorCallResult> NewObjects { get; private set; }

		/// <summary>
		/// The removed objects
		/// </summary>
		public IReadOnlyCollection<ConnectorCallResult> RemovedObjects { get; private set; }

		/// <summary>
		/// The updated objects.
		/// </summary>
		public IReadOnlyCollection<ConnectorCallResult> UpdatedObjects { get; private set; }

		public bool CanUserSeeAllObjects { get; private set; }


        /// <summary>
        /// Creates an ObjectEventArgs from the RepositoryConnection
        /// </summary>
		internal ObjectEventArgs(
			string externalRepositoryName,
			ConnectorOperationForEvents operation,
			IReadOnlyCollection<ConnectorCallResult> newObjects,
			IReadOnlyCollection<ConnectorCallResult> removedObjects,
			IReadOnlyCollection<ConnectorCallResult> updatedObjects)
        {
			ExternalRepositoryName = externalRepositoryName;
			this.Operation = operation;
			NewObjects = newObjects;
			RemovedObjects = removedObjects;
			UpdatedObjects = updatedObjects;
        }
	}
}
