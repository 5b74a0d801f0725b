using System;
using MFilesAPI;

namespace CyviRel.Extensibility.GroundLink
{
	/// <summary>
	/// An operation context that knows the vault access of its user without a vault call (over GroundLink).
	/// </summary>
	public interface IVaultAccessResolver
	{
		bool CheckVaultAccess(MFVaultAccess desiredVaultAccess);
	}
}
