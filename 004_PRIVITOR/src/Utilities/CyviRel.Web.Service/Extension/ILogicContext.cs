/*
 * Exposes the M-Files application, vault and two authentication tokens that handler logic runs
 * against.
 */
using BriviNor.Structs.Input;
using MFilesAPI;

namespace BriviNor.Extension
{
	public interface ILogicContext
	{
		Authentication CurrentAuthenticationToken { get; }

		Authentication AuthenticationToken { get; }

		MFilesServerApplication MFilesApplication { get; }

		Vault Vault { get; }
	}
}
