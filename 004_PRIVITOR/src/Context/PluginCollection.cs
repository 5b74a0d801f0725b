using MFiles.AuthenticationProviders;
using BriviNor.Utils;
using MFilesAPI;
using PRIVITOR.Utils;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Caching;

namespace BriviNor.Context
{
	/// <summary>
	/// Contains a collection of authentication plugins.
	/// </summary>
	public class PluginCollection
	{
		/// <summary>
		/// Instantiate a new <see cref="PluginCollection"/> connection-independent.
		/// </summary>
		/// <param name="context">The logic context.</param>
		/// <returns>A new instance of <see cref="PluginCollection"/>.</returns>
		public static PluginCollection Acquire(MivaLia.LogicContext context)
        {
			return PluginCollection.Acquire
				(
					context.HttpContext,
					context.Options
				);
        }

		/// <summary>
		/// Instantiate a new <see cref="PluginCollection"/> for a given vault
		/// </summary>
		/// <param name="context">The logic context.</param>
		/// <param name="vaultGUID">The GUID of the vault.</param>
		/// <returns>A new instance of <see cref="PluginCollection"/>.</returns>
		public static PluginCollection Acquire(MivaLia.LogicContext context, string vaultGUID)
        {
			return PluginCollection.Acquire
				(
					context.HttpContext,
					context.Options,
					vaultGUID
				);
        }

		/// <summary>
		/// Instantiate a new <see cref="PluginCollection"/> connection-independent.
		/// </summary>
		/// <param name="context">The http context.</param>
		/// <param name="options">M-Files connection options.</param>
		/// <returns>A new instance of <see cref="PluginCollection"/>.</returns>
		public static PluginCollection Acquire(HttpContext context, MivaLia.Options options)
		{
			return PluginCollection.Acquire
			(
				context,
				options,
				""
			);
		}

		/// <summary>
        /// Instantiate a new <see cref="PluginCollection"/> for a given vault
        /// </summary>
        /// <param name="context">The http context.</param>
        /// <param name="options">M-Files connection options.</param>
        /// <param name="vaultGUID">The GUID of the vault.</param>
        /// <returns>A new instance of <see cref="PluginCollection"/>.</returns>
        public static PluginCollection Acquire(HttpContext context, MivaLia.Options options, string vaultGUID)
        {
            // Fetch the parts of the request context.
            var httpRequest = context.Request;

            var scheme = Helper.GetCurrentScheme(httpRequest);
            var authority = Helper.GetCurrentAuthority(httpRequest);
            var baseEndpoint =
                scheme + "://" + authority + httpRequest.ApplicationPath.TrimEnd('/')
                + "/authentication/";

            // Values for plugin information.
            string username = "";
            string domain = "";
            string vaultHostname = authority;
            MFLoginAccountType accountType = MFLoginAccountType.MFLoginAccountTypeMFiles;
            string targetPluginName = "";

            // Copy the connection options used locally.
            string protocolSequence = options.ProtocolSequence;
            string networkAddress = options.Server;
            string endpoint = options.Endpoint;

            // Try to fetch the plugin collection from cache.
            return Acquire(context, baseEndpoint, username, domain, vaultGUID, vaultHostname, accountType, targetPluginName, protocolSequence, networkAddress, endpoint);
        }

