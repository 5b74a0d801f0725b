using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Applications;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	/// <summary>
	/// A plug-in service that offers data sources for external object types.
	/// </summary>
	public interface IExternalObjectTypeService : IService
	{
		ConfigurationMode Configurability { get; }

		IEnumerable<string> GetConnectionIds(IOperationContext operationContext, bool refresh);

		IExternalObjectTypeConnection OpenConnection(IOperationContext operationContext, string connectionString, bool placeholderOnly = false);
	}
}
