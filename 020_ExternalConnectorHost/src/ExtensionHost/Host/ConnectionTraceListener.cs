/*
 * Writes one connection's trace events to its own log file under the application's temp path, and
 * names the listener after that connection id. A filter drops any event whose last format argument
 * is not that id.
 */
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;

	using CyviRel.Extensibility.Applications;

	/// <summary>
	/// Collects traces on connector requests.
	/// </summary>
	public class ConnectionTraceListener : TextWriterTraceListener
	{
		public ConnectionTraceListener(string connectionId, IApplicationContext applicationContext)
			: base(GetFileName(connectionId, applicationContext), connectionId)
		{
			// Apply connection id filter
			this.Filter = new ConnectionTraceFilter(connectionId);
		}

		private static string GetFileName(string connectionId, IApplicationContext applicationContext)
		{
			// For id "c1" this gives "c1-trace-<UTC ticks>.log", so listeners created at different
			// ticks write to separate files.
			string fileName = string.Format("{0}-trace-{1}.log", connectionId, DateTime.UtcNow.Ticks);
			return Path.Combine(applicationContext.TempPath, fileName);
		}

		private class ConnectionTraceFilter : TraceFilter
		{
			public string ConnectionId { get; set; }

			public ConnectionTraceFilter(string connectionId)
			{
				this.ConnectionId = connectionId;
			}

			public override bool ShouldTrace(TraceEventCache cache, string source, TraceEventType eventType, int id, string formatOrMessage, object[] args, object data1, object[] data)
			{
				// Events with no arguments cannot carry a connection id, so they are dropped.
				if (args == null || args.Length == 0)
				{
					return false;
				}

				// Callers must pass the connection id as the last argument; string matches compare
				// ordinally and are case-sensitive.
				return args.Last().Equals(this.ConnectionId);
			}
		}
	}
}
