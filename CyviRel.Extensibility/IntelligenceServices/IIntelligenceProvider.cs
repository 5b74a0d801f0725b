using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// An intelligence provider: extracts metadata suggestions from files and metadata.
	/// </summary>
	public interface IIntelligenceProvider
	{
		string Name { get; }

		IntelligenceServiceDeclaration Declaration { get; }

		MetadataResult ExtractMetadata(Applications.IOperationContext operationContext, MetadataRequest request);
	}
}
