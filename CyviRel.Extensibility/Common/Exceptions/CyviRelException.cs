using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Common.Exceptions
{
	[Serializable]
	public class CyviRelException : Exception
	{
		public static int GetCyviRelErrorCode(uint arg0)
		{
			throw new NotImplementedException();
		}

		public CyviRelException() { }

		public CyviRelException(string message) : base(message) { }

		public CyviRelException(string message, Exception innerException) : base(message, innerException) { }

		protected CyviRelException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
