/*
 * An AccessDeniedException for denied interactive authentication. The parameterless constructor
 * sets its HResult from CyviRelException.GetCyviRelErrorCode with 2398, and the serialization
 * constructor restores through the base.
 */
using CyviRel.Extensibility.Common.Exceptions;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions
{
	[Serializable]
	class InteractiveAuthenticationDeniedException
		: AccessDeniedException
	{
		public InteractiveAuthenticationDeniedException()
		{
			HResult = CyviRelException.GetCyviRelErrorCode(2398u);
		}

		#region Serialization

		protected InteractiveAuthenticationDeniedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
