/*
 * Loads a transport plugin assembly chosen by a configuration string and creates its transport
 * object, writing any failure to the Windows event log before rethrowing. Initialize splits the
 * configuration into a plugin name and an options string. It then loads the matching DLL from the
 * running assembly's folder, finds the type implementing IDirectoryTransport and constructs it
 * with the local directory and the options. Both logging overloads feed one formatted message into
 * the Application log.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Diagnostics;

namespace CyviRel.DataTransport
{
    public class TransportInitializer
    {
        public TransportInitializer()
        {
        }

        /// <summary>
        /// Function which loads data transport plugin to memory and initializes it.
        /// </summary>
        /// <param name="localDirectory"></param>
        /// <param name="transportConfiguration"></param>
        /// <returns>The initialized transport.</returns>
        /// <exception cref="ArgumentNullException">If a required argument is null, or empty.</exception>
        public IDirectoryTransport Initialize(string localDirectory, string transportConfiguration)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(localDirectory))
                    throw new ArgumentNullException("localDirectory");

                if (string.IsNullOrWhiteSpace(transportConfiguration))
                    throw new ArgumentNullException("transportConfiguration");

                string transport, transportOptions;
                // The configuration has the form Name{options}: for "Ftp{host=a}" the brace is at
                // index 3, giving transport "Ftp", start 4 and length 10-4=6, so options is
                // "host=a". LastIndexOf keeps any nested braces inside the options. If either
                // brace is missing, Substring gets a negative value and throws
                // ArgumentOutOfRangeException.
                var indexOfSeparator = transportConfiguration.IndexOf('{');
                transport = transportConfiguration.Substring(0, indexOfSeparator);
                var start = indexOfSeparator + 1;
                var length = transportConfiguration.LastIndexOf('}') - start;
                transportOptions = transportConfiguration.Substring(start, length);

                if (string.IsNullOrWhiteSpace(transport))
                    throw new ArgumentException("TransportType is invalid in connection string.");
                if (string.IsNullOrWhiteSpace(transportOptions))
                    throw new ArgumentNullException("transportOptions");

                // The plugin type needs a constructor taking these two strings in this order;
                // otherwise CreateInstance throws MissingMethodException.
                object[] args = { localDirectory, transportOptions };

                Assembly loadedSharePointAssembly = null;
                // Load the dll for the transport we need from the current assembly folder.
                var pathToTransportAssembly = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), $"CyviRel.TransportPlugin.{transport}.dll");
                try
                {
                    loadedSharePointAssembly = Assembly.LoadFrom(pathToTransportAssembly);
}
                catch (FileNotFoundException ex)
                {
                    throw new ApplicationException($"Could not load transport plugin \"{$"CyviRel.TransportPlugin.{transport}.dll"}\", make sure that the plugin name is correct.", ex);
                }
                // SingleOrDefault throws InvalidOperationException if more than one type
                // implements the interface, and returns null if none does.
                var initializableType = loadedSharePointAssembly.GetTypes()
                                .SingleOrDefault(obj => obj.GetInterfaces().Contains(typeof(IDirectoryTransport)));
                if (initializableType != null)
                    return (IDirectoryTransport)Activator.CreateInstance(initializableType, args);
                else
                    throw new ApplicationException("A transport plugin class library was loaded but it does not contain a class that implements the directory transport interface.");
            }
            catch (Exception ex)
            {
                // Every exception, including the argument checks above, is logged and then
                // rethrown with throw;, which keeps the original stack trace.
                CreateEventLogErrorEntry(ex);
                throw;
            }
        }

        private void CreateEventLogErrorEntry(Exception ex)
        {
            string message = ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace;
            // Only one level of inner exception is added to the message.
            if (ex.InnerException != null)
            {
                message = message + Environment.NewLine + Environment.NewLine + "Inner exception: " + ex.InnerException.Message +
                    Environment.NewLine + Environment.NewLine + ex.InnerException.StackTrace;
            }

            CreateEventLogErrorEntry(message);

        }

        private void CreateEventLogErrorEntry(string message)
        {
            string eventLog = "Application";
            string source = "M-Files Transport Plugin";

            // Registering the source on first use ties it to the Application log; that
            // registration usually needs administrative rights.
            if (!EventLog.SourceExists(source))
            {
                EventLog.CreateEventSource(source, eventLog);
            }

            EventLog.WriteEntry(source, message, EventLogEntryType.Error);
        }
    }
}
