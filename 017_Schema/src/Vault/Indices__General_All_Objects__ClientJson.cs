/*
 * A JsonTarget over VaultSettingsSchema with the key "client"; the constructor only passes the
 * vault and named value storage to the base class.
 */
using MFiles.VAF.Configuration;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using MFiles.VAF.Configuration.JsonAdaptor;

namespace CyviRel.VaultSettingsManager.JsonTargets
{
    /// <summary>
    /// Allows overriding M-Files client settings.
    /// </summary>
    public class ClientJson : JsonTarget<VaultSettingsSchema>
    {
        /// <summary>
        /// Renaming the class changes this value, since nameof follows the identifier.
        /// </summary>
        public override string Name => nameof(ClientJson);

        public override string Key => "client";

        public ClientJson(MFilesAPI.Vault vault, NamedValueStorage namedValueStorage) : base(vault, namedValueStorage)
        {
        }
    }
}
