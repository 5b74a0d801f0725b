using System;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	/// <summary>
	/// Where the connections of an external object type service are configured.
	/// </summary>
	public enum ConfigurationMode
	{
		/// <summary>In the vault's external object type definitions (a connection string).</summary>
		ConnectionString,

		/// <summary>In the service's own configuration.</summary>
		ServiceConfiguration,
	}
}
