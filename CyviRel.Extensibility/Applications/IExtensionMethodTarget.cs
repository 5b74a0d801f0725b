using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// A service that answers vault extension method calls.
	/// </summary>
	public interface IExtensionMethodTarget
	{
		bool CheckExtensionMethodAccess(IOperationContext operationContext, string instance, string method);

		string ExecuteExtensionMethod(IOperationContext operationContext, string instance, string method, string input);
	}
}
