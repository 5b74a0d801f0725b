using System;
using System.Diagnostics;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost
{
	/// <summary>
	/// Reports the errors and warnings of the hosted applications to the server's event log.
	/// </summary>
	public class ProviderErrorReporting
		: MarshalByRefObject
	{
		/// <summary>
		/// Reports an error.
		/// </summary>
		public void ReportError( string source, string message ) => this.Report( source, message, EventLogEntryType.Error );

		/// <summary>
		/// Reports an exception as an error.
		/// </summary>
		public void ReportError( string source, Exception exception ) => this.ReportError( source, exception?.ToString() );

		/// <summary>
		/// Runs the action and reports its exception as an error.
		/// </summary>
		public void ReportError( string source, Action action )
		{
			try
			{
				action();
			}
			catch( Exception e )
			{
				this.ReportError( source, e );
			}
		}

		/// <summary>
		/// Reports a warning.
		/// </summary>
		public void ReportWarning( string source, string message ) => this.Report( source, message, EventLogEntryType.Warning );

		/// <summary>
		/// Reports a message of the given type.
		/// </summary>
		public virtual void Report( string source, string message, EventLogEntryType type )
		{
			string text = source + ": " + message;
			if( type == EventLogEntryType.Error )
				Trace.TraceError( text );
			else if( type == EventLogEntryType.Warning )
				Trace.TraceWarning( text );
			else
				Trace.TraceInformation( text );
		}

		/// <summary>
		/// Gets the event log entry type for a connector's error level.
		/// </summary>
		public static EventLogEntryType ErrorLevelToEventLogType( ErrorLevel errorLevel )
		{
			if( errorLevel >= ErrorLevel.Major )
				return EventLogEntryType.Error;
			return EventLogEntryType.Warning;
		}

		public override object InitializeLifetimeService() => null;
	}
}
