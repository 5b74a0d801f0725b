using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class ReadOnlyException : Exception
	{
		public ReadOnlyException() { }

		public ReadOnlyException(string message) : base(message) { }

		public ReadOnlyException(string message, Exception innerException) : base(message, innerException) { }

		protected ReadOnlyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
