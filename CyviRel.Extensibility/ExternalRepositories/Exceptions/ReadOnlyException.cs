using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	/// <summary>
	/// The repository does not allow changes.
	/// </summary>
	[Serializable]
	public class ReadOnlyException : ConnectorException
	{
		public ReadOnlyException()
			: base(ErrorType.NotSupported, "The repository is read-only.")
		{
		}

		public ReadOnlyException(string message)
			: base(ErrorType.NotSupported, message)
		{
		}

		public ReadOnlyException(string message, Exception innerException)
			: base(ErrorType.NotSupported, message, innerException)
		{
		}

		protected ReadOnlyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
