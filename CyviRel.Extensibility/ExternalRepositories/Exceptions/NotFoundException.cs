using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class NotFoundException : Exception
	{
		public NotFoundException() { }

		public NotFoundException(string message) : base(message) { }

		public NotFoundException(string message, Exception innerException) : base(message, innerException) { }

		protected NotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
