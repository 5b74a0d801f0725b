/*
 * Request context handed to the settings admin controller, carrying the vault, the user ID and the
 * shared licence flags.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;
using MFiles.VAF.Configuration.AdminConfigurations;
using Newtonsoft.Json;
using MFilesAPI;

namespace CyviRel.VaultSettingsManager
{
    public class VaultSettingRequestContext : DefaultConfigurationRequestContextEx
    {
        /// <summary>
        /// The dictionary is shared with the caller, not copied, so later licence changes are
        /// visible here.
        /// </summary>
        private Dictionary<ProductFeature, bool> LicensedFeatures { get; set; }

        public override MFilesAPI.SessionInfo CurrentUserSessionInfo
        {
            get
            {
                // Always null, so only CurrentUserID identifies the user in this context.
                return null;
            }
        }

        public VaultSettingRequestContext(MFilesAPI.Vault vault, int userId, Dictionary<ProductFeature, bool> licensedFeatures)
        {
            if (vault == null)
            {
                throw new ArgumentNullException("vault");
            }
            this.Vault = vault;
            this.CurrentUserID = userId;
            this.LicensedFeatures = licensedFeatures;
        }

        public bool IsLicenseValid(ProductFeature productFeature)
        {
            // A feature that was never set counts as unlicensed: absent or false gives false, and
            // only a stored true gives true.
            return LicensedFeatures.ContainsKey(productFeature) && LicensedFeatures[productFeature];
		}
    }
}
