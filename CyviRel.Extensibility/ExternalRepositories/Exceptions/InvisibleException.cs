using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	/// <summary>
	/// The item exists, but the user does not see it.
	/// </summary>
	[Serializable]
	public class InvisibleException : ConnectorException
	{
		public InvisibleException()
			: base(ErrorType.Invisible, "The item is not visible.")
		{
		}

		public InvisibleException(string message)
			: base(ErrorType.Invisible, message)
		{
		}

		public InvisibleException(string message, Exception innerException)
			: base(ErrorType.Invisible, message, innerException)
		{
		}

		protected InvisibleException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
