using System;
using CyviRel.Extensibility.Hosting.Common.Exceptions;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
    /// <summary>
    /// Stores the serialized exception objects along with the callstack and stack trace.
    /// </summary>
    [Serializable]
    public class ExceptionFrame
    {

		/// <summary>
        /// A <see cref="HostSerializableStackTrace"/> instance that contains the callstack in the host environment where the exception was thrown.
        /// </summary>
        public HostSerializableStackTrace StackTrace { get; private set; }

        /// <summary>
        /// Serialized exception data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays",
            Justification = "Array is a reasonable format for byte buffer.")]
        public byte[] Data { get; private set; }

        /// <summary>
        /// Initializes a new instance of <see cref="ExceptionFrame"/> to empty.
        /// </summary>
        public ExceptionFrame()
        {

        }

        /// <summary>
        /// Initializes a new instance of <see cref="ExceptionFrame"/> to the specified value.
        /// </summary>
        public ExceptionFrame(byte[] data, HostSerializableStackTrace stackTrace)
        {
            this.Data = data;
            this.StackTrace = stackTrace;
        }

        /// <summary>
        /// Copies data from <paramref name="frame"/> and overwrites this instance.
        /// </summary>
        /// <param name="frame"> The frame to copy from.</param>
        public void CloneFrom(ExceptionFrame frame)
        {
            if(HasData(frame))
            {
                this.Data = frame.Data;
                this.StackTrace = frame.StackTrace;
            }
            else
            {
                this.Data = null;
                this.StackTrace = null;
            }
        }

        /// <summary>
        /// Checks if the exception frame has data.
        /// </summary>
        public static bool HasData( ExceptionFrame frame)
        {
            if(frame == null)
            {
                return false;
            }

            if(frame.Data == null)
            {
                return false;
            }

            return true;
        }
    }
}
