using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.Common.Exceptions
{
	/// <summary>
	/// An error that the server reports to its clients by an error code of its own (an HRESULT).
	/// </summary>
	[Serializable]
	public class CyviRelException : Exception
	{
		public CyviRelException()
		{
		}

		public CyviRelException(string message) : base(message)
		{
		}

		public CyviRelException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected CyviRelException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// The HRESULT of a server error code: a failure in the interface facility with the code.
		/// </summary>
		public static int GetCyviRelErrorCode(uint errorCode)
		{
			return unchecked((int)(0x80040000u | (errorCode & 0xFFFFu)));
		}
	}
}
