using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	/// <summary>
	/// The repository refused the credentials.
	/// </summary>
	[Serializable]
	public class AuthenticationFailedException : ConnectorException
	{
		public AuthenticationFailedException()
			: base(ErrorType.InvalidCredentials, "Authentication failed.")
		{
		}

		public AuthenticationFailedException(string message)
			: base(ErrorType.InvalidCredentials, message)
		{
		}

		public AuthenticationFailedException(string message, Exception innerException)
			: base(ErrorType.InvalidCredentials, message, innerException)
		{
		}

		protected AuthenticationFailedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
