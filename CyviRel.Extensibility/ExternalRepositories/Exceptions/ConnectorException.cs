using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories.Exceptions
{
	/// <summary>
	/// An error of a connector, of a given <see cref="ErrorType"/>. Crosses AppDomains by serialization.
	/// </summary>
	[Serializable]
	public class ConnectorException : Exception
	{
		public ConnectorException(ErrorType errorType)
			: this(errorType, errorType.ToString(), null)
		{
		}

		public ConnectorException(ErrorType errorType, string message)
			: this(errorType, message, null)
		{
		}

		public ConnectorException(ErrorType errorType, string message, Exception innerException)
			: base(message, innerException)
		{
			this.ErrorType = errorType;
		}

		protected ConnectorException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.ErrorType = (ErrorType)info.GetInt32(nameof(this.ErrorType));
		}

		public ErrorType ErrorType { get; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(nameof(this.ErrorType), (int)this.ErrorType);
		}
	}
}
