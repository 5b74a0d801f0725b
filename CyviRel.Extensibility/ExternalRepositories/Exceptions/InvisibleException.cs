using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class InvisibleException : Exception
	{
		public InvisibleException() { }

		public InvisibleException(string message) : base(message) { }

		public InvisibleException(string message, Exception innerException) : base(message, innerException) { }

		protected InvisibleException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
