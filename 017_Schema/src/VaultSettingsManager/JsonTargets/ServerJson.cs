/*
 * Supplies only a name and the "configuration" key to JsonTarget<VaultSettingsSchema>, leaving
 * loading and conversion to the base class.
 */
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;

namespace CyviRel.VaultSettingsManager.JsonTargets
{
  public class ServerJson : JsonTarget<VaultSettingsSchema>
  {
    public override string Name => "ServerJson";
    public override string Key => "configuration";

    public ServerJson(MFilesAPI.Vault vault, NamedValueStorage namedValueStorage)
      : base(vault, namedValueStorage)
    { }
  }
}
