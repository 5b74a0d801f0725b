using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Applications;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// Turns metadata suggestions into vault property values (implemented by the host).
	/// </summary>
	public interface IMetadataAnalysisResultMapper
	{
		MFilesAPI.PropertyValues ResolvePropertyValues(IOperationContext operationContext, IEnumerable<MetadataSuggestion> metadataSuggestions);

		MFilesAPI.PropertyValue ResolvePropertyValueForTheMappedMetadataSuggestion(IOperationContext operationContext, MetadataSuggestionDeclaration declaration, MetadataSuggestion suggestion);
	}
}
