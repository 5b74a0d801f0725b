/*
 * Exposes vault settings operations to COM callers. Each entry point clones the incoming vault and
 * works on the clone. When done it releases both the clone and the caller's vault COM object, so
 * the passed vault must not be used afterwards. Extension method calls are parsed from a JSON
 * string array into path, command and parameters, then handed to a VaultSettingsMFAdminController
 * with a request context. Licences set through SetLicenseForProductFeature live in one dictionary
 * that every request context shares, so they should be set before the requests that depend on
 * them.
 */
using MFiles.VAF.Configuration.AdminConfigurations;
using MFilesAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using CyviRel.VaultSettingsManager.JsonTargets;

namespace CyviRel.VaultSettingsManager
{
    [ComVisible(true)]
	[Guid("7231E37F-2101-5542-90C1-3DFE8E3DF129")]
    public class CoVaultSettingsManager : IVaultSettingsManager
    {
		/// <summary>
		/// Licence flags keyed by product feature. This same instance is handed to every
		/// VaultSettingRequestContext, so later updates are seen by contexts still in use.
		/// </summary>
		private Dictionary<ProductFeature, bool> licensedFeatures;

        public CoVaultSettingsManager()
        {
            // Hooks assembly resolution for the whole AppDomain, so dependencies the runtime
            // cannot find are looked up next to this assembly; each new instance adds another
            // handler.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomainAssemblyResolve);
			this.licensedFeatures = new Dictionary<ProductFeature, bool>();
		}

		public string ExecuteExtensionMethod(MFilesAPI.Vault vaultOriginal, long userId, string method, string input)
		{
			// Work is done on a clone; the finally block releases both this clone and the caller's
			// object.
			Vault vault = new MFilesAPI.Vault();
			vault.CloneFrom(vaultOriginal);
			try
			{
				string path, command;
				string[] @params;
				try {
					// Malformed JSON, a JSON null or fewer than two elements all end in the catch
					// below; e.g. ["VaultSettings","GetConfiguration","x"] gives path
					// VaultSettings, command GetConfiguration and params ["x"].
					var costyle = Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(input);
					path = costyle[0];
					command = costyle[1];
					@params = costyle.Skip(2).ToArray();
				} catch (Exception) {
					throw new InvalidOperationException("Expected at least 2 parameters to be passed in a JSON array string: [ \"<domainPath>\", \"<domainCommand>\", ... ].");
				}
				// The login account check is skipped for GetDomain and for a userId of zero or
				// less.
				bool checkLogin = (command != "GetDomain") && (userId > 0);

				if (checkLogin) {
					try
					{
						vault.UserOperations.GetLoginAccountOfUser((int)userId);
					}
					catch (Exception)
					{
						// Validate for a user without a login account answers an empty string
						// instead of failing.
						if (command == "Validate")
						{
							return "";
						}
						throw new InvalidOperationException(Resources.TextResources.Error_LoginAccountMissing);
					}
				}
				var manager = new VaultSettingsMFAdminController(vault, method, true);
				var requestContext = new VaultSettingRequestContext(vault, (int)userId, this.licensedFeatures);
				return manager.ProcessRequest(requestContext, path, command, @params);
			}
			finally
			{
				if (vault != null && Marshal.IsComObject(vault))
				{
					Marshal.ReleaseComObject(vault);
				}
				if (vaultOriginal != null && Marshal.IsComObject(vaultOriginal))
				{
					Marshal.ReleaseComObject(vaultOriginal);
				}
			}
        }

		public string GetSettingsJson(MFilesAPI.Vault vaultOriginal, long userId)
		{
			Vault vault = new MFilesAPI.Vault();
			vault.CloneFrom(vaultOriginal);
			try
			{
				var path = "VaultSettings";
				var command = "GetConfiguration";
				string[] @params = null;
				// Fixed request that reads the VaultSettings configuration with no parameters;
				// unlike ExecuteExtensionMethod there is no login account check and the method
				// name is fixed.
				var manager = new VaultSettingsMFAdminController(vault, "MFiles.VaultSettings.BuiltInVaultExtensionMethod", false);
				var requestContext = new VaultSettingRequestContext(vault, (int)userId, this.licensedFeatures);
				return manager.ProcessRequest(requestContext, path, command, @params);
			}
			finally
			{
				if (vault != null && Marshal.IsComObject(vault))
				{
					Marshal.ReleaseComObject(vault);
				}
				if (vaultOriginal != null && Marshal.IsComObject(vaultOriginal))
				{
					Marshal.ReleaseComObject(vaultOriginal);
				}
			}
        }

        public string GetClientSettings(MFilesAPI.Vault vaultOriginal, long userId)
        {
			Vault vault = new MFilesAPI.Vault();
			vault.CloneFrom(vaultOriginal);
            try
            {
                // Client settings are read straight from named value storage through ClientJson,
                // without the admin controller.
                return new ClientJson(vault, new NamedValueStorage(vault)).LoadJson();
            }
            finally
            {
                if (vault != null && Marshal.IsComObject(vault))
                {
                    Marshal.ReleaseComObject(vault);
                }
                if (vaultOriginal != null && Marshal.IsComObject(vaultOriginal))
                {
                    Marshal.ReleaseComObject(vaultOriginal);
                }
            }
        }

        private static Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Check for the assembly in the current folder first.
            var folder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Keeps the simple name before the first comma, e.g. "Foo, Culture=neutral" looks for
            // Foo.dll; a name without a comma makes Substring throw.
            var nameOnly = args.Name.Substring(0, args.Name.IndexOf(','));
            var subFile = System.IO.Path.Combine(folder, nameOnly + ".dll");
            if (System.IO.File.Exists(subFile))
            {
                return Assembly.LoadFrom(subFile);
            }
            else if (Assembly.GetExecutingAssembly().FullName == args.Name)
            {
                return Assembly.GetExecutingAssembly();
            }
            return null;
        }

		/// <summary>
		/// Inserts or overwrites the flag, so the last call for a feature wins; the long is cast to
		/// ProductFeature without a range check.
		/// </summary>
		public void SetLicenseForProductFeature(long productFeature, bool valid)
		{
			ProductFeature feature = (ProductFeature)productFeature;
			if (licensedFeatures.ContainsKey(feature))
			{
				licensedFeatures[feature] = valid;
			}
			else
			{
				licensedFeatures.Add(feature, valid);
			}
		}
	}
}
