/*
 * Serializes any exception through its own GetObjectData and adds the runtime type's full name
 * under an extra key, so the receiver can still learn the original type after binding to a
 * substitute. Deserializing through this surrogate is not supported.
 */
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
    internal class ExceptionSurrogate : ISerializationSurrogate
    {
        public void GetObjectData( object obj, SerializationInfo info, StreamingContext context )
        {
            var ex = (System.Exception)obj;
            ex.GetObjectData( info, context );

            info.AddValue( "CrossDomainException::OriginalExceptionType", ex.GetType().FullName );
        }

        public object SetObjectData( object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector )
        {
            throw new System.NotSupportedException();
        }
    }
}
