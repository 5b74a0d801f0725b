/*
 * An AuthenticationFailedException subtype that carries only the caller's message, with a
 * serialization constructor that restores state through the base class.
 */
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions
{
	[Serializable]
	internal class SharedCredentialsMissingException
		: AuthenticationFailedException
	{
		public SharedCredentialsMissingException(string message)
			: base(message)
		{
		}

		#region Serialization

		protected SharedCredentialsMissingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
