using MFiles.AuthenticationProviders;
using MFilesAPI;

namespace BriviNor.Context
{
	/// <summary>
	/// Represents an instance of a loaded authentication plugin.
	/// </summary>
	public class PluginInstance
	{
		public PluginInstance(PluginInfo pluginInfo, IWebAuthentication plugin, string endpoint)
		{
            PluginInfo = pluginInfo;

			// Fetch the plugin itself and its endpoint.
			Plugin = plugin;
            Endpoint = endpoint;

			// Copy the configuration of the plugin info into a string dictionary.
			Configuration = new StringDictionary();
			var configuration = pluginInfo.Configuration;
			for (int i = 0; i < configuration.Names.Count; i++)
			{
				var id = configuration.Names[i + 1];
				Configuration[id] = (string)configuration[id];
			}
		}

        /// <summary>
        /// The plugin info.
        /// </summary>
        public PluginInfo PluginInfo { get; protected set; }

		/// <summary>
		/// The instance of the plugin as fetched using reflection.
		/// </summary>
		public IWebAuthentication Plugin { get; protected set; }

		/// <summary>
		/// The endpoint of the instance.
		/// </summary>
		public string Endpoint { get; protected set; }

		/// <summary>
		/// The configuration dictionary.
		/// </summary>
		public StringDictionary Configuration { get; protected set; }
	}
}
