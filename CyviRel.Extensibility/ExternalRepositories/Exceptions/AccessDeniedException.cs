using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	/// <summary>
	/// The user may not do the operation.
	/// </summary>
	[Serializable]
	public class AccessDeniedException : ConnectorException
	{
		public AccessDeniedException()
			: base(ErrorType.AccessDenied, "Access denied.")
		{
		}

		public AccessDeniedException(string message)
			: base(ErrorType.AccessDenied, message)
		{
		}

		public AccessDeniedException(string message, Exception innerException)
			: base(ErrorType.AccessDenied, message, innerException)
		{
		}

		protected AccessDeniedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
