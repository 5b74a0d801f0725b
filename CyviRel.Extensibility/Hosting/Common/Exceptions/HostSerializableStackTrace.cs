using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CyviRel.Extensibility.Hosting.Common.Exceptions
{
	/// <summary>
	/// A call stack as text, so that it crosses AppDomains with an exception.
	/// </summary>
	[Serializable]
	public class HostSerializableStackTrace
	{
		private readonly List<string> frames;

		/// <summary>
		/// The current call stack, without the given number of innermost frames.
		/// </summary>
		public HostSerializableStackTrace(int skipFrames, bool fileInfo)
			: this(new StackTrace(skipFrames + 1, fileInfo).GetFrames() ?? new StackFrame[0])
		{
		}

		private HostSerializableStackTrace(IEnumerable<StackFrame> stackFrames)
			: this(stackFrames.Select(FormatFrame))
		{
		}

		private HostSerializableStackTrace(IEnumerable<string> frames)
		{
			this.frames = frames.ToList();
		}

		/// <summary>
		/// This call stack, followed by the given frames.
		/// </summary>
		public HostSerializableStackTrace AppendFrames(IEnumerable<StackFrame> stackFrames)
		{
			return new HostSerializableStackTrace(this.frames.Concat(stackFrames.Select(FormatFrame)));
		}

		public string GetStackTrace()
		{
			return string.Join(Environment.NewLine, this.frames);
		}

		public override string ToString()
		{
			return this.GetStackTrace();
		}

		private static string FormatFrame(StackFrame frame)
		{
			var method = frame.GetMethod();
			string text = "   at " + (method == null ? "?" : method.DeclaringType?.FullName + "." + method.Name);
			if (frame.GetFileName() != null)
				text += " in " + frame.GetFileName() + ":line " + frame.GetFileLineNumber();
			return text;
		}
	}
}
