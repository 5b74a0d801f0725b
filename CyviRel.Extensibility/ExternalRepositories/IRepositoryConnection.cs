using System;
using CyviRel.Extensibility.Authentication;
using CyviRel.Extensibility.Terminologies;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A configured connection to an external repository.
	/// </summary>
	public interface IRepositoryConnection
	{
		RepositoryConnectorDeclaration Declaration { get; }

		bool CanOpenSessions { get; }

		ConnectionInfo GetConnectionInfo();

		RepositoryIcon GetConnectionIcon();

		AuthenticationInfoCollection GetSupportedAuthentications(AuthenticationReason reason);

		ITerminology GetTerminology(AuthenticationData authenticationData);

		/// <summary>
		/// Opens a session in the repository as the user that the session information names.
		/// </summary>
		IRepositorySession Open(RepositorySessionInformation sessionInformation);
	}
}