        /// <summary>
        /// Fetches a cached plugin collection or creates and caches a new one.
        /// </summary>
        /// <param name="context">The http context.</param>
        /// <param name="baseEndpoint">The base endpoint URL for plugins.</param>
        /// <param name="username">The username of the login attempt.</param>
        /// <param name="domain">The domain of the login attempt.</param>
        /// <param name="vaultGUID">The GUID of the vault.</param>
        /// <param name="hostname">The hostname of the vault connection.</param>
        /// <param name="accountType">The login protocol being used.</param>
        /// <param name="targetPluginName">The specific plugin being targetted.</param>
        /// <param name="protocolSequence">The M-Files protocol sequence being used.</param>
        /// <param name="networkAddress">The M-Files network address being used.</param>
        /// <param name="endpoint">The M-Files endpoint being used.</param>
        /// <returns></returns>
        private static PluginCollection Acquire(HttpContext context, string baseEndpoint, string username, string domain, string vaultGUID, string hostname, MFLoginAccountType accountType, string targetPluginName, string protocolSequence, string networkAddress, string endpoint)
		{
			var cacheKey = string.Format("PluginCollection:un={0}&d={1}&vg={2}&hn={3}&at={4}&tpn={5}&ps={6}&na={7}&e={8}"
				, username, domain, vaultGUID, hostname, accountType, targetPluginName, protocolSequence, networkAddress, endpoint
			);

			// Try to fetch cached collection.
			var pc = (PluginCollection)context.Cache.Get(cacheKey);

			if(pc == null)
			{
				// Create a new plugin collection.
				pc = new PluginCollection(baseEndpoint, username, domain, vaultGUID, hostname, accountType, targetPluginName, protocolSequence, networkAddress, endpoint);
				// Insert into the cache
				context.Cache.Insert(
					cacheKey,
					pc,
					/* cacheDependency */ null,
					/* absoluteExpiration */ System.DateTime.UtcNow.AddMinutes( 5 ),
					/* slidingExpiration */ Cache.NoSlidingExpiration
				);
			}

			return pc;
		}

		/// <summary>
		/// Contains the underlying plugin info objects.
		/// </summary>
		public Dictionary<string, PluginInfo> pluginsByName = new Dictionary<string, PluginInfo>();

		/// <summary>
		/// These are cached, as linking requires some code inspection of the assembly, which can be time-consuming.
		/// </summary>
		public Dictionary<string, PluginInstance> interfacesByName = new Dictionary<string, PluginInstance>();

		/// <summary>
		/// Instantiate a new <see cref="PluginCollection"/>.
		/// </summary>
		/// <param name="baseEndpoint">The base endpoint URL for plugins.</param>
		/// <param name="username">The username of the login attempt.</param>
		/// <param name="domain">The domain (NetBIOS name) of the login attempt.</param>
		/// <param name="vaultGUID">The GUID of the vault of the login attempt.</param>
		/// <param name="hostname">The hostname of the vault connection.</param>
		/// <param name="accountType">The login protocol being used.</param>
		/// <param name="targetPluginName">The specific plugin being targetted.</param>
		/// <param name="protocolSequence">The M-Files protocol sequence being used.</param>
		/// <param name="networkAddress">The M-Files network address being used.</param>
		/// <param name="endpoint">The M-Files endpoint being used.</param>
		public PluginCollection(string baseEndpoint, string username, string domain, string vaultGUID, string hostname, MFLoginAccountType accountType, string targetPluginName, string protocolSequence, string networkAddress, string endpoint)
		{            
			// Fetch the plugin infos.
			var application = new MFilesServerApplicationClass();
			var allPluginInfos = application.GetAuthenticationPluginInformation(username, domain, vaultGUID, hostname, accountType, targetPluginName, protocolSequence, networkAddress, endpoint);

			// The default plugin must be unique.
			bool defaultSet = false;

			// For each plugin info, check it is suitable and fetch them to the dictionary.
			foreach (PluginInfo pluginInfo in allPluginInfos)
			{
				// If the default plugin has already been set previously. we can't have more than one default plugin.
				if(defaultSet && pluginInfo.IsDefault)
				{
					throw new ApplicationException("More than one default plugin has been set. Contact your system administrator.");
				}

				// If this is a normal login plugin (i.e. not an anonymous login-preventation plugin), fetch the plugin.
				if(this.PluginLoginRequired(pluginInfo.Configuration))
				{
					this.pluginsByName[pluginInfo.Name] = pluginInfo;
				}

                if (pluginInfo.IsDefault)
				{
					defaultSet = true;
				}
			}

            // Store the base endpoint.
            this.BaseEndpoint = baseEndpoint;
		}

		/// <summary>
		/// Returns a value to indicate whether the collection contains the key.
		/// </summary>
		/// <param name="key">The key to find.</param>
		/// <returns>True if the value was found, else false.</returns>
		public bool ContainsKey(string key)
		{
			return this.pluginsByName.ContainsKey(key);
		}

