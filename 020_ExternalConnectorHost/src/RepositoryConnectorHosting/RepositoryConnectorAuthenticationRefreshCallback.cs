using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Extensibility.ExternalRepositories;

using MFInterop = CyviRel.Common;
using CyviRel.Extensibility.Authentication;
using System.Data;
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Represents a callback instance that is provided to the external repository extension in order to 
    /// retrieve or save the authentication that the user enters.
    /// </summary>
    internal class RepositoryConnectorAuthenticationRefreshCallback : MarshalByRefObject, IAuthenticationDataStore
    {
        #region Public Methods

        /// <summary>
        /// The default constructor for the RepositoryConnectionAuthenticationRefreshCallback.
        /// </summary>
        /// <param name="system">The external repository system name.</param>
        /// <param name="dataAccess">The server vault data access.</param>
        /// <param name="effectiveUser">The effective user.</param>
        public RepositoryConnectorAuthenticationRefreshCallback(string system, IServerVaultDataAccess dataAccess, EffectiveUser effectiveUser)
        {         
            ExtensionName = system;
            ServerAccess = dataAccess;
            ExtensionUser = effectiveUser;
            AuthenticationDataUpdated = false;
        }

        /// <summary>
        /// Updates authentication data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="loginAccount">The login account.</param>
        public void UpdateAuthenticationData(AuthenticationData data, string loginAccount)
        {
            var result = new ExtensionAuthenticationResponse();
            result.ConfigurationName = data.AuthenticationProvider;

            foreach (var pair in data.Data)
            {
                result.Output.Add(new NamedValue(pair.Key, TypedValue.Text(pair.Value))); 
            }

            // The result is now updated.

            // Save the authentication.
            ServerAccess.AddOrUpdateExtensionAuthentication(ExtensionUser.UserId, ExtensionUser.UserType, ExtensionName, loginAccount, result);
            AuthenticationDataUpdated = true;
        }

        /// <summary>
        /// Retrieves authentication data.
        /// </summary>
        /// <param name="plugins">Available authentication plug-ins.</param>
        /// <returns></returns>
        public AuthenticationData RetrieveAuthenticationData(AuthenticationInfoCollection plugins)
        {
            // Convert the plug-ins to the format that is used by the server (in the cache).
            var convertedPlugins = AuthenticationHelper.ConvertPluginInfos(plugins);

            // Retrieve the authentication data from the server.
            // Note: Forces use of cache.
            bool valueChanged = false;
            var external = ServerAccess.GetExtensionAuthenticationFromCache(ExtensionUser.UserId, ExtensionUser.UserType, 
                ExtensionName, convertedPlugins, true, 
            out valueChanged);

            AuthenticationData result = null;
            if (external != null)
            {
                // External authentication is only ever stored as string -> string data.
                Dictionary<string, string> data = new Dictionary<string, string>();
                foreach (var v in external.Output.Where(nv => nv.Value.DataType == DataType.Text))
                {
                    data[v.Name] = v.Value.Value.Text;
                }

                // Create the result.
                result = new AuthenticationData(
                    external.ConfigurationName, 
                    new AuthenticationProperties(data));
            }

            // Return the result.
            return result;
        }
        #endregion Public Methods

        #region Private Fields
        private string ExtensionName { get;  }
        private EffectiveUser ExtensionUser { get; }
        private IServerVaultDataAccess ServerAccess { get; }
        #endregion Private Fields 

        #region Public Properties
        /// <summary>
        /// True if the authentication data has been updated.
        /// </summary>
        public bool AuthenticationDataUpdated
        { get; set; }
        #endregion Public Properties
    }
}
