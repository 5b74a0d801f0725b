/*
 * Declares the JSON target named "FacetJson" with key "facets" for the vault settings schema; the
 * constructor passes the vault and named-value storage straight to the base class.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonAdaptor;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Faceting
{
	public class FacetJson
		:JsonTarget<VaultSettingsSchema>
	{
		public override string Name => "FacetJson";

		public override string Key => "facets";

		public FacetJson(MFilesAPI.Vault vault, NamedValueStorage namedValueStorage)
			: base(vault, namedValueStorage)
		{
		}
	}
}
