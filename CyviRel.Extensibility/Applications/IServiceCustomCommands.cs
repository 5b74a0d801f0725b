using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// A service with commands of its own in its configuration sub-domain.
	/// </summary>
	public interface IServiceCustomCommands
	{
		/// <summary>
		/// The commands of an instance, as configuration domain command objects.
		/// </summary>
		IEnumerable<object> GetServiceSubDomainCommandsAsObjects(string instance);
	}
}
