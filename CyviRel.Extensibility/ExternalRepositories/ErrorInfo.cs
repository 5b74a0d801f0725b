using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Why a connector could not return the data of an item.
	/// </summary>
	[Serializable]
	public class ErrorInfo
	{
		public ErrorInfo(ErrorType type, string message = null, Exception exception = null)
		{
			this.Type = type;
			this.Message = message ?? exception?.Message ?? type.ToString();
			this.Exception = exception;
		}

		public ErrorInfo(ErrorType type, Exception exception)
			: this(type, null, exception)
		{
		}

		public ErrorType Type { get; }

		public string Message { get; }

		public Exception Exception { get; }
	}
}
