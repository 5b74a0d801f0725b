using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using CyviRel.Extensibility.Hosting.Common;
using CyviRel.Extensibility.Hosting.Common.Exceptions;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
    /// <summary>
    /// An exception that is thrown (sometimes) when another exception is serialized with the <see cref="CrossDomainExceptionStorage"/>.
    /// </summary>
    /// <remarks>
    /// This exception will provide developer friendlier details about the cross domain exception.
    /// The stack trace for the exception will be overriden to correctly contain the frames for the serialization
    /// and all the frames need to deserialize the exception.
    /// There is a property <see cref="OriginalExceptionType"/> that will contain the type full name of the serialized exception (rather than this one).
    /// <para>
    /// There is a staic method <see cref="Format"/> that will take a possible <see cref="SerializationException"/> and return a correctly formatted version of it. This can be safely called for any exception.
    /// </para>
    /// </remarks>
    [Serializable]
    class CrossDomainException
        : Exception
    {
        
        /// <summary>
        /// Gets the type full name of the original serialized (on the server) exception.
        /// </summary>
        public string OriginalExceptionType { get; private set; }

        private string stackTraceOverride;

        /// <summary>
        /// Creates an instance of <see cref="CrossDomainException"/>. This is used by the serialization mechanism in .net.
        /// </summary>
        protected CrossDomainException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            OriginalExceptionType = info.GetString("CrossDomainException::OriginalExceptionType");
        }

        /// <summary>
        /// Creates an instance of <see cref="CrossDomainException"/> to wrap a the original serialization exception.
        /// </summary>
        public CrossDomainException( Exception replacedException, HostSerializableStackTrace stackTrace )
            : base( replacedException.Message, replacedException.InnerException )
        {
            OriginalExceptionType = HostExceptionHelper.GetExceptionTypeName( replacedException, GetExceptionTypeName );
            stackTraceOverride = stackTrace.ToString();
            this.HResult = replacedException.HResult;
        }

        /// <inheritdoc />
        public override string StackTrace
        {
            get
            {
                if(!string.IsNullOrEmpty(stackTraceOverride))
                {
                    return stackTraceOverride;
                }

                return base.StackTrace;
            }
        }

        /// <summary>
        /// Gets or sets if the framework should try to deserialize dynamically created exceptions.
        /// </summary>
        public static bool DeserializeDynamicExceptions { get; set; }

        /// <summary>
        /// Converts a <see cref="SerializationException"/> to the original exception and formats it as a string.
        /// </summary>
        public static string Format(Exception ex)
        {
            return Clean(ex).ToString();
        }

        /// <summary>
        /// Converts a <see cref="SerializationException"/> to the original exception.
        /// </summary>
        public static Exception Clean(Exception ex)
        {
            var serializationFailure = ex as SerializationException;
            if(serializationFailure == null)
            {
                return ex;
            }

            Exception deserializedException;
            if ( CrossDomainExceptionStorage.TryGetException( serializationFailure, out deserializedException ) )
            {
                return deserializedException;
            }
            else
            {
                return ex;
            }
        }

        /// <summary>
        /// Gets a formatted string that contains data for this exception and the original exception that was thrown when the exception was serialized
        /// </summary>
        public override string ToString()
        {
            return HostExceptionHelper.ToString(this, GetExceptionTypeName);
        }

        /// <summary>
        /// Gets the type name that should be returned in <see cref="Exception.ToString()"/> for a given exception.
        /// </summary>
        private static string GetExceptionTypeName( Exception ex )
        {
            var crossDomainException = ex as CrossDomainException;
            if ( crossDomainException != null )
            {
                return crossDomainException.OriginalExceptionType;
            }
            else
            {
                return ex.GetType().FullName;
            }
        }
    }
}
