using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.Common.Exceptions
{
	[Serializable]
	public class HostSerializableStackTrace
	{
		public int Arg0 { get; set; }

		public bool Arg1 { get; set; }

		public HostSerializableStackTrace(int arg0, bool arg1)
		{
			Arg0 = arg0;
			Arg1 = arg1;
		}

		public CyviRel.Extensibility.Hosting.Common.Exceptions.HostSerializableStackTrace AppendFrames(System.Collections.Generic.IEnumerable<System.Diagnostics.StackFrame> arg0)
		{
			throw new NotImplementedException();
		}

		public object GetStackTrace()
		{
			throw new NotImplementedException();
		}

	}
}
