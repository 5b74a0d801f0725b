/*
 * Serves REST endpoints for a vault's external repositories: it returns repository icons as PNG
 * bytes, lists authentication targets together with their current status, logs in and out through
 * the vault's extension authentication operations, and starts a plugin login that ends in a
 * redirect. The icon, session login and logout methods URL-decode the route segment before passing
 * it to the vault. LogIn sends the vault either a token or a username and password, then reads
 * back that target's status to report the result. LogInRepository finds its target through
 * GetRepositories. It copies the target's default plugin configuration into a PluginInfo and may
 * register that PluginInfo with the shared plugin collection before redirecting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using MFilesAPI;
using BriviNor;
using Structs = BriviNor.Structs;

namespace PRIVITOR.RestHandlers
{
    public class RepositoryHandler : RestHandler
    {
        [RestMethod("/repositories/(:externalrepository)/icon/(:iconid)", Method = "GET",
            RawOutput = true)]

        public void GetExtRepositoryIcon(string extRepositoryNameID, string iconID)
        {
            // The size falls back to 32 when no "size" parameter is given; int.Parse throws on a
            // non-numeric value such as "large".
            int size = int.Parse(GetParameter("size", "32"));
            // Both route values are decoded before lookup, so an encoded segment such as
            // "my%20repo" reaches the vault as "my repo".
            var icon = (byte[])LogicContext.Vault.ViewOperations.GetIconAsBytes(HttpUtility.UrlDecode(extRepositoryNameID), HttpUtility.UrlDecode(iconID), size);
            // When no icon comes back, nothing is written and no content type is set, so the
            // response body stays empty.
            if (icon != null)
            {
                HttpContext.Response.OutputStream.Write(icon, 0, icon.Length);
                HttpContext.Response.ContentType = "image/png";
            }
        }

        /// <summary>
        /// This will return an list of respositories currently configured in the vault.
        /// Each repository will return their current status in the vault (wether they are
        /// authenticated or not, etc. )
        /// </summary>
        /// <returns>An array of <see cref="Structs.RepositoryAuthenticationTarget"/>.</returns>
        [RestMethod("/repositories", Method = "GET")]
        public Structs.RepositoryAuthenticationTarget[] GetRepositories()
        {
            // Targets and statuses come from separate vault calls and are joined by ID below.
            ExtensionAuthenticationTargets targets =
                LogicContext.Vault.ExtensionAuthenticationOperations.GetExtensionAuthenticationTargets();

            ExtensionAuthenticationStatuses statuses =
                LogicContext.Vault.ExtensionAuthenticationOperations.GetExtensionAuthenticationStatus();

            List<Structs.RepositoryAuthenticationTarget> repositories = new List<Structs.RepositoryAuthenticationTarget>();

            // Every target produces an entry, whether or not a status matches it.
            foreach (ExtensionAuthenticationTarget target in targets)
            {
                Structs.RepositoryAuthenticationTarget lRepository =
                    new Structs.RepositoryAuthenticationTarget(target);

                
                repositories.Add(lRepository);

                // now lets set it's status if it's there
                foreach (ExtensionAuthenticationStatus status in statuses)
                {
                    // The first status whose TargetID equals the target ID is used; a target with
                    // no match keeps whatever status its constructor assigned.
                    if (status.TargetID == target.ID)
                    {
                        lRepository.RepositoryAuthenticationStatus = new Structs.RepositoryAuthenticationStatus(status);
                        break;
                    }
                }
            }

            return repositories.ToArray();
        }

        /// <summary>
        /// This function can be used to authenticate to a repository.  The configuration
        /// should indicate which external repository is being authenticated.
        /// </summary>
        /// <param name="extRepositoryNameID">The id of the external repository we are authenticating with</param>
        /// <param name="authenticationData">The credentials used for authentication a <see cref="Structs.Input.RepositoryAuthentication"/>.</param>
        [RestMethod("/repositories/(:externalrepository)/session", Method = "POST")]
        public Structs.RepositoryAuthenticationStatus LogIn(string extRepositoryNameID, Structs.Input.RepositoryAuthentication authenticationData)
        {
            // A token takes precedence, so username and password are only required when no token
            // is supplied; for example, a token with a null password passes this check.
            if (authenticationData.AuthenticationToken == null)
            {
                if (authenticationData.Username == null || authenticationData.Password == null)
                {
                    throw new ArgumentException("Invalid authentication data.");
                }
            }

            // Need to return the ID so it's using the right authentication service.
            extRepositoryNameID = HttpUtility.UrlDecode(extRepositoryNameID);

            ExtensionAuthenticationResponse lAuthResponse = new ExtensionAuthenticationResponseClass();
            // The configuration name is passed through unchanged so the vault can pick the
            // matching authentication configuration.
            lAuthResponse.ConfigurationName = authenticationData.ConfigurationName;

            if (authenticationData.AuthenticationToken != null)
            {
                // A refresh token is only sent alongside an access token and is ignored in the
                // username and password path.
                lAuthResponse.AuthenticationData.set_Value("Token", authenticationData.AuthenticationToken);

                if (authenticationData.RefreshToken != null)
                {
                    lAuthResponse.AuthenticationData.set_Value("RefreshToken", authenticationData.RefreshToken);
                }
            }
            else
            {
                lAuthResponse.AuthenticationData.set_Value("username", authenticationData.Username);
                lAuthResponse.AuthenticationData.set_Value("password", authenticationData.Password);
            }

            // Any failure raised by the vault login propagates to the caller; on success the
            // status list is re-read so the reply reflects the new session.
            LogicContext.Vault.ExtensionAuthenticationOperations.LogInWithExtensionAuthentication(extRepositoryNameID, lAuthResponse);
            ExtensionAuthenticationStatuses statuses = LogicContext.Vault.ExtensionAuthenticationOperations.GetExtensionAuthenticationStatus();
            Structs.RepositoryAuthenticationStatus retStatus = null;
            foreach (ExtensionAuthenticationStatus status in statuses)
            {
                // The comparison uses the decoded ID; if no status matches, the method returns
                // null.
                if (status.TargetID == extRepositoryNameID)
                {
                    retStatus = new Structs.RepositoryAuthenticationStatus(status);
                    break;
                }
            }

            return retStatus;
        }

        [RestMethod("/repositories/(:externalrepository)/session", Method = "DELETE")]
        public void LogOut(string extRepositoryNameID)
        {
            // Need to return the ID so it's using the right authentication service.
            LogicContext.Vault.ExtensionAuthenticationOperations.LogOutWithExtensionAuthentication(HttpUtility.UrlDecode(extRepositoryNameID));
        }

        [RestMethod("/repositories/(:externalrepository)/login")]
        public void LogInRepository(string extRepositoryNameID)
        {
            // Find the extensions authentication information for the passed ID.
            var repositories = this.GetRepositories();
            var lPluginCollection = BriviNor.Context.PluginCollection.Acquire(LogicContext);
            // "loginuri" is where this response redirects, while the separate "redirecturi"
            // parameter is handed to the plugin through its configuration; either is null when
            // absent.
            string redirectURL = this.GetParameter("loginuri", null);

            foreach (var lRepository in repositories)
            {
                // The route segment is compared as received, without URL decoding, unlike the
                // other endpoints.
                if (lRepository.ID == extRepositoryNameID)
                {
                    PluginInfo lPlugin = new PluginInfoClass();

                    // Only configurations flagged IsDefault are translated; when none is flagged,
                    // the method returns without redirecting.
                    for (int i = 0; i < lRepository.PluginInfoConfigurations.Count; i++)
                    {
                        // now find the default one
                        if (lRepository.PluginInfoConfigurations[i].IsDefault)
                        {
                            // then translate it
                            lPlugin.Configuration = new NamedValuesClass();
                            // Configuration and ConfigurationSource are copied pair by pair from
                            // the dictionaries into the vault's named-value objects.
                            foreach (KeyValuePair<string, string> nvp in lRepository.PluginInfoConfigurations[i].Configuration)
                            {
                                lPlugin.Configuration.set_Value(nvp.Key, nvp.Value);
                            }

                            lPlugin.AssemblyName = lRepository.PluginInfoConfigurations[i].AssemblyName;
                            lPlugin.BridgeClassName = lRepository.PluginInfoConfigurations[i].BridgeClassName;

                            // Add the redirect option to the configuration
                            lPlugin.Configuration.set_Value("RedirectURI", this.GetParameter("redirecturi", null));

                            lPlugin.ConfigurationSource = new NamedValuesClass();
                            foreach (KeyValuePair<string, string> nvp in lRepository.PluginInfoConfigurations[i].ConfigurationSource)
                            {
                                lPlugin.ConfigurationSource.set_Value(nvp.Key, nvp.Value);
                            }

                            // now initialize it
                            if (lPluginCollection.PluginLoginRequired(lPlugin.Configuration))
                            {
                                // The plugin is registered and loaded under its assembly name only
                                // when the collection reports that login is required, replacing
                                // any earlier entry with that name.
                                lPluginCollection.pluginsByName[lPlugin.AssemblyName] = lPlugin;
                                lPluginCollection.interfacesByName[lPlugin.AssemblyName] = lPluginCollection.LoadPlugin(lPlugin);
                            }

                            // Go
                            this.HttpContext.Response.Redirect(redirectURL, false);
                        }
                    }
                    // Processing stops after the first repository with a matching ID; when no ID
                    // matches, the response is left untouched.
                    return;
                }
            }
        }
    }
}
