using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// What the host offers to an application: access to the other applications' extensions,
	/// to the hosted repository connections and to the server's text services.
	/// </summary>
	public interface IServerAccess
	{
		IApplicationExtensionAccess ApplicationExtensions { get; }

		IRepositoryConnectorAccess RepositoryConnectors { get; }

		IIntelligenceServiceAccess IntelligenceServices { get; }

		/// <summary>
		/// Asks the server to restart the vault applications (e.g. after new assemblies arrived).
		/// </summary>
		void RequestVaultApplicationRestart();
	}

	/// <summary>
	/// The extensions that the vault's applications offer.
	/// </summary>
	public interface IApplicationExtensionAccess
	{
		IEnumerable<ApplicationExtensionInfo> GetApplicationExtensionInfos(string extensionType);

		ApplicationExtension GetApplicationExtension(Guid applicationGuid, string extensionType, string instanceId, object configuration);
	}

	/// <summary>
	/// The repository connections that the host runs.
	/// </summary>
	public interface IRepositoryConnectorAccess
	{
		/// <summary>
		/// Tells the host that the vault's structure changed, so cached mappings are stale.
		/// </summary>
		void NotifyVaultStructureChange();

		/// <summary>
		/// Drops the host's state of a connection; with reconnect the host opens it again.
		/// </summary>
		void InvalidateRepositoryConnection(IOperationContext operationContext, ExternalRepositories.IRepositoryConnectorService service, string connectionId, bool reconnect);
	}

	/// <summary>
	/// The server's text extraction and language detection.
	/// </summary>
	public interface IIntelligenceServiceAccess
	{
		string GetTextContent(string filePath, IntelligenceServices.ContentExtractionOptions options);

		IntelligenceServices.LanguageDetectionResult DetectTextLanguage(string text);
	}
}
