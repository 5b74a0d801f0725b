using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// A service that offers application extensions.
	/// </summary>
	public interface IApplicationExtensionService : IService
	{
		IEnumerable<ExtensionInfo> GetExtensionInfos(string extensionType);

		ApplicationExtension GetExtension(string extensionType, string instanceId, object configuration);
	}
}
