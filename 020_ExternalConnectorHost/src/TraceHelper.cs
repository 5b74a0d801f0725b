using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    using CyviRel.Extensibility.ExternalRepositories;

    /// <summary>
    /// Contains helpers that can be used for trace output (for debug purposes).
    /// </summary>
    public static class TraceHelper
    {
        /// <summary>
        /// Traces an error to the .NET trace log.	
        /// </summary>
        /// <param name="options">The logging options of the connection.</param>
        /// <param name="connectionId">The identifier of the current connection.</param>
        /// <param name="format">The format string to use (using the same format than used by <see cref="string.Format"/>).</param>
        /// <param name="args">The string formatting arguments.</param>
        public static void TraceError(LoggingOptions options, string connectionId, string format, params object[] args)
        {
            if (!options.Enabled)
                return;

            if (args != null)
            {
                Trace.TraceError(
                    GetFinalFormatString(format, args),
                    args.Concat(new[] { connectionId }).ToArray());
            }
            else
            {
                Trace.TraceError(
                    string.Format("{0}, {1}", format, 0),
                    connectionId);
            }
        }

        /// <summary>
        /// Traces information to the .NET trace log.	
        /// </summary>
        /// <param name="options">The logging options of the connection.</param>
        /// <param name="connectionId">The identifier of the current connection.</param>
        /// <param name="format">The format string to use (using the same format than used by <see cref="string.Format"/>).</param>
        /// <param name="args">The string formatting arguments.</param>
        public static void TraceInformationAlways(LoggingOptions options, string connectionId, string format, params object[] args)
        {
            if (!options.Enabled)
                return;

            if (args != null)
            {
                Trace.TraceInformation(
                    GetFinalFormatString(format, args),
                    args.Concat(new[] { connectionId }).ToArray());
            }
            else
            {
                Trace.TraceInformation(
                    string.Format("{0}, {1}", format, 0),
                    connectionId);
            }
        }

        public static void TraceErrors<TIdentity>(LoggingOptions options, string connectionId, IEnumerable<TIdentity> identities) where TIdentity : Identity
        {
            foreach (var identity in identities)
            {
                TraceError(options, connectionId, identity);
            }
        }

        public static void TraceErrors(LoggingOptions options, string connectionId, IEnumerable<Exception> exceptions)
        {
            foreach (var exception in exceptions)
            {
                TraceError(options, connectionId, "{0}", exception);
            }
        }

        public static void TraceError<TIdentity>(LoggingOptions options, string connectionId, TIdentity identity) where TIdentity : Identity
        {
            if (!options.SensitivityLevel.CanLogData(LoggingSensitivityLevel.IdentitiesOnly))
                return;

            TraceError(options, connectionId, "{0}", identity);
        }

        public static void TryFlush(string connectionName, ProviderErrorReporting errorReporter)
        {
            try
            {
                Trace.Flush();
            }
            catch (Exception e)
            {
                errorReporter.ReportError(connectionName, e);
            }
        }

        /// <summary>
        /// Indents the trace log.	
        /// </summary>
        public static void Indent()
        {
            Trace.Indent();
        }

        /// <summary>
        /// Unindents the trace log.	
        /// </summary>
        public static void Unindent()
        {
            Trace.Unindent();
        }

        private static string GetFinalFormatString(string format, object[] args)
        {
            string formatString;
            if (args == null || args.Length == 0)
                formatString = String.Format("{0}, {{0}}", format);
            else
                formatString = String.Format("{0}, {{{1}}}", format, args.Length);
            return formatString;
        }

        internal static bool StartLogging(string connectionId, string connectionName, LoggingOptions loggingOptions, CyviRel.Extensibility.Applications.IApplicationContext appContext, ProviderErrorReporting errorReporter)
        {
            if (loggingOptions.Enabled)
            {
                // Log non-standard levels:
                Trace.Listeners.Add(new ConnectionTraceListener(connectionId, appContext));
                if (loggingOptions.SensitivityLevel.IsLoggingSensitiveDataAllowed())
                {
                    TraceHelper.TraceInformationAlways(loggingOptions, connectionId, "The logging sensitivity level is set to: \"{0}\". This log file may contain sensitive information.", loggingOptions.SensitivityLevel);
                }
                TraceHelper.TraceInformationAlways(loggingOptions, connectionId, "The connection \"{0}\" was started.", connectionName);
                TraceHelper.TryFlush(connectionId, errorReporter);
                return true;
            }

            return false;
        }

        internal static void StopLogging(string connectionId, string connectionName, LoggingOptions loggingOptions, ProviderErrorReporting errorReporter)
        {
            if (loggingOptions.Enabled)
            {
                TraceHelper.TraceInformationAlways(loggingOptions, connectionId, "The connection \"{0}\" was stopped.", connectionName);
                TraceHelper.TryFlush(connectionId, errorReporter);
                Trace.Listeners.Remove(connectionId);
            }
        }
    }
}
