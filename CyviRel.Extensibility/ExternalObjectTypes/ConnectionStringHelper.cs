using System;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	/// <summary>
	/// The connection string of an external object type that a plug-in serves: the plug-in's GUID, a ';', and the plug-in's own connection string.
	/// </summary>
	public static class ConnectionStringHelper
	{
		public static void Split(string connectionString, out string pluginGuid, out string pluginConnectionString)
		{
			connectionString = connectionString ?? "";
			int separator = connectionString.IndexOf(';');
			if (separator < 0)
			{
				pluginGuid = connectionString.Trim();
				pluginConnectionString = "";
				return;
			}
			pluginGuid = connectionString.Substring(0, separator).Trim();
			pluginConnectionString = connectionString.Substring(separator + 1);
		}
	}
}
