using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	/// <summary>
	/// Someone else took over the object's check-out.
	/// </summary>
	[Serializable]
	public class LockOverriddenException : ConnectorException
	{
		public LockOverriddenException()
			: base(ErrorType.LockOverridden, "The object is no longer checked out.")
		{
		}

		public LockOverriddenException(string message)
			: base(ErrorType.LockOverridden, message)
		{
		}

		public LockOverriddenException(string message, Exception innerException)
			: base(ErrorType.LockOverridden, message, innerException)
		{
		}

		protected LockOverriddenException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
