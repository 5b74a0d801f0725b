/*
 * An AccessDeniedException for denied authentication. Its only state is an HResult built by
 * CyviRelException.GetCyviRelErrorCode from 2399, and the serialization constructor restores
 * through the base.
 */
using CyviRel.Extensibility.Common.Exceptions;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions
{
	[Serializable]
	class AuthenticationDeniedException
		: AccessDeniedException
	{
		public AuthenticationDeniedException()
		{
			HResult = CyviRelException.GetCyviRelErrorCode(2399u);
		}

		#region Serialization

		protected AuthenticationDeniedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
