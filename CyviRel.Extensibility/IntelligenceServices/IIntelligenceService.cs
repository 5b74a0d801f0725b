using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.Terminologies;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// A plug-in service that creates intelligence providers, one per configured instance.
	/// </summary>
	public interface IIntelligenceService : IService
	{
		IEnumerable<string> GetConfiguredInstances();

		bool IsProviderEnabled(IOperationContext operationContext, string providerId);

		IIntelligenceProvider CreateProvider(IOperationContext operationContext, string providerId);

		ITerminology GetTerminology(IOperationContext operationContext, string providerId);
	}
}