		/// <summary>
		/// Enumerates the keys in the collection.
		/// </summary>
		public IEnumerable<string> Keys
		{
			get
			{
				return this.pluginsByName.Keys;
			}
		}

		/// <summary>
		/// Attempt to fetch the value for the provided key,
		/// </summary>
		/// <param name="key">The key to find.</param>
		/// <param name="value">The resulting value.</param>
		/// <returns>True if the value was found, else false.</returns>
		public bool TryGetValue(string key, out PluginInstance value)
		{
			if(!this.ContainsKey(key))
			{
				value = null;
				return false;
			}

			value = this[key]; 
			return true;
		}

		/// <summary>
		/// Enumerates the linked plugins.
		/// </summary>
		public IEnumerable<PluginInstance> Values
		{
			get
			{
				return this.pluginsByName.Keys.Select(k => this[k]);
			} 
		}

		/// <summary>
		/// Indexes the linked plugins.
		/// </summary>
		/// <param name="key">The key of the plugin to load.</param>
		/// <returns></returns>
		public PluginInstance this[string key]
		{
			get
			{
				// If this is an unlinked interface, link it, load it and cache it.
				if(!interfacesByName.ContainsKey(key))
				{
					interfacesByName[key] = LoadPlugin(pluginsByName[key]);
				}
				// Return a cached copy.
				return interfacesByName[key];
			}
		}

		public int Count
		{
			get
			{
				return pluginsByName.Count;
			}
		}

		/// <summary>
		/// The base endpoint for plugins
		/// </summary>
		public string BaseEndpoint 
		{
            get;
            protected set;
		}

		/// <summary>
		/// Load a provided plugin, returning the linked instance.
		/// </summary>
		/// <param name="pluginInfo">The plugin info about where the plugin is located.</param>
		/// <returns>The linked plugin interface.</returns>
		public PluginInstance LoadPlugin(PluginInfo pluginInfo)
		{
			// Fetch the installation directory.
			var application = new MFilesServerApplicationClass();
			var version = application.GetAPIVersion();
			var installDirKey = string.Format("Software\\Motive\\M-Files\\{0}", version.Display);
			var installDirValue = RegistryHelper.ReadRegValue
			(
				RegistryHelper.HKEY_LOCAL_MACHINE,
				RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative,
				installDirKey,
				"InstallDir"
			).GetValue().ToString();

			// Link to the assembly.           
			var assembly = Assembly.LoadFrom(System.IO.Path.Combine(installDirValue, "Bin\\anycpu", pluginInfo.AssemblyName + ".dll"));
			// Fetch the interface type.
			var interfaceType = assembly.GetTypes().Where(t => typeof(IWebAuthentication).IsAssignableFrom(t)).Single();
			// Instantiate.
			object plugin = interfaceType.GetConstructor(Type.EmptyTypes).Invoke(null);

            // Get the endpoint to the plugin.
            var endpoint = this.BaseEndpoint + HttpUtility.UrlEncode(pluginInfo.Name);

            // Return the cast pugin.
			return new PluginInstance(pluginInfo, (IWebAuthentication)plugin, endpoint);
		}

		/// <summary>
		/// Enumeration support.
		/// </summary>
		/// <returns></returns>
		public System.Collections.Generic.IEnumerator<KeyValuePair<string, PluginInstance>> GetEnumerator()
		{
			// Return a key-value enumeration of keys and this[key].
			return this.Keys.Select(k => new KeyValuePair<string, PluginInstance>(k, this[k])).GetEnumerator();
		}

		/// <summary>
		/// Returns true if the plugin is a login plugin, or false if not.
		/// </summary>
		/// <param name="pluginConfiguration"></param>
		/// <returns></returns>
		public bool PluginLoginRequired(NamedValues pluginConfiguration)
		{
			foreach (string key in pluginConfiguration.Names)
			{
				if(key == "UseClientSidePlugin" && pluginConfiguration[key].ToString().ToLower() == "false")
				{
					return false;
				}
			}

			return true;
		}
	}
}
