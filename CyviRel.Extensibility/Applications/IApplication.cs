using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// A vault application as the host drives it.
	/// </summary>
	public interface IApplication
	{
		IEnumerable<IService> Services { get; }

		void Initialize(IOperationContext operationContext, IApplicationContext applicationContext);

		void Reinitialize(IOperationContext operationContext, IApplicationContext applicationContext);

		void Uninitialize(IOperationContext operationContext, IApplicationContext applicationContext);
	}
}
