using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Applications
{
	[Serializable]
	public class ServiceDisconnectedException : Exception
	{
		public ServiceDisconnectedException() { }

		public ServiceDisconnectedException(string message) : base(message) { }

		public ServiceDisconnectedException(string message, Exception innerException) : base(message, innerException) { }

		protected ServiceDisconnectedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
