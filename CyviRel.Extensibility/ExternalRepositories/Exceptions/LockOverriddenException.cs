using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class LockOverriddenException : Exception
	{
		public LockOverriddenException() { }

		public LockOverriddenException(string message) : base(message) { }

		public LockOverriddenException(string message, Exception innerException) : base(message, innerException) { }

		protected LockOverriddenException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
