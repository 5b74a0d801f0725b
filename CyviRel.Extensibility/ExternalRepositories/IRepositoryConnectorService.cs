using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Applications;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A plug-in service that offers connections to external repositories.
	/// </summary>
	public interface IRepositoryConnectorService : IService
	{
		/// <summary>
		/// The IDs of the configured connections; with refresh the configuration is read again.
		/// </summary>
		IEnumerable<string> GetRepositoryConnectionIds(IOperationContext operationContext, bool refresh);

		IRepositoryConnection CreateRepositoryConnection(IOperationContext operationContext, string connectionId);
	}
}
