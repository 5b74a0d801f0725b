using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	[Serializable]
	public class ConnectorException : Exception
	{
		public CyviRel.Extensibility.ExternalRepositories.ErrorType ErrorType { get; set; }

		public CyviRel.Extensibility.ExternalRepositories.ErrorType Arg0 { get; set; }

		public string Arg1 { get; set; }

		public System.Exception InnerException { get; set; }

		public ConnectorException(CyviRel.Extensibility.ExternalRepositories.ErrorType arg0, string arg1, System.Exception innerException)
		{
			Arg0 = arg0;
			Arg1 = arg1;
			InnerException = innerException;
		}

		public ConnectorException() { }

		public ConnectorException(string message) : base(message) { }

		public ConnectorException(string message, Exception innerException) : base(message, innerException) { }

		protected ConnectorException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
