/*
 * A JsonTarget over VaultSettingsSchema with the key "indices"; the constructor only passes the
 * vault and named value storage to the base class.
 */
using MFiles.VAF.Configuration;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using MFiles.VAF.Configuration.JsonAdaptor;

namespace CyviRel.VaultSettingsManager.JsonTargets
{
    /// <summary>
    /// Allows overriding index settings.
    /// </summary>
    public class IndexJson : JsonTarget<VaultSettingsSchema>
    {
        public override string Name => nameof(IndexJson);

        /// <summary>
        /// This key and Name are the only things that set this class apart from ClientJson.
        /// </summary>
        public override string Key => "indices";

        public IndexJson(MFilesAPI.Vault vault, NamedValueStorage namedValueStorage) : base(vault, namedValueStorage)
        {
        }
    }
}
