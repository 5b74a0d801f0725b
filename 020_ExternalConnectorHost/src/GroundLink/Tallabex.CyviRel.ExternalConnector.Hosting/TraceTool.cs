using CyviRel.Extensibility.Applications;
using MFiles.VAF.Configuration;

using MFilesAPI;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Text;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
	/// <summary>
	/// Implement EventLog + TraceSource logging, compatible with Vault Application return values.
	/// </summary>
	public class GroundLinkLogger
	{
		/// <summary>
		/// Default event log.
		/// </summary>
		public const string EventSource = "M-Files Ground Link";

		public List<string> Headers { get; private set; } = new List<string>();

		public bool LogDebugMessages { get; set; } = true;

		/// <summary>
		/// Default trace options. All tracing is off by default.
		/// </summary>
		private GroundLinkTraceOptions traceOptions = new GroundLinkTraceOptions();

		/// <summary>
		/// Source for TraceEvent messages
		/// </summary>
		private TraceSource traceSource = new TraceSource("GL", SourceLevels.All);

		/// <summary>
		/// Current target of trace messages.
		/// </summary>
		private TraceListener traceListener;

		static readonly Dictionary<EventLogEntryType, GroundLinkTraceLevel> traceTypesByTraceLevel = new Dictionary<EventLogEntryType, GroundLinkTraceLevel>
		{
			{ EventLogEntryType.Error,         GroundLinkTraceLevel.Error },
			{ EventLogEntryType.Warning,       GroundLinkTraceLevel.Warning },
			{ EventLogEntryType.Information,   GroundLinkTraceLevel.Info },
			{ EventLogEntryType.SuccessAudit,  GroundLinkTraceLevel.Verbose },
			{ EventLogEntryType.FailureAudit,  GroundLinkTraceLevel.Verbose },
		};

		private bool traceError = false;

		private Dictionary<GroundLinkTraceCategory, string> categoryNames;

		public GroundLinkLogger(params string[] headers)
		{
			Headers.AddRange(headers);

			if (!EventLog.SourceExists(EventSource) && UnitTestStatus.NotTesting)
			{
				// Vault Application setup:
				// 
				// The app tend to fail if there is no admin rights.
				// CreateEventSource might fail even though SourceExists returns false
				// in any case it should've been setup during Connector registration

				try
				{
					EventLog.CreateEventSource(EventSource, "Application");
				}
				catch (Exception)
				{
					if (!EventLog.SourceExists(EventSource))
						throw;
				}
			}
		}

		/// <summary>
		/// Writes EventLog- and TraceEvent- messages.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="message"></param>
		/// <param name="headers"></param>
		/// <param name="exception"></param>
		public virtual void Log(EventLogEntryType type, string message, Exception exception, IEnumerable<string> headers)
		{
			// Skip entries while testing
			if (UnitTestStatus.Testing)
				return;

			var logMessage = FormatEntry(headers, message, exception);
			EventLog.WriteEntry(EventSource, logMessage, type);

			var messageStr = 
				// Prefer custom message over exception message
				!string.IsNullOrEmpty(message) ? message :
				// Skip null exceptions
				(exception != null ? exception.Message :
				// Exception is also null or empty => nothing to log
				null);

			if (messageStr != null)
			{
				TraceEvent(traceTypesByTraceLevel[type], GroundLinkTraceCategory.Default, messageStr);
			}
		}

		protected virtual string FormatEntry(IEnumerable<string> headers, string message, Exception exception)
		{
			var logMessage = string.Join(Environment.NewLine, headers);

			if (!string.IsNullOrEmpty(message))
				logMessage += Environment.NewLine + message;

			if (exception != null)
				logMessage += FormatException(exception);

			return logMessage;
		}

		protected virtual string FormatException(Exception exception)
		{
			// Write exception chain to the EventLog

			var data = new StringBuilder();

			data.AppendLine();
			data.AppendLine(exception.Message);
			data.AppendLine(exception.StackTrace);

			if (exception is AggregateException outerEx)
			{
				foreach (var ex in outerEx.InnerExceptions)
				{
					data.AppendLine(FormatException(ex));
				}
			}
			else if (exception.InnerException != null)
			{
				data.AppendLine(FormatException(exception.InnerException));
			}

			return data.ToString();
		}

		/// <summary>
		/// Debug messages are skipped if inst.LogDebugMessages is disabled
		/// </summary>
		/// <param name="message"></param>
		public void Debug(string message, Exception exception = null)
		{
			if (LogDebugMessages)
				Log(EventLogEntryType.Information, message, exception, Headers);
		}

		/// <summary>
		/// Logs an informational message.
		/// </summary>
		/// <param name="message"></param>
		public void Info(string message)
		{
			Log(EventLogEntryType.Information, message, null, Headers);
		}

        public void Warn(string message, Exception exception = null)
        {
            Log(EventLogEntryType.Warning, message, exception, Headers);
        }

        public void Error(string message, Exception exception = null)
		{
			Log(EventLogEntryType.Error, message, exception, Headers);
		}

        public GroundLinkLogger Extend(params string[] additionalHeaders)
        {
            additionalHeaders = additionalHeaders ?? new string[0];

            return new GroundLinkLogger(Headers.Concat(additionalHeaders).ToArray());
        }

		public static string VaultHeader(Vault vault)
		{
			return string.Format(Strings.GroundLink_LogHeader_Vault, vault.Name, vault.GetGUID());
		}

		public static string ApplicationHeader(IApplicationContext appContext)
		{
			return string.Format(Strings.GroundLink_LogHeader_Application, appContext.Name, appContext.Guid.ToString("B"));
		}

        public void SetTraceOptions(GroundLinkTraceOptions traceOptions)
        {
            if (traceOptions == null)
                throw new ArgumentNullException("traceOptions");

            this.traceOptions = traceOptions;
        }

		/// <summary>
		/// Sets target where to trace all TraceEvent and TraceData messages.
		/// </summary>
		/// <param name="traceListener"></param>
		public void SetTraceListener(TraceListener traceListener)
		{
			if (traceListener == null)
				throw new ArgumentNullException(nameof(traceListener));

			lock (traceSource)
			{
				// Skip same instance
				if (this.traceListener == traceListener)
					return;

				if (categoryNames == null)
				{
					categoryNames = new Dictionary<GroundLinkTraceCategory, string>();
					var categoryEnum = typeof(GroundLinkTraceCategory);
					foreach (var val in Enum.GetValues(categoryEnum))
					{
						categoryNames[(GroundLinkTraceCategory)val] = Enum.GetName(categoryEnum, val);
					}
				}

				// Attach listener foreach source
				traceSource.Listeners.Add(traceListener);

				// Remove previous
				if (this.traceListener != null)
					traceSource.Listeners.Remove(this.traceListener);

				// Set instance
				this.traceListener = traceListener;
				this.traceError = false;
			}
		}

		public bool CanTrace(GroundLinkTraceLevel level, GroundLinkTraceCategory category)
		{
			return traceListener != null && 
				!traceError && 
				traceOptions.CanTrace(level, category);
		}

		/// <summary>
		/// Writes a trace event to the trace source.
		/// Version which takes extra arguments of the stuff to log.
		/// </summary>
		/// <param name="level">The trace level.</param>
		/// <param name="category">The trace category.</param>
		/// <param name="format">A format string that contains zero or more format items, which correspond to objects in the args array.</param>
		/// <param name="args">An object array containing zero or more objects to format.</param>
		public void TraceEvent(GroundLinkTraceLevel level, GroundLinkTraceCategory category, string format, params object[] args)
		{
			if (!CanTrace(level, category))
				return;

			try
			{
				var message = $"{DateTime.UtcNow.ToString("o")} {categoryNames[category]} {format}";

				if (args == null || args.Length == 0)
				{
					traceSource.TraceEvent((TraceEventType)level, 0, message);
				}
				else
				{
					traceSource.TraceEvent((TraceEventType)level, 0, message, args);
				}
			}
			catch (Exception e)
			{
				// Handle locking
				lock (traceSource)
				{
					// Might throw something, like when log path is not accessible.
					// Disable tracing to prevent all new messages
					traceError = true;
				}

				Error("Writing trace failed. Tracing will be disabled.", e);
			}
		}

		/// <summary>
		/// Writes a formatted Error message to all trace listeners in the TraceSource's Listeners 
		/// collection, if the event type is supported through the filter,
		/// if there is one.
		/// </summary>
		/// <param name="format">A format string that contains zero or more format items, which correspond to objects in the args array.</param>
		/// <param name="args">An object array containing zero or more objects to format.</param>
		public void TraceError(string format, params object[] args)
		{
			TraceEvent(GroundLinkTraceLevel.Error, GroundLinkTraceCategory.Default, format, args);
		}

		/// <summary>
		/// Writes a formatted Warning message to all trace listeners in the TraceSource's Listeners 
		/// collection, if the event type is supported through the filter,
		/// if there is one.
		/// </summary>
		/// <param name="format">A format string that contains zero or more format items, which correspond to objects in the args array.</param>
		/// <param name="args">An object array containing zero or more objects to format.</param>
		public void TraceWarning(string format, params object[] args) 
		{
			TraceEvent(GroundLinkTraceLevel.Warning, GroundLinkTraceCategory.Default, format, args);
		}

		/// <summary>
		/// Writes a formatted Informational message to all trace listeners in the TraceSource's Listeners 
		/// collection, if the event type is supported through the filter,
		/// if there is one.
		/// </summary>
		/// <param name="format">A format string that contains zero or more format items, which correspond to objects in the args array.</param>
		/// <param name="args">An object array containing zero or more objects to format.</param>
		public void TraceInfo(string format, params object[] args) 
		{
			TraceEvent(GroundLinkTraceLevel.Info, GroundLinkTraceCategory.Default, format, args);
		}

		/// <summary>
		/// Writes a formatted Verbose message to all trace listeners in the TraceSource's Listeners 
		/// collection, if the event type is supported through the filter,
		/// if there is one.
		/// </summary>
		/// <param name="category">The trace category.</param>
		/// <param name="format">A format string that contains zero or more format items, which correspond to objects in the args array.</param>
		/// <param name="args">An object array containing zero or more objects to format.</param>
		public void TraceVerbose(GroundLinkTraceCategory category, string format, params object[] args) 
		{
			TraceEvent(GroundLinkTraceLevel.Verbose, category, format, args);
		}
	}
}
