using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	/// <summary>
	/// The operation was cancelled.
	/// </summary>
	[Serializable]
	public class CancelledException : ConnectorException
	{
		public CancelledException()
			: base(ErrorType.Cancelled, "The operation was cancelled.")
		{
		}

		public CancelledException(string message)
			: base(ErrorType.Cancelled, message)
		{
		}

		public CancelledException(string message, Exception innerException)
			: base(ErrorType.Cancelled, message, innerException)
		{
		}

		protected CancelledException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
