using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class AccessDeniedException : Exception
	{
		public AccessDeniedException() { }

		public AccessDeniedException(string message) : base(message) { }

		public AccessDeniedException(string message, Exception innerException) : base(message, innerException) { }

		protected AccessDeniedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
