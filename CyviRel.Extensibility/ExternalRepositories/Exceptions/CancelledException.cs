using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class CancelledException : Exception
	{
		public CancelledException() { }

		public CancelledException(string message) : base(message) { }

		public CancelledException(string message, Exception innerException) : base(message, innerException) { }

		protected CancelledException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
