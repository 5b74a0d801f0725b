/*
 * An AccessDeniedException whose message is the ConnectionUnavailableOrDisabled format string with
 * the given connection id inserted into it.
 */
using System;
using System.Runtime.Serialization;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions
{
	[Serializable]
	class UnresponsiveConnectionException
		: AccessDeniedException
	{
		public UnresponsiveConnectionException(string connectionId)
			: base(string.Format(ErrorStrings.ConnectionUnavailableOrDisabled, connectionId))
		{
		}

		#region Serialization

		protected UnresponsiveConnectionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
