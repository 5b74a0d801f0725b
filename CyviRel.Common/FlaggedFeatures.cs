namespace CyviRel.Common
{
	/// <summary>
	/// Feature flags of the product. A class, not a namespace, so that <c>FlaggedFeatures.Server.X</c> resolves under <c>using CyviRel.Common;</c>.
	/// </summary>
	public static class FlaggedFeatures
	{
		/// <summary>
		/// Feature switches of the server. All features are on by default, except F25539 (GroundLink in a Service Fabric /
		/// multi-server deployment: the server here is a single on-premises process); a host or a test may change one.
		/// Read by name through reflection (public static bool properties), so a missing name hides its feature.
		/// </summary>
		public static class Server
		{
			public static bool F1942_EOT { get; set; } = true;
			public static bool F1942_GroundLink { get; set; } = true;
			public static bool F19538_vNextConfigServiceFabric { get; set; } = true;
			public static bool F25539_GroundLinkForServiceFabricAndMultiServer { get; set; } = false;  // off: single-server deployment
			public static bool F4107_DuplicatesFunctionality { get; set; } = true;
			public static bool F5426_SmartSearchFacets { get; set; } = true;
			public static bool F5494_ClientSettings { get; set; } = true;
			public static bool F5664_IndexerSettings { get; set; } = true;
			public static bool F6632_DocumentComparison { get; set; } = true;
			public static bool F6834_HierarchicalRealObjectTypeProperty { get; set; } = true;
			public static bool F750_TranslatableTitles { get; set; } = true;
			public static bool F8284_MoveNotificationTemplatesToAvs { get; set; } = true;
			public static bool f4063_ExtIndexingInDB { get; set; } = true;
			public static bool f4063_VaultServerAttachments { get; set; } = true;
			public static bool MetadataResultsCache { get; set; } = true;
			public static bool RepositoryHostCrawlerDisplayData { get; set; } = true;
			public static bool SearchInExternalViewFolder { get; set; } = true;
			public static bool SettingsManager { get; set; } = true;
			public static bool T150685_ModifyUserDuringReplication { get; set; } = true;
			public static bool us18597_SharedIndexConfiguration { get; set; } = true;
			public static bool us28553_RestrictIMLConnectionCount { get; set; } = true;
			public static bool us6814_FileExtensionExclusion { get; set; } = true;
			public static bool us9958_AllowReplyTo { get; set; } = true;
			public static bool V21359_AutomaticSemanticAliases { get; set; } = true;
		}
	}
}
