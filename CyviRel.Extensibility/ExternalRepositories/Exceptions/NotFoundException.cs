using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	/// <summary>
	/// The item does not exist in the repository.
	/// </summary>
	[Serializable]
	public class NotFoundException : ConnectorException
	{
		public NotFoundException()
			: base(ErrorType.NotFound, "The item was not found.")
		{
		}

		public NotFoundException(string message)
			: base(ErrorType.NotFound, message)
		{
		}

		public NotFoundException(string message, Exception innerException)
			: base(ErrorType.NotFound, message, innerException)
		{
		}

		protected NotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
