using System.Collections.Generic;
using System.Linq;
using MivaLia;
using MFilesAPI;
using PRIVITOR.Configuration;

namespace PRIVITOR.Applications
{
    /// <summary>
    /// Maintains a cache of applications for the current process
    /// </summary>
    public class ApplicationCache
    {
        /// <summary>
        /// The static instance of this cache.
        /// </summary>
        private static readonly ApplicationCache instance = new ApplicationCache();

        /// <summary>
        /// Gets the default application cache singleton instance
        /// </summary>
        public static ApplicationCache Default { get { return instance; } }

        /// <summary>
        /// Gets all applications for the given vault aperation, possibly forcing a re-read from the vault object
        /// </summary>
        /// <param name="logicContext"></param>
        /// <param name="forceOsRead"></param>
        /// <returns></returns>
        public VaultApplications GetApplications(LogicContext logicContext, bool forceOsRead)
        {
            if (forceOsRead || !this.applicationsByVault.ContainsKey(logicContext.Vault.GetGUID()))
            {
                VaultApplications vault = new VaultApplications();
                vault.Load(logicContext);
                this.applicationsByVault[logicContext.Vault.GetGUID()] = vault;
                return vault;
            }
            else
            {
                return this.applicationsByVault[logicContext.Vault.GetGUID()];
            }
        }

        public ApplicationProvider GetApplication(string appGUID, LogicContext logicContext)
        {
            var vaultApplications = this.applicationsByVault[logicContext.Vault.GetGUID()];
            if (!vaultApplications.Providers.ContainsKey(appGUID))
            {
                vaultApplications.Load(logicContext);
            }

            ApplicationProvider provider = null;
            vaultApplications.Providers.TryGetValue(appGUID, out provider);
            return provider;
        }

        /// <summary>
        /// The internal map of vault guid -> Vault Applications
        /// </summary>
        private readonly Dictionary<string, VaultApplications> applicationsByVault = new System.Collections.Generic.Dictionary<string, VaultApplications>();

        /// <summary>
        /// Default c/tor, but prevent other constructors.
        /// </summary>
        private ApplicationCache() { }
    }
}
