using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	public interface IExternalObjectTypeService
	{
		CyviRel.Extensibility.ExternalObjectTypes.ConfigurationMode Configurability { get; }

		object GetConnectionIds(CyviRel.Extensibility.Applications.IOperationContext arg0, bool arg1);

		System.Guid Guid { get; }

		CyviRel.Extensibility.ExternalObjectTypes.IExternalObjectTypeConnection OpenConnection(CyviRel.Extensibility.Applications.IOperationContext arg0, string arg1, bool arg2);

	}
}
