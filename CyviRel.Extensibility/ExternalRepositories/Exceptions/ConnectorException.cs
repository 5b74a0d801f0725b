using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class ConnectorException : Exception
	{
		public ConnectorException() { }

		public ConnectorException(string message) : base(message) { }

		public ConnectorException(string message, Exception innerException) : base(message, innerException) { }

		protected ConnectorException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
