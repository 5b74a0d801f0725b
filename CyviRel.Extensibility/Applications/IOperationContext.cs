using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// The context of one operation that the host asks an application to do.
	/// </summary>
	public interface IOperationContext
	{
		/// <summary>
		/// The vault in the transaction of the current operation.
		/// </summary>
		MFilesAPI.Vault TransactionVault { get; }
	}
}
