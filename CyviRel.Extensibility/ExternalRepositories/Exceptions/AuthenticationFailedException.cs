using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class AuthenticationFailedException : Exception
	{
		public AuthenticationFailedException() { }

		public AuthenticationFailedException(string message) : base(message) { }

		public AuthenticationFailedException(string message, Exception innerException) : base(message, innerException) { }

		protected AuthenticationFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
